using UnityEngine;
using S_IO = System.IO;

/// <summary>
/// Feeds a list of click event strings to ClickAction one at a time, parsing each into a timed,
/// tapping or single input prompt.
/// </summary>
public class ClickActionSequenceHandler : MonoBehaviour {
	
	public string[] clickEvents;
	public ClickAction mainScript;
	public int eventPointer;
	public int eventAmount;
	public GameObject[] additionalDisplays;

	public bool EventsLeft {
		get{
			// True only while at least one event lies past the current pointer; with eventAmount 3
			// and pointer 1 one event remains.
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
		// Starts at -1 so the first ReportNextClickEventToMain lands on index 0.
		eventPointer = -1;
		sequenceResult = int.Parse(_sequenceResult);
		ReportNextClickEventToMain();
	}

	public void EndAllEvents()
	{
		print("EndinSerquence");
		eventAmount = 0;
		// Zeroing eventAmount makes EventsLeft report false until SetSequence is called again.
		eventPointer = 0;
	}

	public void ReportNextClickEventToMain()
	{
		eventPointer ++;
		print(clickEvents[eventPointer]);
		// Drops a fixed 16-character prefix and the final character; an event string of 17
		// characters or fewer throws here.
		SetClickEvent(clickEvents[eventPointer].Substring(16,clickEvents[eventPointer].Length - 1 - 16));
	}

	public void DisplayEvent(string para)
	{
	}

	/// <summary>Starts an click event in the clickAction Script.</summary>
	public void SetClickEvent(string para)
	{
		print(para);

		// Fields are comma separated. A "time" or "timeWait" head takes the duration and a count,
		// and "tapping" takes three leading fields; those heads are then stripped so the remaining
		// fields line up with a plain event.
		string[] rPara = para.Split(new char[1]{','});
		Vector3 startPoint = Vector3.zero;
		bool hasWait = false;
		bool hasTap = false;
		if(rPara[0] == "time" || rPara[0] =="timeWait")
		{
			// Six or more fields pass fields 4 and 5 as extra floats.
			if(rPara.Length > 5)
			{
				if(rPara[0] =="time")
				{
					mainScript.StartTimeAction(float.Parse(rPara[1]),int.Parse(rPara[2]),false,float.Parse(rPara[4]),float.Parse(rPara[5]));
				}
				else
				{
					mainScript.StartTimeAction(float.Parse(rPara[1]),int.Parse(rPara[2]),true,float.Parse(rPara[4]),float.Parse(rPara[5]));
				}
			}
			else 
			{
				if(rPara[0] =="time")
				{
					mainScript.StartTimeAction(float.Parse(rPara[1]),int.Parse(rPara[2]),false);
				}
				else
				{
					mainScript.StartTimeAction(float.Parse(rPara[1]),int.Parse(rPara[2]),true);
				}
			}
			
			string[] tempPara = new string[rPara.Length-2];
			for(int i = 2;i<rPara.Length;i++)
			{
				tempPara[i-2] = rPara[i];
			}
			rPara = tempPara;
		}
		else if(rPara[0] == "tapping")
		{
			hasTap =true;
			// Tapping passes field 3 before field 2, and only seven or more fields add fields 5 and
			// 6.
			if(rPara.Length > 6)
			{
				print(para);
				mainScript.StartTappingTimeAction(float.Parse(rPara[1]),int.Parse(rPara[3]),int.Parse(rPara[2]),float.Parse(rPara[5]),float.Parse(rPara[6]));
			}
			else 
			{
				mainScript.StartTappingTimeAction(float.Parse(rPara[1]),int.Parse(rPara[3]),int.Parse(rPara[2]));
			}

			string[] tempPara = new string[rPara.Length-3];
			for(int i = 3;i<rPara.Length;i++)
			{
				tempPara[i-3] = rPara[i];
			}
			rPara = tempPara;
		}
		print("StartClickEvent");
		Data.ChangeGameState(Data.GameState.Click);
		int additionalDisplay = -1;
		// After stripping, field 0 is an int for ClickAction, field 1 the input name, fields 2 and
		// 3 a screen position and field 4 the extra display index; a three-field entry uses field
		// 2 as the display instead.
		if(rPara.Length > 4)
		{
				additionalDisplay = int.Parse(rPara[4]);
		}
		if(rPara.Length == 3)
		{
				additionalDisplay = int.Parse(rPara[2]);
		}
		if(rPara.Length > 3)
		{
			float x;
			if(rPara[2] == "random")
			{
				// "random" picks a coordinate between 0.1 and 0.9.
				x = Random.Range(0.1f,0.9f);
			}
			else
			{
				x = float.Parse(rPara[2]);
			}
			float y;
			if(rPara[3] == "random")
			{
				y = Random.Range(0.1f,0.9f);
			}
			else
			{
				y = float.Parse(rPara[3]);
			}
			startPoint = new Vector3(x,y,0);
			hasWait = true;
		}

		if(rPara.Length > 1)
		{
			ClickAction.Inputs tempClickAction = ClickAction.Inputs.Down;
			switch(rPara[1])
			{
			case "left":
				tempClickAction = ClickAction.Inputs.Left;
				break;
			case "right":
				tempClickAction = ClickAction.Inputs.Right;
				break;
			case "up":
				tempClickAction = ClickAction.Inputs.Up;
				break;
			case "down":
				tempClickAction = ClickAction.Inputs.Down;
				break;
			case "one":
				tempClickAction = ClickAction.Inputs.ButtonOne;
				break;
			case "two":
				tempClickAction = ClickAction.Inputs.ButtonTwo;
				break;
			case "random":
				// Range(0,6) picks one of the six inputs.
				switch(Random.Range(0,6))
				{
				case 0:
					tempClickAction = ClickAction.Inputs.Left;
					break;
				case 1:
					tempClickAction = ClickAction.Inputs.Right;
					break;
				case 2:
					tempClickAction = ClickAction.Inputs.Up;
					break;
				case 3:
					tempClickAction = ClickAction.Inputs.Down;
					break;
				case 4:
					tempClickAction = ClickAction.Inputs.ButtonOne;
					break;
				case 5:
					tempClickAction = ClickAction.Inputs.ButtonTwo;
					break;
				default:
					break;
				}
				break;
			default:
				break;
			}

			if(hasWait)
			{
				if(hasTap)
				{
					mainScript.StartTapping(tempClickAction,startPoint,int.Parse(rPara[0]),additionalDisplay);
				}
				else
				{
					mainScript.StartActionOnce(tempClickAction,startPoint,int.Parse(rPara[0]),additionalDisplay);
				}
			}
			else
			{
				if(hasTap)
				{
					mainScript.StartTapping(tempClickAction,int.Parse(rPara[0]),additionalDisplay);
				}
				else
				{
					mainScript.StartActionOnce(tempClickAction,int.Parse(rPara[0]),additionalDisplay);
				}
			}
		}
		else 
		{
			// With only field 0 present the prompt defaults to ButtonOne.
			mainScript.StartActionOnce(ClickAction.Inputs.ButtonOne,int.Parse(rPara[0]),additionalDisplay);
		}
	}
}
