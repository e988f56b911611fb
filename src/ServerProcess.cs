using System;
using System.Collections;
using System.Globalization;
using LitJson;
using UnityEngine;

/// <summary>
/// Talks to the game server over HTTP.
/// </summary>
public class ServerProcess : MonoBehaviour
{
	private static ServerProcess s_Instance = null;

	public static ServerProcess instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ServerProcess)) as ServerProcess;
			}

			if(s_Instance == null)
			{
				GameObject gameObj = new GameObject("ServerProcess");
				s_Instance = gameObj.AddComponent(typeof(ServerProcess)) as ServerProcess;
			}

			return s_Instance;
		}
	}

	void Start()
	{
		GameObject.DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Asks the server for its time, sets RootData's server clock from it, then calls complete
	/// with the reply.
	/// </summary>
	public void SyncServerTime(Action<JsonData> complete)
	{
		StartCoroutine(RequestServerTime(complete));
	}

	IEnumerator RequestServerTime(Action<JsonData> complete)
	{
		WWW www = new WWW(GameDebug.SERVER_TIME_URL);
		yield return www;

		if(www.error != null)
		{
			Debug.LogError("SyncServerTime: " + www.error);
			yield break;
		}

		JsonData data = JsonMapper.ToObject(www.text);
		RootData.instance.InitServerTimes(double.Parse(data["time"].ToString(), CultureInfo.InvariantCulture), RealTime.time);
		complete(data);
	}
}
