/*
 * Keeps a character's named parts, each a GameObject with an active flag, in a lookup keyed by
 * name and switches those parts on and off. Awake and Start both build the lookup from the
 * components array. Start also registers this GameObject in Data.speakerTable under its lowercased
 * speakerName. Show applies the stored flags, while Hide turns every part off without changing
 * them. SetComponent and LoadComponents change the flags. The save methods export the flags in
 * array order, which LoadComponents reads back by index.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Normal/Character/CharacterSetup")]
public class CharacterSetup : MonoBehaviour 
{
	public string speakerName;
	/// <summary>
	/// When true, an existing speakerTable entry with the same name is replaced by this object;
	/// when false, the object registered first keeps the name.
	/// </summary>
	public bool _override;
	public enum CharacterTypes { Playable, PlayableActive, NonPlayable };
	public CharacterTypes CharacterType = CharacterTypes.NonPlayable;
	
	public GameObject HeadBone;
	
	[System.Serializable]
	public class CharacterComponent 
	{
		public string name;
		public bool isActive;
		public GameObject component;
	}
	
	public CharacterComponent[] components;
	
	/// <summary>
	/// Hashtable.Add throws on a duplicate key, so every name in components must be unique.
	/// </summary>
	private Hashtable ComponentTable;
	
	void Awake () 
	{
		ComponentTable = new Hashtable();
		for (int i = 0; i < components.Length; i++) 
		{
			ComponentTable.Add(components[i].name, components[i]);
		}
		
		if(HeadBone == null)
		{
			HeadBone = gameObject;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// A new table is created rather than added to, since adding the same names to Awake's
		// table again would throw.
		ComponentTable = new Hashtable();
		for (int i = 0; i < components.Length; i++) 
		{
			ComponentTable.Add(components[i].name, components[i]);
		}
		
		if(HeadBone == null)
		{
			HeadBone = gameObject;
		}
		
		// Lowercasing makes "Guard" and "guard" register under one key; an empty name skips
		// registration entirely.
		speakerName = speakerName.ToLower();
		
		if(speakerName !=  "")
		{
			if(Data.speakerTable.Contains(speakerName))
			{
				if(_override)
				{
					Data.speakerTable[speakerName] = this.gameObject;
				}
			}
			else
			{
				Data.speakerTable.Add(speakerName,this.gameObject);
			}
		}
	}

	public void Hide()
	{
		if(ComponentTable == null || components == null || ComponentTable.Count == 0 || components.Length == 0) return;
		
		print("Components " + ComponentTable.Count);
		print("Components " + components.Length);
		
		for (int i = 0; i < ComponentTable.Count; i++) {
			print("component");
			print(i);
			// Parts with no GameObject are skipped here, but Show would throw on them.
			GameObject component = (ComponentTable[components[i].name] as CharacterComponent).component;
			
			if(component != null){
				// Flags are left untouched, so a later Show restores the previous state.
				component.SetActive(false);}
		}
	}
	
	public void Show()
	{
		for (int i = 0; i < ComponentTable.Count; i++) 
		{
			(ComponentTable[components[i].name] as CharacterComponent).component.SetActive((ComponentTable[components[i].name] as CharacterComponent).isActive);
		}
	}

	public void SetComponent(string name, bool state)
	{ 
		print(name);
		(ComponentTable[name] as CharacterComponent).isActive = state;
		Show();
	}
	
	public void SetStateOfPlayableCharacter(bool activ)
	{
		if(activ)
		{
			CharacterType = CharacterTypes.PlayableActive;
		}
		else
		{
			CharacterType = CharacterTypes.NonPlayable;
		}
	}
	
	public string GetComponentsToSave()
	{
		string componentString="";
		
		// For parts active, inactive, active the loop builds "1+0+1+", and the trailing '+' is cut
		// to give "1+0+1"; with no parts the result is "".
		for (int i = 0; i < components.Length; i++) 
		{
			if((ComponentTable[components[i].name] as CharacterComponent).isActive) componentString += "1+";
				else componentString += "0+";
		}
		
		//remove delimiter at end
		if(componentString.Length > 0) componentString = componentString.Substring(0, componentString.Length-1);
		
		return componentString;
	}
	
	
	
	public bool[] GetComponentsToSaveBool()
	{
		bool[] componentBools = new bool[components.Length];
		
		for (int i = 0; i < components.Length; i++) 
		{
			if((ComponentTable[components[i].name] as CharacterComponent).isActive) componentBools[i]=true;
				else componentBools[i] = false;
		}
		
		return componentBools;
	}
	
	/// <summary>
	/// Ignores the stored flags and fills every slot with state.
	/// </summary>
	public bool[] GetComponentsToSaveBool(bool state)
	{
		bool[] componentBools = new bool[components.Length];
		
		for (int i = 0; i < components.Length; i++) 
		{
			componentBools[i]=state;
		}
		
		return componentBools;
	}

	
	public void LoadComponents(bool[] actives)
	{
		// Loops over actives, so a shorter array leaves the remaining parts unchanged and a longer
		// one throws IndexOutOfRangeException.
		for (int i = 0; i < actives.Length; i++) 
		{
			(ComponentTable[components[i].name] as CharacterComponent).isActive = actives[i];
			(ComponentTable[components[i].name] as CharacterComponent).component.SetActive(actives[i]);
		}	
	}
	

	public bool ContainsComponent(string name)
	{
		return ComponentTable.ContainsKey(name);
	}
	
	public bool ComponentValue(string name)
	{
		// An unknown name yields null, so reading isActive throws.
		return ((CharacterComponent)ComponentTable[name]).isActive;
	}
}
