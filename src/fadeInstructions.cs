/*
 * Four seconds after start, slides this object 400 units up once with an ease-in-back tween.
 */
using System;
using UnityEngine;

[Serializable]
public class fadeInstructions : MonoBehaviour
{
	public Vector3 move;
	
	public float timer;
	
	public bool binary = true;
	
	public virtual void Start()
	{
		timer = Time.time + 4;
		// The target comes from the starting position.
		move = new Vector3(transform.position.x, transform.position.y + 400, transform.position.z);
	}
	
	public virtual void Update()
	{
		if(timer < Time.time && binary)
		{
			iTween.MoveTo(gameObject, iTween.Hash("position", move, "axis", "y", "time", 1, "easetype", "easeInBack"));
			// Clearing binary keeps the tween from restarting on later frames.
			binary = false;
		}
	}
}
