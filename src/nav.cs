/*
 * Drives the player: Space jumps only when grounded, and passing x = −11 clears playing, which
 * lightsOut and score read to stop the run.
 */
using System;
using UnityEngine;

[Serializable]
public class nav : MonoBehaviour
{
	public float speed;
	
	public RaycastHit hit;
	
	public RaycastHit hit2;
	
	public RaycastHit hit3;
	
	public float dist;
	
	public Vector3 dirDown;
	
	public Vector3 dirRightDown;
	
	public Vector3 dirLeftDown;
	
	public float diagonalDist;
	
	public bool playing = true;
	
	public virtual void Start()
	{
		speed = 600;
		dist = 0.5f;
		diagonalDist = 0.5f;
		dirDown = new Vector3(0, - 1, 0);
		dirRightDown = new Vector3(1, - 1, 0);
		dirLeftDown = new Vector3(- 1, - 1, 0);
	}
	
	public virtual void Update()
	{
		if(Input.GetKeyDown(KeyCode.Space))
		{
			// The diagonal rays allow a jump from edges and slopes; being unnormalized, their 0.5
			// reach spans about 0.35 units on each axis.
			if(Physics.Raycast(transform.position, dirDown, out hit, dist) || Physics.Raycast(transform.position, dirRightDown, out hit2, diagonalDist) || Physics.Raycast(transform.position, dirLeftDown, out hit3, diagonalDist))
			{
				var velocity = rigidbody.velocity;
				// Only y is replaced, keeping horizontal motion.
				velocity.y = 9;
				rigidbody.velocity = velocity;
				ScaleJump();
			}
		}
		if(transform.position.x < - 11)
		{
			playing = false;
		}
	}
	
	public virtual void ScaleJump()
	{
		// ScaleFrom sets width to 75% and tweens back to full over 1.2 seconds.
		iTween.ScaleFrom(gameObject, new Vector3(transform.localScale.x * 0.75f, transform.localScale.y, transform.localScale.z), 1.2f);
	}
	
	public virtual void OnCollisionEnter()
	{
	}
}
