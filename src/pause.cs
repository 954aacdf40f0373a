/*
 * Escape toggles pause: timeScale 0 freezes time-based motion and shows this object's text;
 * pressing again restores speed 1 and hides it.
 */
using System;
using UnityEngine;

[Serializable]
public class pause : MonoBehaviour
{
	public bool paused;
	
	public virtual void Start()
	{
		transform.guiText.enabled = false;
	}
	
	public virtual void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape) && !paused)
		{
			Debug.Log("Here!");
			Time.timeScale = 0;
			transform.guiText.enabled = true;
			paused = true;
		}
		else if(Input.GetKeyUp(KeyCode.Escape) && paused)
		{
			Time.timeScale = 1;
			transform.guiText.enabled = false;
			paused = false;
		}
	}
}
