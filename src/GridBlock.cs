/*
 * Switches a grid block's look by keeping one of its child item objects active, chosen by
 * GameObject name. Awake indexes the items by name, and SetGridBlockTypeByString deactivates all
 * of them before activating the requested one.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridBlock : MonoBehaviour {

	public GameObject[] items;
	public string[] itemsNames;
	[System.NonSerialized]
	public string currentBlockType="Concrete";
	
	private Dictionary<string, GameObject> _items;
	
	private bool colliderEnabled=false;
	
	public static GridBlock thisInstance;
	
	void Awake () {

		_items = new Dictionary<string, GameObject>();
		for(int i=0;i<items.Length;i++){
			
			// When items share a name, only the first is indexed.
			if (!_items.ContainsKey(items[i].name)){
				_items.Add(items[i].name, items[i]);
			}
		}
	}
	
	void Start () {
		
		thisInstance=this;
		
	}
	
	public GameObject GetItemByName(string name) {

		if(_items == null) return null;

		if(!_items.ContainsKey(name)) return null;

		return _items[name];

	}
	
	public void SetGridBlockTypeByString(string passedBlockType)
	{
		Debug.Log("setting SetGridBlockType = "+passedBlockType);
		// Acts only when the type changes. A name missing from the index makes the lookup in
		// UpdateBlockType throw.
		if(passedBlockType!=currentBlockType)
		{
			currentBlockType=passedBlockType;
			
			DisabledAllTypes();
			
			UpdateBlockType();
		}
	}
	
	public void UpdateBlockType()
	{
		_items[currentBlockType].SetActive(true);
	}
	
	void DisabledAllTypes()
	{
		for(int i=0;i<items.Length;i++)
		{
			items[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Flips colliderEnabled and deactivates every item whichever way the flag ends up.
	/// </summary>
	void ToggleColliders()
	{
		colliderEnabled=!colliderEnabled;
		
		for(int i=0;i<items.Length;i++)
		{
			items[i].SetActive(false);
		}

	}
	
	
	
}
