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
	/// Escape quits, but not in the run (level 2), where the pause script uses it.
	/// </summary>
	public virtual void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape) && Application.loadedLevel != 2)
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
