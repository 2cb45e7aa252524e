/*
 * Each frame, cross-fades to IdleBreath while Fire2 is held, otherwise plays the clip named by
 * anim.
 */
using UnityEngine;

[System.Serializable]
public class BreathAnim : MonoBehaviour 
{
	public string anim = "DrawUnsil";
	void Update()
	{		
		if(Input.GetButton("Fire2"))
		{
        	GetComponent<Animation>().CrossFade("IdleBreath");
		}
    	else
		{
        	GetComponent<Animation>().Play(anim);
		}		
	}
}
