/*
 * Plays a looping spinner by swapping a sprite through numbered frames every 0.05 s while lifting
 * its panel depth to 100. StopLoading stops the coroutine by name, shows frame 0 and sets depth to
 * -1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingObject : MonoBehaviour {

    public UISprite mLoadingSprite;
    public float m_loadingTimeDelay;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartLoading()
	{
		StartCoroutine("SpriteAction");
		this.gameObject.GetComponent<UIPanel>().depth = 100;
	}

	public void StopLoading()
	{
		StopCoroutine("SpriteAction");
		mLoadingSprite.spriteName = "_common_loading_0";
        this.gameObject.GetComponent<UIPanel>().depth = -1;
	}

    IEnumerator SpriteAction()
    {
		mLoadingSprite.spriteName = "_common_loading_0";
        int frameCount = 0;
        for (int i = 0; i < 11; i++)
        {
            yield return new WaitForSeconds(0.05f);
            mLoadingSprite.spriteName = "_common_loading_" + i.ToString();
            // After ten frames, i is reset to -1, so frames 0 to 9 repeat forever and frame 10 is
            // never shown.
            if (++frameCount == 10)
            {
                frameCount = 0;
                i = -1;
            }
        }

	}
}
