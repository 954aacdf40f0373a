/*
 * While nav.playing, switches the screen between dark and lit with one-second fades, muting t1 for
 * the dark spell and restoring it after; spawnObstacle shortens lightsOn and lengthens offLength
 * over time.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class lightsOut : MonoBehaviour
{
	public bool faded;
	
	public float timer;
	
	public float lightsOn = 5f;
	
	public float offLength = 1f;
	
	public nav nav;
	
	public AAAAAAAAAAAFRICA sound;
	
	public virtual void Start()
	{
		sound = (AAAAAAAAAAAFRICA)GameObject.Find("sound").GetComponent(typeof(AAAAAAAAAAAFRICA));
		timer = Time.time + lightsOn;
		iTween.CameraFadeAdd();
		iTween.CameraFadeDepth(- 5);
	}
	
	public virtual void Update()
	{
		if(nav.playing)
		{
			if(!faded && timer < Time.time)
			{
				iTween.CameraFadeTo(1f, 1);
				// Darkness lasts offLength − 0.5 to offLength + 1 seconds, 0.5 to 2 with the
				// default 1.
				timer = Time.time + Random.Range(offLength - 0.5f, offLength + 1);
				faded = true;
				sound.FadeDown();
			}
			else if(faded && timer < Time.time)
			{
				iTween.CameraFadeTo(0, 1);
				// Light lasts lightsOn to lightsOn + 3 seconds, 5 to 8 by default.
				timer = Time.time + Random.Range(lightsOn, lightsOn + 3f);
				faded = false;
				sound.FadeUp();
			}
		}
	}
}
