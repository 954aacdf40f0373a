/*
 * On start, fades the referenced sound object's t1 source to silence.
 */
using System;
using UnityEngine;

[Serializable]
public class fadeFirstTime : MonoBehaviour
{
	public AAAAAAAAAAAFRICA sound;
	
	public virtual void Start()
	{
		sound.FadeDown();
	}
	
	public virtual void Update()
	{
	}
}
