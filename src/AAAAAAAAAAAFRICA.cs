/*
 * Persists across scene loads and fades its two audio sources with iTween over half a second: t1
 * to silence or full volume, t2 to silence.
 */
using System;
using UnityEngine;

[Serializable]
public class AAAAAAAAAAAFRICA : MonoBehaviour
{
	public AudioSource t1;
	
	public AudioSource t2;
	
	public virtual void Awake()
	{
		// Keeping the object alive across loads keeps both sources playing between levels.
		DontDestroyOnLoad(transform.gameObject);
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void FadeDown()
	{
		iTween.AudioTo(gameObject, iTween.Hash("audiosource", t1, "volume", 0f, "time", 0.5f));
	}
	
	public virtual void FadeUp()
	{
		iTween.AudioTo(gameObject, iTween.Hash("audiosource", t1, "volume", 1f, "time", 0.5f));
	}
	
	public virtual void FadeBoth()
	{
		// Only t2 is faded; t1 keeps its current volume.
		iTween.AudioTo(gameObject, iTween.Hash("audiosource", t2, "volume", 0f, "time", 0.5f));
	}
}
