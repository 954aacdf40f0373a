/*
 * Spawns obstacles at random intervals and raises difficulty: after every upCount + 1 spawns it
 * cuts the interval by 0.2 down to about 1 second, trims lightsOut's lit time and lengthens its
 * dark time.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class spawnObstacle : MonoBehaviour
{
	public GameObject prefab;
	
	public GameObject prefab2;
	
	public float timer;
	
	public float speed = 3f;
	
	public int upCount = 4;
	
	public int currCount;
	
	public lightsOut lights;
	
	public virtual void Start()
	{
		timer = Time.time + speed;
	}
	
	public virtual void Update()
	{
		if(timer < Time.time)
		{
			var num = Random.Range(0f, 5f);
			// Values below 1.5 of the 0–5 range pick prefab2 about 30% of the time.
			if(num < 1.5f)
			{
				Instantiate(prefab2, transform.position, Quaternion.AngleAxis(270, Vector3.up));
			}
			else
			{
				Instantiate(prefab, transform.position, Quaternion.identity);
			}
			currCount++;
			timer = Time.time + Random.Range(speed - 0.5f, speed + 0.5f);
		}
		if(currCount > upCount)
		{
			// From 3.0, about ten steps reach 1.0, where this stops.
			if(speed >= 1.2f)
			{
				speed -= 0.2f;
				if(lights.lightsOn > 1)
				{
					lights.lightsOn = lights.lightsOn - 0.1f;
				}
			}
			lights.offLength = lights.offLength + 0.2f;
			currCount = 0;
		}
	}
}
