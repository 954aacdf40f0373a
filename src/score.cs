/*
 * While nav.playing, shows ten points per second since load and the saved best; after play stops
 * it fades screen and t1 once, stores a higher score and loads scene 3 two seconds later.
 */
using System;
using UnityEngine;

[Serializable]
public class score : MonoBehaviour
{
	public nav nav;
	
	public float timer;
	
	public int binary;
	
	public int a;
	
	public int hi;
	
	public AAAAAAAAAAAFRICA sound;
	
	public virtual void Start()
	{
		sound = (AAAAAAAAAAAFRICA)GameObject.Find("sound").GetComponent(typeof(AAAAAAAAAAAFRICA));
		sound.FadeUp();
	}
	
	public virtual void Update()
	{
		if(nav.playing)
		{
			// For example, 12.34 s gives 123.
			a = Mathf.FloorToInt(Time.timeSinceLevelLoad * 10);
			hi = PlayerPrefs.GetInt("High Score");
			transform.guiText.text = "Score: " + a + "\nHi: " + PlayerPrefs.GetInt("High Score");
		}
		else if(binary == 0)
		{
			iTween.CameraFadeTo(1f, 3);
			sound.FadeDown();
			timer = Time.time + 2f;
			if(a > hi)
			{
				PlayerPrefs.SetInt("High Score", a);
			}
			binary = 1;
		}
		if(timer < Time.time && !nav.playing)
		{
			Application.LoadLevel(3);
		}
	}
}
