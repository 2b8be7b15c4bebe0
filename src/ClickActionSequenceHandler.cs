/*
 * Feeds a list of encoded click events one at a time to a ClickAction script. SetSequence stores
 * the strings, rewinds eventPointer to -1 and reports the first event at once. Each later
 * ReportNextClickEventToMain advances the pointer and passes the trimmed string to SetClickEvent,
 * which splits it into comma-separated fields and turns them into calls on mainScript. EventsLeft
 * tells a caller whether another event follows the current one, and EndAllEvents makes it answer
 * false.
 */
using UnityEngine;

public class ClickActionSequenceHandler : MonoBehaviour {
	
	/// <summary>
	/// Each string must be long enough for the 16-character prefix and the one trailing character
	/// that ReportNextClickEventToMain strips off.
	/// </summary>
	public string[] clickEvents;
	public ClickAction mainScript;
	/// <summary>
	/// Index of the event currently running. It is -1 before the first report, so the first
	/// increment lands on 0.
	/// </summary>
	public int eventPointer;
	public int eventAmount;
	public GameObject[] additionalDisplays;

	/// <summary>
	/// True only while at least one event follows the current one. With eventAmount 3, pointer 1
	/// gives true (it prints 2, which counts the current event too) and pointer 2 gives false.
	/// </summary>
	public bool EventsLeft {
		get{
			if(eventAmount > 0 && eventPointer < eventAmount-1)
			{
				print(((eventAmount - eventPointer).ToString()) + "  Events Left");
				return true;
			}
			else
			{
				print("No Events Left");
				return false;
			}
		}
	}

	public int sequenceResult;

	public void SetSequence(string[] newClickEvents,string _sequenceResult)
	{
		clickEvents = newClickEvents;
		eventAmount = clickEvents.Length;
		eventPointer = -1;
		// int.Parse throws on non-numeric text, and it does so before the first event is reported.
		sequenceResult = int.Parse(_sequenceResult);
		ReportNextClickEventToMain();
	}

	public void EndAllEvents()
	{
		print("EndinSerquence");
		// Zeroing eventAmount makes EventsLeft return false whatever the pointer is.
		eventAmount = 0;
		eventPointer = 0;
	}

	public void ReportNextClickEventToMain()
	{
		// Callers should check EventsLeft first, because after the last event this increment
		// indexes past the end of clickEvents.
		eventPointer ++;
		print(clickEvents[eventPointer]);
		// Keeps the characters from index 16 up to, but not including, the last one. A
		// 30-character string yields the 13 characters at indexes 16 to 28.
		SetClickEvent(clickEvents[eventPointer].Substring(16,clickEvents[eventPointer].Length - 1 - 16));
	}

	public void DisplayEvent(string para)
	{
	}

