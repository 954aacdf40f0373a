/*
 * Blinks the GUI texture: it shows for half a second, then hides for half a second and shows for
 * one second in turn.
 */
using System;
using UnityEngine;

[Serializable]
public class blinkText : MonoBehaviour
{
	public float timer;
	
	public virtual void Start()
	{
		timer = Time.time + 0.5f;
	}
	
	public virtual void Update()
	{
		if(timer < Time.time && transform.guiTexture.enabled)
		{
			transform.guiTexture.enabled = false;
			timer = Time.time + 0.5f;
		}
		else if(timer < Time.time && !transform.guiTexture.enabled)
		{
			transform.guiTexture.enabled = true;
			timer = Time.time + 1;
		}
	}
}
