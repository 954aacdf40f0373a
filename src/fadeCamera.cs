/*
 * Stores a deadline 50 seconds after start and compares it with the clock each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class fadeCamera : MonoBehaviour
{
	public float timer;
	
	public bool faded;
	
	public virtual void Start()
	{
		timer = Time.time + 50;
	}
	
	public virtual void Update()
	{
		if(timer < Time.time && !faded)
		{
		}
	}
}
