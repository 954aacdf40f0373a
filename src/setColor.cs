/*
 * Each background piece gets a random speed that sets its depth: higher speed lowers it, fades it,
 * narrows it and slows its leftward drift.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class setColor : MonoBehaviour
{
	public float speed;
	
	public virtual void Start()
	{
		// The integer overload yields 1 to 4, never 5.
		speed = Random.Range(1, 5);
		// Alpha is 1/(3·speed): one third at 1, one twelfth at 4.
		renderer.material.SetColor("_Color", new Color(0, 0, 0, 1 / (speed * 3)));
		var position = transform.position;
		position.y -= speed;
		transform.position = position;
		var offsetPosition = transform.position;
		offsetPosition.y = transform.position.y + Random.Range(- 0.2f, 0.2f);
		transform.position = offsetPosition;
		var scale = transform.localScale;
		// Width scales by 2/speed: doubled at 1, halved at 4.
		scale.x = transform.localScale.x / (speed / 2);
		transform.localScale = scale;
	}
	
	public virtual void Update()
	{
		var position = transform.position;
		// Drift is 3 − speed/2: 2.5 units/s at 1, 1 at 4.
		position.x -= (3 - speed / 2) * Time.deltaTime;
		transform.position = position;
		if(transform.position.x < - 23)
		{
			Destroy(gameObject);
		}
	}
}
