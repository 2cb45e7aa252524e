/*
 * Component with empty Start and Update methods and no state.
 */
using UnityEngine;

public class UIModel3DProperties : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
