/*
 * Spawns prefab here each time the timer passes, waiting about bgSpeed seconds, randomized by one
 * either way.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class spawnBg : MonoBehaviour
{
	public GameObject prefab;
	
	public int timer;
	
	public float bgSpeed;
	
	public spawnBg()
	{
		bgSpeed = 1;
	}
	
	public virtual void Start()
	{
		timer = (int)(Time.time + bgSpeed);
	}
	
	public virtual void Update()
	{
		if(timer < Time.time)
		{
			Instantiate(prefab, transform.position, Quaternion.identity);
			// The int cast drops fractions, e.g. 7.8 + 0.4 becomes 8.
			timer = (int)(Time.time + Random.Range(bgSpeed - 1f, bgSpeed + 1f));
		}
	}
}