	/// <summary>Starts an click event in the clickAction Script.</summary>
	public void SetClickEvent(string para)
	{
		print(para);

		// Fields are not trimmed, so a space after a comma becomes part of the next field and
		// makes the string comparisons below fail.
		string[] fields = para.Split(new char[1]{','});
		Vector3 startPoint = Vector3.zero;
		bool hasWait = false;
		bool hasTap = false;
		// A time or timeWait prefix first starts a timed action, with timeWait passing true. Its
		// first two fields are then dropped so the rest reads like a plain event. For example,
		// time,2.5,3,left calls StartTimeAction(2.5, 3, false) and leaves 3,left.
		if(fields[0] == "time" || fields[0] =="timeWait")
		{
			// Six or more fields pass fields 4 and 5 as extra floats.
			if(fields.Length > 5)
			{
				if(fields[0] =="time")
				{
					mainScript.StartTimeAction(float.Parse(fields[1]),int.Parse(fields[2]),false,float.Parse(fields[4]),float.Parse(fields[5]));
				}
				else
				{
					mainScript.StartTimeAction(float.Parse(fields[1]),int.Parse(fields[2]),true,float.Parse(fields[4]),float.Parse(fields[5]));
				}
			}
			else 
			{
				if(fields[0] =="time")
				{
					mainScript.StartTimeAction(float.Parse(fields[1]),int.Parse(fields[2]),false);
				}
				else
				{
					mainScript.StartTimeAction(float.Parse(fields[1]),int.Parse(fields[2]),true);
				}
			}
			
			// The shift keeps fields 4 and 5, which become fields 2 and 3 and so also serve as the
			// x and y start point. For example, time,2,1,up,0.5,0.5 leaves 1,up,0.5,0.5.
			string[] rest = new string[fields.Length-2];
			for(int i = 2;i<fields.Length;i++)
			{
				rest[i-2] = fields[i];
			}
			fields = rest;
		}
		else if(fields[0] == "tapping")
		{
			hasTap =true;
			// Tapping passes field 3 before field 2, and only seven or more fields add fields 5 and
			// 6.
			if(fields.Length > 6)
			{
				print(para);
				mainScript.StartTappingTimeAction(float.Parse(fields[1]),int.Parse(fields[3]),int.Parse(fields[2]),float.Parse(fields[5]),float.Parse(fields[6]));
			}
			else 
			{
				mainScript.StartTappingTimeAction(float.Parse(fields[1]),int.Parse(fields[3]),int.Parse(fields[2]));
			}

			// Three fields are dropped here, so old field 3 becomes the count read from fields[0],
			// and fields 5 and 6 become the x and y start point.
			string[] rest = new string[fields.Length-3];
			for(int i = 3;i<fields.Length;i++)
			{
				rest[i-3] = fields[i];
			}
			fields = rest;
		}
		print("StartClickEvent");
		Data.ChangeGameState(Data.GameState.Click);
		// After any shift the layout is: count, direction, then either a display index alone
		// (three fields) or x, y and an optional display index at field 4. A value of -1 means no
		// display.
		int additionalDisplay = -1;
		if(fields.Length > 4)
		{
				additionalDisplay = int.Parse(fields[4]);
		}
		// With exactly three fields, field 2 is a display index, because coordinates need at least
		// four fields.
		if(fields.Length == 3)
		{
				additionalDisplay = int.Parse(fields[2]);
		}
		if(fields.Length > 3)
		{
			float x;
			// random gives a coordinate between 0.1 and 0.9 from Random.Range.
			if(fields[2] == "random")
			{
				x = Random.Range(0.1f,0.9f);
			}
			else
			{
				x = float.Parse(fields[2]);
			}
			float y;
			if(fields[3] == "random")
			{
				y = Random.Range(0.1f,0.9f);
			}
			else
			{
				y = float.Parse(fields[3]);
			}
			startPoint = new Vector3(x,y,0);
			hasWait = true;
		}

		if(fields.Length > 1)
		{
			// Direction names that are not listed keep this default of Down.
			ClickAction.Inputs input = ClickAction.Inputs.Down;
			switch(fields[1])
			{
			case "left":
				input = ClickAction.Inputs.Left;
				break;
			case "right":
				input = ClickAction.Inputs.Right;
				break;
			case "up":
				input = ClickAction.Inputs.Up;
				break;
			case "down":
				input = ClickAction.Inputs.Down;
				break;
			case "one":
				input = ClickAction.Inputs.ButtonOne;
				break;
			case "two":
				input = ClickAction.Inputs.ButtonTwo;
				break;
			case "random":
				// Range(0,6) picks one of the six inputs.
				switch(Random.Range(0,6))
				{
				case 0:
					input = ClickAction.Inputs.Left;
					break;
				case 1:
					input = ClickAction.Inputs.Right;
					break;
				case 2:
					input = ClickAction.Inputs.Up;
					break;
				case 3:
					input = ClickAction.Inputs.Down;
					break;
				case 4:
					input = ClickAction.Inputs.ButtonOne;
					break;
				case 5:
					input = ClickAction.Inputs.ButtonTwo;
					break;
				default:
					break;
				}
				break;
			default:
				break;
			}

			// A parsed start point selects the overloads that take it, and a tapping prefix
			// selects StartTapping instead of StartActionOnce.
			if(hasWait)
			{
				if(hasTap)
				{
					mainScript.StartTapping(input,startPoint,int.Parse(fields[0]),additionalDisplay);
				}
				else
				{
					mainScript.StartActionOnce(input,startPoint,int.Parse(fields[0]),additionalDisplay);
				}
			}
			else
			{
				if(hasTap)
				{
					mainScript.StartTapping(input,int.Parse(fields[0]),additionalDisplay);
				}
				else
				{
					mainScript.StartActionOnce(input,int.Parse(fields[0]),additionalDisplay);
				}
			}
		}
		else 
		{
			// A single remaining field holds only the count, and the input defaults to ButtonOne.
			mainScript.StartActionOnce(ClickAction.Inputs.ButtonOne,int.Parse(fields[0]),additionalDisplay);
		}
	}
}
