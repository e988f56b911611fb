/*
 * Adds the iTween camera fade object if none is found by name, calls FadeScreen, then attaches the
 * MainEntry frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;

using GoogleMobileAds.Api;


public class RootEntry : RootBase
{
	private UILabel m_textState;
	
	void Awake()
	{
		
	}
	
	void Start()
	{
		if(GameObject.Find("iTween Camera Fade") == null)
		{
			iTween.CameraFadeAdd();
		}

		FadeScreen(true, 0.3f,this.gameObject, "");
	

		AttachFrame (FRAME_NAME.MainEntry);
	}
	
	void Update()
	{
		
		
	}
}
