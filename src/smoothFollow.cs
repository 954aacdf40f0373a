/*
 * Each frame eases this object toward target's position over one second.
 */
using System;
using UnityEngine;

[Serializable]
public class smoothFollow : MonoBehaviour
{
	public Transform target;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		iTween.MoveUpdate(gameObject, target.position, 1);
	}
}
