/*
 * Slides this obstacle left 4 units per second each physics step and destroys it once x drops
 * below −13.
 */
using System;
using UnityEngine;

[Serializable]
public class obstacleMove : MonoBehaviour
{
	public float speed;
	
	public virtual void Start()
	{
		speed = 4f;
	}
	
	public virtual void FixedUpdate()
	{
		var position = transform.position;
		position.x -= speed * Time.deltaTime;
		transform.position = position;
		if(transform.position.x < - 13)
		{
			Destroy(gameObject);
		}
	}
}
