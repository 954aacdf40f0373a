/*
 * When a Player-tagged collider stays inside, drops target 3.2 units with a bounce and destroys
 * this trigger so it fires once.
 */
using System;
using UnityEngine;

[Serializable]
public class tripTrap : MonoBehaviour
{
	public Transform target;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnTriggerStay(Collider collider)
	{
		if(collider.gameObject.tag == "Player")
		{
			iTween.MoveBy(target.gameObject, iTween.Hash("y", - 3.2f, "easeType", "easeOutBounce"));
			Destroy(gameObject);
		}
	}
}
