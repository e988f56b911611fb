/*
 * Sets up the lobby scene. On wake it hides every child object, registers the loading object and
 * preloads sound clips at fixed volumes. On start it fades the screen in, requests authentication,
 * attaches the main play frame and runs a queue of steps. Each step must call NextProcess itself
 * to advance, and the loading display is hidden once the queue empties. Escape closes the topmost
 * modal frame, or asks to quit when none is open.
 */
using DORTEVEL_LIB;
using System;
using System.Collections.Generic;
using UnityEngine;

public class RootLobby : RootBase
{
	List<Action> m_listProcess = new List<Action>();

	void Awake()
	{
		if (!Application.identifier.Equals("com.fenvenix.pickdog"))
		{
			Debug.LogError("Exception: package name Error!");
		}

		// Children start inactive, so frames appear only when attached.
		for (int i = 0; i < transform.childCount; ++i)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}

		SetLoading(transform.Find("Loading").gameObject);

		BaseSingleton<MgrSound>.Instance.createClip(CommonSound.DERBY_RACE_0, 0.1f);
		BaseSingleton<MgrSound>.Instance.createClip(CommonSound.DERBY_RACE_1, 0.3f);
		BaseSingleton<MgrSound>.Instance.createClip(CommonSound.DERBY_RACE_2, 0.5f);
		BaseSingleton<MgrSound>.Instance.createClip(CommonSound.DERBY_RACE_3, 0.5f);
		BaseSingleton<MgrSound>.Instance.createClip(CommonSound.COMMON_CLICK_0, 0.9f);
		BaseSingleton<MgrSound>.Instance.createClip(CommonSound.COMMON_GAME_WIN_3, 0.5f);
	}

	void Start()
	{
		FadeScreen(true, 0.5f);
		Action<bool> callback = (success) =>
		{
			if (success)
			{
				Debug.Log("success google login");
			}
			else
			{
				Debug.Log("failed google login");
			}
		};
		// The result is only logged; the lobby proceeds without waiting for it.
		MgrGPG.instance.gameService.Authenticate(callback);

		AttachFrame(FRAME_NAME.MainPlay);

		m_listProcess.Add(SampleProcess);
		NextProcess();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			FrameBase topModalFrame = GetMostTopModal();
			if (topModalFrame == null)
			{
				GetRoot.ShowAlert("NOTICE", "Quit Game ?", AlertButtonType.OK_CANCEL, Application.Quit);
			}
			else
			{
				DetachFrame(topModalFrame.GetName());
			}
		}
	}

	public override void Notify(DISPATCH_TYPE type)
	{
		base.Notify(type);
	}

	void NextProcess()
	{
		if (m_listProcess.Count > 0)
		{
			// The step is removed before it is invoked, so a step that calls NextProcess cannot
			// run itself again.
			Action process = m_listProcess[0];
			m_listProcess.RemoveAt(0);
			process();
		}
		else
		{
			FinishedProcess();
		}
	}

	void FinishedProcess()
	{
		ShowLoading(false);
	}

	void SampleProcess()
	{
		// Advances at once, so with only this step queued, loading is hidden during Start.
		NextProcess();
	}
}
