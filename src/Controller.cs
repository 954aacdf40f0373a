/*
 * Component with empty Start and Update, so attaching it changes nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class Controller : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
}
