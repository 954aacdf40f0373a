/*
 * Ping-pongs the camera background between two array colors, advancing the even index at each peak
 * and the odd index at each trough.
 */
using System;
using UnityEngine;

[Serializable]
public class bgColor : MonoBehaviour
{
	public Color[] color;
	
	public int colorcount;
	
	public int colorcount2 = 1;
	
	public float duration = 60f;
	
	public Color color1;
	
	public Color color2;
	
	public Camera cam;
	
	public bool binary;
	
	public virtual void Start()
	{
		color1 = color[colorcount];
		color2 = color[colorcount2];
	}
	
	public virtual void Update()
	{
		color1 = color[colorcount];
		color2 = color[colorcount2];
		// With duration 60, t is 0.5 at 30 s, 1 at 60 s and 0 at 120 s.
		var t = Mathf.PingPong(Time.time, duration) / duration;
		cam.backgroundColor = Color.Lerp(color1, color2, t);
		// Near t = 1 color1 has almost no weight, so swapping it is unseen; binary allows one swap
		// per peak.
		if(t > 0.99f && !binary)
		{
			if(colorcount < color.Length - 2)
			{
				colorcount += 2;
			}
			else
			{
				colorcount = 0;
			}
			binary = true;
		}
		if(t < 0.01f && binary)
		{
			if(colorcount2 < color.Length - 2)
			{
				colorcount2 += 2;
			}
			else
			{
				colorcount2 = 1;
			}
			binary = false;
		}
	}
}
