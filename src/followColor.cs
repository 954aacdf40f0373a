using System;
using UnityEngine;

[Serializable]
public class followColor : MonoBehaviour
{
	public Camera cam;
	
	public virtual void Start()
	{
	}
	
	/// <summary>
	/// Resets the colour to black at fifteen percent alpha every frame; cam is not read.
	/// </summary>
	public virtual void Update()
	{
		renderer.material.SetColor("_Color", new Color(0, 0, 0, 0.15f));
	}
}
