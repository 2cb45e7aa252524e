// Stand-in for NGUI's UIToggle (the NGUI plug-in can't be had here). Setting value to a new value
// raises the toggle's change callbacks with UIToggle.current set to that toggle, as NGUI does, so a
// callback such as AudioManager.ToggleMusic reads the toggle that changed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	/// <summary>The change callbacks, as hooked up in the inspector.</summary>
	public List<Action> onChange = new List<Action>();

	bool _value;

	public bool value
	{
		get { return _value; }
		set
		{
			if (_value == value)
			{
				return;
			}
			_value = value;
			UIToggle previous = current;
			current = this;
			onChange.ForEach(callback => callback());
			current = previous;
		}
	}
}
