/*
 * Four seconds after start, fades the screen to black over three seconds and then loads scene 1.
 */
using System;
using UnityEngine;

[Serializable]
public class fadeToMenu : MonoBehaviour
{
	public float timer;
	
	public virtual void Start()
	{
		// CameraFadeAdd creates the overlay that CameraFadeTo animates.
		iTween.CameraFadeAdd();
		timer = Time.time + 4;
	}
	
	public virtual void Update()
	{
		if(timer < Time.time)
		{
			iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 3, "oncomplete", "LoadLevel", "oncompletetarget", gameObject));
		}
	}
	
	public virtual void LoadLevel()
	{
		Application.LoadLevel(1);
	}
}
