using System;
using UnityEngine;

[Serializable]
public class esc : MonoBehaviour
{
	public bool wasFullScreen;
	
	public virtual void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
	}
	
	/// <summary>
	/// Escape here quits even while the pause script also uses Escape.
	/// </summary>
	public virtual void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}
		// Any fullscreen toggle in either direction forces a 960x600 window.
		if(wasFullScreen && !Screen.fullScreen)
		{
			Screen.SetResolution(960, 600, false);
		}
		if(!wasFullScreen && Screen.fullScreen)
		{
			Screen.SetResolution(960, 600, false);
		}
		wasFullScreen = Screen.fullScreen;
	}
}
