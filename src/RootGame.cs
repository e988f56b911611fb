/*
 * Attaches the MainGame frame on Start and has no other behaviour.
 */
using UnityEngine;


public class RootGame : RootBase
{
	
	void Start()
	{
		AttachFrame (FRAME_NAME.MainGame);
	}
	
	void Update()
	{
		
	}
}
