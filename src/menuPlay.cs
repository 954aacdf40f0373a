/*
 * Releasing the space bar loads scene 2, where the run is played.
 */
using System;
using UnityEngine;

[Serializable]
public class menuPlay : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if(Input.GetKeyUp(KeyCode.Space))
		{
			Application.LoadLevel(2);
		}
	}
}
