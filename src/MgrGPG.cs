using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Holds the Google Play Games service that the lobby signs in with.
/// </summary>
public class MgrGPG : MonoBehaviour
{
	private static MgrGPG s_Instance = null;

	public static MgrGPG instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(MgrGPG)) as MgrGPG;
			}

			if(s_Instance == null)
			{
				GameObject gameObj = new GameObject("MgrGPG");
				s_Instance = gameObj.AddComponent(typeof(MgrGPG)) as MgrGPG;
			}

			return s_Instance;
		}
	}

	public PlayGamesPlatform gameService
	{
		get { return PlayGamesPlatform.Instance; }
	}

	void Start()
	{
		GameObject.DontDestroyOnLoad(this);
	}
}
