/*
 * Builds a static name-to-prefab index from the items array in Awake, which any code can then
 * query through GetItem without holding an instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemManager : MonoBehaviour
{
	public GameObject[] items;
	
	private static Dictionary<string, GameObject> _items;

	public static ItemManager thisInstance;
	
	void Awake () {
		
		_items = new Dictionary<string, GameObject>();
		for(int i=0;i<items.Length;i++)
		{
			// When items share a name, only the first is indexed.
			if (!_items.ContainsKey(items[i].name))
			{
				_items.Add(items[i].name, items[i]);
			}
		}

		thisInstance=this;
		
	}

	void OnDestroy()
	{
		thisInstance=null;
	}

	
	/// <summary>
	/// Returns null before any Awake has run and for unknown names.
	/// </summary>
	public static GameObject GetItem(string name) {
		
		if(_items == null) return null;
		
		if(!_items.ContainsKey(name)) return null;
	
		return _items[name];
		
	}
	
}
