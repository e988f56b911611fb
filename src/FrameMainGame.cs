/*
 * Runs one race. OnEnter builds a dog, spline and cap for each CUR_RACE_LIST entry, links the dogs
 * to each other, aims the camera at the dog CUR_RANK_LIST ranks first, and starts every dog.
 * Update waits until all dogs reach Goal, then shows the ranking, and OK leads back to the lobby.
 * OnLeave destroys what OnEnter made.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The race screen: builds a race from RootData's odds table, runs the dogs and, once every dog
/// is home, shows the result and leads back to the lobby.
/// </summary>
public class FrameMainGame : FrameBase
{
	List<RacingDog> m_listDog = new List<RacingDog>();
	bool m_bRacing;

	public override void OnEnter()
	{
		base.OnEnter();
		// The scene arrives faded out by the load that led here.
		m_Root.FadeScreen(true, 0.5f);

		RootData.instance.CreateSimulData();

		m_listDog.Clear();
		RacingDog target = null;
		foreach (DogRacingData data in RootData.instance.CUR_RACE_LIST)
		{
			GameObject goDog = Instantiate(Resources.Load("Prefabs/RacingDog")) as GameObject;
			GameObject goSpline = Instantiate(Resources.Load("Prefabs/RacingSpline")) as GameObject;
			GameObject goCap = Instantiate(Resources.Load("Prefabs/RacingCap")) as GameObject;
			goSpline.SetActive(true);
			goCap.SetActive(true);

			RacingDog dog = goDog.GetComponent<RacingDog>();
			dog.InitDog(data, goSpline, goCap);
			m_listDog.Add(dog);
			// target stays null when no entry's hno equals the first ranked number.
			if (data.hno == RootData.instance.CUR_RANK_LIST[0])
			{
				target = dog;
			}
		}
		foreach (RacingDog dog in m_listDog)
		{
			dog.SetOthers(m_listDog);
		}

		RacingCamera racingCamera = FindObjectOfType(typeof(RacingCamera)) as RacingCamera;
		racingCamera.Reset(m_listDog[0].m_trackAni.transform.Find("Box01"));
		racingCamera.SetTargetHorse(target);

		// The start time is taken after setup and before any dog runs, so every dog counts from
		// the same moment.
		RootData.instance.m_fSimulStartTime = Time.time;
		foreach (RacingDog dog in m_listDog)
		{
			dog.RunDog();
		}
		m_bRacing = true;

		AdManager.instance.requestBannerView();
		AdManager.instance.showBanner("gameplay");
		AdManager.instance.requestInterstitialView();
	}

	void Update()
	{
		if (!m_bRacing)
		{
			return;
		}
		foreach (RacingDog dog in m_listDog)
		{
			if (dog.m_RacingHorseState != RacingHorseState.Goal)
			{
				return;
			}
		}
		// This is cleared first, so the result and alert happen once, not every later frame.
		m_bRacing = false;

		foreach (RacingDog dog in m_listDog)
		{
			dog.Result();
		}
		RootData.instance.ShowAdsModal();

		string message = "";
		for (int i = 0; i < RootData.instance.CUR_RANK_LIST.Count; i++)
		{
			int hno = RootData.instance.CUR_RANK_LIST[i];
			foreach (DogRacingData data in RootData.instance.CUR_RACE_LIST)
			{
				if (data.hno == hno)
				{
					message += (i + 1) + ". No." + hno + " x" + data.dividend.ToString("0.0") + "\n";
				}
			}
		}
		m_Root.ShowAlert("RESULT", message, AlertButtonType.OK, delegate
		{
			OnLeave();
			m_Root.AsyncLoadScene(Scene.LOBBY.ToString());
		});
	}

	public override void OnLeave()
	{
		// This stops Update from finishing a race whose dogs are being destroyed.
		m_bRacing = false;
		foreach (RacingDog dog in m_listDog)
		{
			dog.RemoveDog();
			Destroy(dog.m_Cap);
			Destroy(dog.gameObject);
		}
		m_listDog.Clear();
		AdManager.instance.showBanner("");
		base.OnLeave();
	}
}
