/*
 * Keeps race and betting state, a texture cache backed by files, and an offset-based server clock
 * in one persistent singleton component, and builds a simulated race. The instance accessor finds
 * or creates the component, and Start keeps it alive across scene loads. CreateSimulData picks
 * dogs from the run table and sets each dog's segment times. It then calls GetSingleWin, which
 * turns the dogs' o_p values, ordered by a comparer, into per-position payouts; these are written
 * back by hno before the rank list is filled. Server time is stored as a server timestamp paired
 * with a client timestamp, and every read adds the client time elapsed since that pair was stored.
 */
using System;
using System.Collections.Generic;
using LitJson;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;



public class RootData : MonoBehaviour
{
	/// <summary>
	/// Filled by CreateSimulData with one entry per dog in hno order 1..MAX_DOG_NUM, and cleared at
	/// the start of each call.
	/// </summary>
	public List<DogRacingData> CUR_RACE_LIST = new List<DogRacingData>();
	/// <summary>
	/// Holds hno values in the order given by cDogDataRecordCompare; it is rebuilt at the end of
	/// CreateSimulData.
	/// </summary>
	public List<int> CUR_RANK_LIST = new List<int>();
	public int CUR_RACE_DISTANCE;
	public long CUR_BET_MONEY;
	public int CUR_BET_DOG = -1;
	public string m_deviceToken = "";
	public string m_deviceId = "";
	
	public JsonData DummyJson;

	public int SHOW_ADMOB = 100;

	private static RootData s_Instance = null;
	
	public float m_fSimulStartTime;
	public float m_fSimulTime;
	
	public AsyncOperation m_AsyncOperation;
	
	/// <summary>
	/// Client and server timestamps are captured together by InitServerTimes; ServerTime adds the
	/// client time elapsed since the capture to the server one.
	/// </summary>
	private double m_ClientStartTime;
	private double m_ServerStartTime;
	
	/// <summary>
	/// bInitializedServerTime turns true on the first InitServerTimes call; once bCheetServerTime
	/// is also set, later InitServerTimes calls return early.
	/// </summary>
	private bool bInitializedServerTime = false;
	private bool bCheetServerTime = false;

	public bool m_isServerProcess = false;

	public bool FIRST_INSTALL = true;


	/// <summary>
	/// The in-memory layer of GetCacheTexture; each key also serves as a file name under
	/// GetCacheFilePath.
	/// </summary>
	public Dictionary<string, Texture> m_dicTextureCache = new Dictionary<string, Texture>();

	/// <summary>
	/// Resolves the component lazily: first an existing one in the scene, otherwise a new
	/// GameObject named RootData with the component added, so callers get an instance even when
	/// none was placed.
	/// </summary>
	public static RootData instance
	{
		get 
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(RootData)) as RootData;
			}
			
			if(s_Instance == null)
			{
				GameObject gameObj = new GameObject("RootData");
				s_Instance = gameObj.AddComponent(typeof(RootData)) as RootData;
			}
			
			return s_Instance;
		}
	}
	
	void Start()
	{
		// Keeps the object across scene loads; because this runs in Start rather than Awake, it
		// takes effect only once Start has run.
		GameObject.DontDestroyOnLoad(this);
		
	}

	void Awake()
	{
		
	}

	void Update()
	{
		
	}
	
	
	public Texture GetCacheTexture(string key)
	{
		// Checks memory first; a miss falls through to the file, and a missing file yields null
		// without caching anything.
		if (m_dicTextureCache.ContainsKey(key))
		{
			return m_dicTextureCache [key];
		}
		else
		{
			string path = GetCacheFilePath() + key;
			if (File.Exists(path))
			{
				// LoadImage replaces the 0x0 size with the decoded image's size.
				Texture2D texID = new Texture2D(0,0,TextureFormat.ARGB32,false,true);
				texID.LoadImage(File.ReadAllBytes(path));
				m_dicTextureCache [key] = texID;
				return texID;
			}
		}
		return null;
	}
	
	public void SetCacheTexture(string key,Texture2D value)
	{
		// The entry is stored even for null, so a later GetCacheTexture with this key returns null
		// from memory without looking at the file.
		m_dicTextureCache [key] = value;
		if (value != null)
		{
			File.WriteAllBytes(GetCacheFilePath()+key, value.EncodeToPNG());
		}
	}
	
	public void SaveFileStream(string fileName)
	{
		// Creates an empty file, truncating any existing one; hasFileStream reports whether it
		// exists.
		FileStream fs = new FileStream(GetCacheFilePath() + fileName, FileMode.Create, FileAccess.Write);
		fs.Close();
	}
	
	public bool hasFileStream(string fileName)
	{
		return File.Exists(GetCacheFilePath() + fileName);
	}
	
	public void deleteFileStream(string fileName)
	{
		File.Delete(GetCacheFilePath() + fileName);
	}
	
	/// <summary>
	/// The path ends with a slash so callers can append a bare key or file name.
	/// </summary>
	public string GetCacheFilePath()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			return Application.persistentDataPath + "/";
		}
		else if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			// The Windows editor uses the temporary cache folder; every other platform, Android
			// included, uses persistent data.
			return Application.temporaryCachePath + "/";
		}
		else
		{
			return Application.persistentDataPath + "/";
		}
	}
	
	public void DeleteCache()
	{
		m_dicTextureCache.Clear();
		
		// Removes the whole folder recursively, including files written by SetCacheTexture and
		// SaveFileStream; outside the Windows editor, that folder is the persistent data folder
		// itself.
		if(Directory.Exists(GetCacheFilePath()))
		{
			Directory.Delete(GetCacheFilePath(), true);
		}
	}
	
	/// <summary>
	/// Example: after a sync at server 1000 and client 20.5, a read at client 25 gives 1004.5.
	/// </summary>
	public double ServerTime { get { return m_ServerStartTime + (RealTime.time - m_ClientStartTime); } }
	
	public void InitServerTimes(double serverTime, float clientTime)
	{
		// Once SetCheetServerTime has run after a first sync, later syncs no longer overwrite the
		// shifted clock; if it ran before any sync, the next sync still replaces the shift.
		if(bCheetServerTime && bInitializedServerTime)
		{
			return;
		}

		if(GameDebug.LOG == true)
		{
			// The parse results are only logged and are not stored.
			DateTime dt = ParseDateTime (serverTime);
			Debug.Log("#--RootData InitServerTimes---ServerDateTime: "+dt.ToString()+"---ServerTime: " + serverTime + "---ClientTime: " + clientTime + "--#");
			Debug.Log("#parse time: " + ParseTime(dt));
			Debug.Log("#local time: " + dt.ToLocalTime().ToString());
		}
		
		
		// Both values are replaced together, so the elapsed term in ServerTime restarts from zero.
		this.m_ServerStartTime = serverTime;
		this.m_ClientStartTime = clientTime;
		
		this.bInitializedServerTime = true;
	}
	
	public void SetCheetServerTime(int addTime)
	{
		// Shifts the server clock by whole seconds and keeps the shift through later syncs.
		instance.m_ServerStartTime += addTime;
		// The change goes through instance rather than this, so a call on any RootData shifts the
		// singleton.
		instance.bCheetServerTime = true;
	}
	
	public void SyncServerTime(Action complete)
	{
		// The server's JsonData is dropped, and complete is invoked with no arguments.
		Action<JsonData> sendComplete = delegate(JsonData data)
		{
			complete();
			
		};
		
		ServerProcess.instance.SyncServerTime(sendComplete);
	}
	
	public static DateTime ParseDateTime(double time)
	{
		// Reads time as seconds from the epoch built here; the result has unspecified Kind, which
		// ToLocalTime treats as UTC.
		return new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(time);
	}
	
	public static double ParseTime(DateTime dateTime)
	{
		// The long tick difference is divided by 10,000,000 in integer arithmetic, so fractions
		// are truncated before the conversion to double: 1.9 seconds past the epoch gives 1.
		return (dateTime.Ticks - (new DateTime(1970, 1, 1, 0, 0, 0)).Ticks) / 10000000;
	}
	
	public static double ParseTimeByString(string date)
	{
		// DateTime.Parse follows the current culture and throws FormatException on text it cannot
		// read.
		return ParseTime(DateTime.Parse(date));
	}

	public void GoPickDogMarket()
	{
		Application.OpenURL (GameDebug.GOOGLEPLAY_URL);
	}

	public void GoDerbyMarket()
	{
		Application.OpenURL (GameDebug.DERBYVEGAS_GOOGLEPLAY_URL);
	}
	
	public void ShowAdsModal()
	{
		// A roll in 0..99 is compared with ADS_PERSENT, a percentage.
		int randIndex = UnityEngine.Random.Range(0, 100);

		// With ADS_PERSENT at 30, rolls 0..29 show the interstitial, which is about 30 times in
		// 100.
		if(randIndex < GameDefine.ADS_PERSENT)
		{
			AdManager.instance.ShowInterstitial(1f);			
		}
		
	}
	
	public void CreateSimulData()
	{
		CUR_RACE_LIST.Clear ();
		CUR_RACE_DISTANCE = RacingDistance.DISTANCE1000;
		
		List<HorseRunTableData> listSel = MgrTable.GetList<HorseRunTableData>();
		List<int> listInx = new List<int>();
		
		int dogCnt = GameDefine.MAX_DOG_NUM;
		// One r_i band is chosen per race and shared by every dog: 0 is below 25, 1 is 25..49, 2
		// is 50..74, and 3 is 75 and up.
		int randomRange = UnityEngine.Random.Range(0, 4);
		
		for(int i = 0; i < dogCnt; i++)
		{
			DogRacingData dogdata = new DogRacingData ();
			dogdata.hno = i + 1;
			dogdata.simulData.hno = i + 1;
			
			int randomIndex;
			bool bInBand = false;
			// Retries until a row is both unused and inside the band, so the band needs at least
			// MAX_DOG_NUM rows or the loop never ends.
			do
			{
				randomIndex = UnityEngine.Random.Range(0, listSel.Count);
				bInBand = false;
				if(randomRange == 0)
				{
					if(listSel[randomIndex].r_i < 25)
					{
						bInBand = true;
					}				
					
				}
				else if(randomRange == 1)
				{
					if(listSel[randomIndex].r_i >= 25 && listSel[randomIndex].r_i < 50)
					{
						bInBand = true;
					}				
					
				}
				else if(randomRange == 2)
				{
					if(listSel[randomIndex].r_i >= 50 && listSel[randomIndex].r_i < 75)
					{
						bInBand = true;
					}				
					
				}
				else
				{
					if(listSel[randomIndex].r_i >= 75)
					{
						bInBand = true;
					}				
					
				}
				
			}while(listInx.Contains(randomIndex) | bInBand == false);
			
			dogdata.tableData = listSel[randomIndex];
			// The index is recorded so that later dogs cannot reuse the same row.
			listInx.Add(randomIndex);
			
			Debug.Log("Horse id " + dogdata.tableData.uid);
			
			// Segment times split t_c into S1T..S3T and t_g into S4T and G1T, with fractions
			// chosen per h_k; Ja and Mu share one set. Example: a Sun row with t_c 60 gets S1T
			// 22.11, S2T 17.89 and S3T 20.00.
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Sun))
			{
				dogdata.simulData.S1T = dogdata.tableData.t_c * 0.36856f;
			}
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Sun))
			{
				dogdata.simulData.S2T = dogdata.tableData.t_c * 0.2981f;
			}
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Sun))
			{
				dogdata.simulData.S3T = dogdata.tableData.t_c * 0.33333f;
			}
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Ep))
			{
				dogdata.simulData.S1T = dogdata.tableData.t_c * 0.36997f;
			}
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Ep))
			{
				dogdata.simulData.S2T = dogdata.tableData.t_c * 0.29759f;
			}
			
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Ep))
			{
				dogdata.simulData.S3T = dogdata.tableData.t_c * 0.33244f;
			}
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Chu))
			{
				dogdata.simulData.S1T = dogdata.tableData.t_c * 0.37067f;
			}
			
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Chu))
			{
				dogdata.simulData.S2T = dogdata.tableData.t_c * 0.29867f;
			}
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Chu))
			{
				dogdata.simulData.S3T = dogdata.tableData.t_c * 0.33067f;
			}
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Ja) | dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Mu))
			{
				dogdata.simulData.S1T = dogdata.tableData.t_c * 0.37166f;
			}
			
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Ja) | dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Mu))
			{
				dogdata.simulData.S2T = dogdata.tableData.t_c * 0.29947f;
			}
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Ja) | dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Mu))
			{
				dogdata.simulData.S3T = dogdata.tableData.t_c * 0.32888f;
			}
			
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Sun))
			{
				dogdata.simulData.S4T = dogdata.tableData.t_g * 0.32f;
			}
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Sun))
			{
				dogdata.simulData.G1T = dogdata.tableData.t_g * 0.35027f;
			}
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Ep))
			{
				dogdata.simulData.S4T = dogdata.tableData.t_g * 0.31818f;
			}
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Ep))
			{
				dogdata.simulData.G1T = dogdata.tableData.t_g * 0.35027f;
			}
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Chu))
			{
				dogdata.simulData.S4T = dogdata.tableData.t_g * 0.31989f;
			}
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Chu))
			{
				dogdata.simulData.G1T = dogdata.tableData.t_g * 0.34677f;
			}
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Ja) | dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Mu))
			{
				dogdata.simulData.S4T = dogdata.tableData.t_g * 0.31903f;
			}
			if(dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Ja) | dogdata.tableData.h_k.Equals(HorseRunTypeDefine.Mu))
			{
				dogdata.simulData.G1T = dogdata.tableData.t_g * 0.35121f;
			}
			// SPT is the sum of all five segments; an h_k that matches none of the listed types
			// leaves the segment fields as they were.
			dogdata.simulData.SPT = dogdata.simulData.S1T + dogdata.simulData.S2T + dogdata.simulData.S3T + dogdata.simulData.S4T + 
				dogdata.simulData.G1T;
			
			
			CUR_RACE_LIST.Add (dogdata);
			
		}
		
		// listHorseNum[i] and POF(i+1) describe the same dog, the i-th one after the sort in
		// GetSingleWin.
		SingleDividendData SingleData = GetSingleWin(CUR_RACE_LIST);

		if(CUR_RACE_LIST.Count != SingleData.listHorseNum.Count)
			Debug.LogError("*** listHorseCount " + SingleData.listHorseNum.Count + " / " + CUR_RACE_LIST.Count);
		
		for(int i = 0; i < SingleData.listHorseNum.Count; i++)
		{
			string horseString = SingleData.listHorseNum[i];
			// The payout is rounded to one decimal here, because the final rescale in GetSingleWin
			// leaves it unrounded.
			double result = Math.Round(SingleData.dicPof["POF" + (i + 1).ToString()],1);
			for(int j = 0; j < CUR_RACE_LIST.Count; j++)
			{
				// int.Parse turns the stored hno string back into a number for the match.
				if(CUR_RACE_LIST[j].hno == int.Parse(horseString))
				{
					CUR_RACE_LIST[j].dividend = (float)result;
					break;
				}
			}
		}

		// create rank data		
		CUR_RANK_LIST.Clear();
		// The sort runs on a copy so that CUR_RACE_LIST keeps its hno order.
		List<DogRacingData> listCopy = new List<DogRacingData>(CUR_RACE_LIST);
		listCopy.Sort(new cDogDataRecordCompare());
		
		for(int i = 0; i < listCopy.Count; i++)
		{
			CUR_RANK_LIST.Add(listCopy[i].hno);
		}
		
	}
	
	/// <summary>
	/// Needs at least five dogs, because OP1..OP5 and POF1..POF5 are read without key checks; slots
	/// 6..14 are computed only when present, and positions past 14 get no entry.
	/// </summary>
	private SingleDividendData GetSingleWin(List<DogRacingData> listData)
	{
		SingleDividendData returnData = new SingleDividendData ();
		returnData.listHorseNum = new List<string> ();
		
		// 승리확률표에 따른 당첨금 구하기!!
		// 정확한 순서별로의 OP값을 list에 넣는다.
		List<DogRacingData> listCopy =  new List<DogRacingData>(listData);
		listCopy.Sort(new CDBDataCompare_o_p());
		
		Dictionary<string, double> 오즈 = new Dictionary<string, double>();
		
		for(int i = 0; i < listCopy.Count; i++)
		{
			returnData.listHorseNum.Add(listCopy[i].hno.ToString());
			
			// A negative o_p is later raised to 1.
			오즈.Add("OP" + (i + 1), listCopy[i].tableData.o_p);
		}
		
		// The loop runs over a copied list because assigning into a Dictionary while enumerating
		// it throws.
		foreach(KeyValuePair<string, double> pair in new List<KeyValuePair<string, double>>(오즈))
		{
			if(pair.Value < 0)
			{
				오즈[pair.Key] = 1;
			}
		}
		
		// Takes the rounded mean of the first four: OP values 90, 80, 70 and 60 give 75.
		// Math.Round rounds halves to even, so 72.5 becomes 72.
		double 법칙예상오즈 = (오즈["OP1"] + 오즈["OP2"] + 오즈["OP3"] + 오즈["OP4"]) / 4.0;
		법칙예상오즈 = System.Math.Round(법칙예상오즈);
		
		Dictionary<string, double> 오즈차이 = new Dictionary<string, double>();
		
		// These are the gaps between neighbouring positions; each is positive when the earlier one
		// is larger.
		오즈차이["OP_12"] = 오즈["OP1"] - 오즈["OP2"];
		오즈차이["OP_23"] = 오즈["OP2"] - 오즈["OP3"];
		오즈차이["OP_34"] = 오즈["OP3"] - 오즈["OP4"];
		
		Dictionary<string, double> 승리배당 = new Dictionary<string, double>();
		// Example with the mean 75 and OP1 at 90: 1.8354 - 3.17808 + 3.514715 gives a POF1 of
		// about 2.172.
		승리배당["POF1"] = 0.024472 * 법칙예상오즈 + -0.035312 * 오즈["OP1"] + -0 * 오즈["OP2"] + 3.514715;
		승리배당["POF2"] = 0.015374 * 법칙예상오즈 + -0.044633 * 오즈["OP2"] + 0.043395 * 오즈["OP1"] + 3.091279;
		승리배당["POF3"] = 0.186363 * 법칙예상오즈 + -0.124871 * 오즈["OP3"] + -0.044525 * 오즈["OP2"] + 5.469201;
		승리배당["POF4"] = 0.348529 * 법칙예상오즈 + -0.121031 * 오즈["OP4"] + -0.176774 * 오즈["OP3"] + 4.555969;
		승리배당["POF5"] = 0.316658 * 법칙예상오즈 + -0.085694 * 오즈["OP5"] + -0.202403 * 오즈["OP4"] + 9.167249;
		if(오즈.ContainsKey("OP6"))
		{
			승리배당["POF6"] = 0.296201 * 법칙예상오즈 + -0.152635 * 오즈["OP6"] + -0.172985 * 오즈["OP5"] + 17.138184;
		}
		if(오즈.ContainsKey("OP7"))
		{
			승리배당["POF7"] = 0.495337 * 법칙예상오즈 + -0.32981 * 오즈["OP7"] + -0.221974 * 오즈["OP6"] + 20.639791;
		}
		if(오즈.ContainsKey("OP8"))
		{
			승리배당["POF8"] = 0.705833 * 법칙예상오즈 + -0.396412 * 오즈["OP8"] + -0.466908 * 오즈["OP7"] + 29.383754;
		}
		if(오즈.ContainsKey("OP9"))
		{
			승리배당["POF9"] = 0.895081 * 법칙예상오즈 + -0.812175 * 오즈["OP9"] + -0.364227 * 오즈["OP8"] + 38.475362;
		}
		if(오즈.ContainsKey("OP10"))
		{
			승리배당["POF10"] = 1.062408 * 법칙예상오즈 + -0.557329 * 오즈["OP10"] + -1.004464 * 오즈["OP9"] + 57.662313;
		}
		if(오즈.ContainsKey("OP11"))
		{
			승리배당["POF11"] = 1.015246 * 법칙예상오즈 + -1.062274 * 오즈["OP11"] + -0.842214 * 오즈["OP10"] + 86.373692;
		}
		if(오즈.ContainsKey("OP12"))
		{
			승리배당["POF12"] = 0 * 법칙예상오즈 + -1.681348 * 오즈["OP12"] + 0 * 오즈["OP11"] + 173.570354;
		}
		if(오즈.ContainsKey("OP13"))
		{
			승리배당["POF13"] = 0 * 법칙예상오즈 + -1.244581 * 오즈["OP13"] + 0 * 오즈["OP12"] + 173.910927;
		}
		if(오즈.ContainsKey("OP14"))
		{
			승리배당["POF14"] = 0 * 법칙예상오즈 + 1.066949 * 오즈["OP14"] + -2.348261 * 오즈["OP13"] + 233.684774;
		}
		
		
		// Captures the key order before the adjustments; it is used later to round every POF
		// present, POF14 included.
		List<string> 순서 = new List<string>();
		foreach(KeyValuePair<string, double> pair in 승리배당)
		{
			순서.Add(pair.Key);
		}
		
		// The POF1 tests run in order, and later fixed values overwrite earlier ones, so the last
		// match wins: OP1 at 95 with a gap of 26 matches 1.5 and then 1.1, leaving 1.1.
		if(오즈["OP1"] >= 90 && 오즈차이["OP_12"] > 10)
		{
			승리배당["POF1"] = 승리배당["POF1"] * (1 - 오즈차이["OP_12"] * 0.01);
		}
		if(오즈["OP2"] >= 90 && 오즈차이["OP_12"] < 10)
		{
			승리배당["POF1"] = 승리배당["POF1"] * 1.05;
		}
		if(오즈["OP1"] == 90 && 오즈차이["OP_12"] > 10 || 오즈["OP1"] >= 80 && 오즈차이["OP_12"] > 15)
		{
			승리배당["POF1"] = 2;
		}
		if(오즈["OP1"] == 91 && 오즈차이["OP_12"] > 10 || 오즈["OP1"] >= 80 && 오즈차이["OP_12"] > 17)
		{
			승리배당["POF1"] = 1.9;
		}
		if(오즈["OP1"] == 92 && 오즈차이["OP_12"] > 10 || 오즈["OP1"] >= 80 && 오즈차이["OP_12"] > 20)
		{
			승리배당["POF1"] = 1.8;
		}
		if(오즈["OP1"] == 93 && 오즈차이["OP_12"] > 10 || 오즈["OP1"] >= 80 && 오즈차이["OP_12"] > 25)
		{
			승리배당["POF1"] = 1.7;
		}
		if(오즈["OP1"] == 94 && 오즈차이["OP_12"] > 10 || 오즈["OP1"] >= 85 && 오즈차이["OP_12"] > 20)
		{
			승리배당["POF1"] = 1.6;
		}
		if(오즈["OP1"] == 95 && 오즈차이["OP_12"] > 10 || 오즈["OP1"] >= 85 && 오즈차이["OP_12"] > 25)
		{
			승리배당["POF1"] = 1.5;
		}
		if(오즈["OP1"] == 96 && 오즈차이["OP_12"] > 10 || 오즈["OP1"] >= 90 && 오즈차이["OP_12"] > 20)
		{
			승리배당["POF1"] = 1.4;
		}
		if(오즈["OP1"] == 97 && 오즈차이["OP_12"] > 10 || 오즈["OP1"] >= 90 && 오즈차이["OP_12"] > 25)
		{
			승리배당["POF1"] = 1.3;
		}
		if(오즈["OP1"] == 98 && 오즈차이["OP_12"] > 10 || 오즈["OP1"] >= 95 && 오즈차이["OP_12"] > 20)
		{
			승리배당["POF1"] = 1.2;
		}
		if(오즈["OP1"] == 99 && 오즈차이["OP_12"] > 10 || 오즈["OP1"] >= 95 && 오즈차이["OP_12"] > 25)
		{
			승리배당["POF1"] = 1.1;
		}
		// POF2..POF4 each get, in this order, a scale-down for a wide gap, a raise for a narrow
		// one, and a floor when the gap is narrower still.
		if(오즈["OP2"] >= 90 && 오즈차이["OP_23"] > 15)
		{
			승리배당["POF2"] = 승리배당["POF2"] * (1 - 오즈차이["OP_23"] * 0.01);
		}
		if(오즈["OP2"] >= 90 && 오즈차이["OP_12"] < 10)
		{
			승리배당["POF2"] = 승리배당["POF2"] * 1.06;
		}
		if(오즈["OP2"] >= 90 && 오즈차이["OP_12"] < 9 && 승리배당["POF2"] < 2)
		{
			승리배당["POF2"] = 2;
		}
		if(오즈["OP3"] >= 90 && 오즈차이["OP_34"] > 12)
		{
			승리배당["POF3"] = 승리배당["POF3"] * (1 - 오즈차이["OP_34"] * 0.01);
		}
		if(오즈["OP3"] >= 90 && 오즈차이["OP_23"] < 10)
		{
			승리배당["POF3"] = 승리배당["POF3"] * 1.06;
		}
		if(오즈["OP3"] >= 90 && 오즈차이["OP_23"] < 8 && 승리배당["POF3"] < 3.1)
		{
			승리배당["POF3"] = 3.1;
		}
		if(오즈["OP4"] >= 85 && 오즈차이["OP_34"] < 10)
		{
			승리배당["POF4"] = 승리배당["POF4"] * 1.07;
		}
		if(오즈["OP4"] >= 85 && 오즈차이["OP_34"] < 8 && 승리배당["POF4"] < 4.2)
		{
			승리배당["POF4"] = 4.2;
		}
		
		// Linear rescale of each slot. Example POF1: x*2.1/1.8 + 3.2 - 3.3833, so x = 1.8 maps to
		// 1.9167.
		승리배당["POF1"] = 승리배당["POF1"] * 2.1 / 1.7999999999999998 + 3.2 - 3.3833333333333337;
		승리배당["POF2"] = 승리배당["POF2"] * 4.699999999999999 / 3 + 7.6 - 10.496666666666664;
		승리배당["POF3"] = 승리배당["POF3"] * 6.2 / 4.7 + 10 - 11.872340425531915;
		승리배당["POF4"] = 승리배당["POF4"] * 14.5 / 9.9 + 20 - 24.8989898989899;
		승리배당["POF5"] = 승리배당["POF5"] * 23.5 / 15 + 31 - 40.733333333333334;
		if(승리배당.ContainsKey("POF6"))
		{
			승리배당["POF6"] = 승리배당["POF6"] * 34 / 21.5 + 44 - 58.51162790697674;
		}
		if(승리배당.ContainsKey("POF7"))
		{
			승리배당["POF7"] = 승리배당["POF7"] * 60 / 41 + 75 - 86;
		}
		if(승리배당.ContainsKey("POF8"))
		{
			승리배당["POF8"] = 승리배당["POF8"] * 82 / 66.4 + 100 - 106.69879518072288;
		}
		// Applies floors after the rescale; POF14 has no floor, and POF9 and above were never
		// rescaled.
		if(승리배당["POF1"] <= 1.1)
		{
			승리배당["POF1"] = 1.1;
		}
		if(승리배당["POF2"] <= 2)
		{
			승리배당["POF2"] = 2;
		}
		if(승리배당["POF3"] <= 3.1)
		{
			승리배당["POF3"] = 3.1;
		}
		if(승리배당["POF4"] <= 4.2)
		{
			승리배당["POF4"] = 4.2;
		}
		if(승리배당["POF5"] <= 6)
		{
			승리배당["POF5"] = 6;
		}
		if(승리배당.ContainsKey("POF6") && 승리배당["POF6"] <= 8)
		{
			승리배당["POF6"] = 8;
		}
		if(승리배당.ContainsKey("POF7") && 승리배당["POF7"] <= 11)
		{
			승리배당["POF7"] = 11;
		}
		if(승리배당.ContainsKey("POF8") && 승리배당["POF8"] <= 15)
		{
			승리배당["POF8"] = 15;
		}
		if(승리배당.ContainsKey("POF9") && 승리배당["POF9"] <= 25)
		{
			승리배당["POF9"] = 25;
		}
		if(승리배당.ContainsKey("POF10") && 승리배당["POF10"] <= 30)
		{
			승리배당["POF10"] = 30;
		}
		if(승리배당.ContainsKey("POF11") && 승리배당["POF11"] <= 40)
		{
			승리배당["POF11"] = 40;
		}
		if(승리배당.ContainsKey("POF12") && 승리배당["POF12"] <= 50)
		{
			승리배당["POF12"] = 50;
		}
		if(승리배당.ContainsKey("POF13") && 승리배당["POF13"] <= 60)
		{
			승리배당["POF13"] = 60;
		}
		
		// These run in order, so each raise can cascade: POF1 3.0, POF2 2.5 and POF3 2.9 become
		// 3.0, 3.1 and 3.2.
		if(승리배당["POF2"] <= 승리배당["POF1"])
		{
			승리배당["POF2"] = 승리배당["POF1"] + 0.1;
		}
		if(승리배당["POF3"] <= 승리배당["POF2"])
		{
			승리배당["POF3"] = 승리배당["POF2"] + 0.1;
		}
		if(승리배당["POF4"] <= 승리배당["POF3"])
		{
			승리배당["POF4"] = 승리배당["POF3"] + 0.1;
		}
		if(승리배당["POF5"] <= 승리배당["POF4"])
		{
			승리배당["POF5"] = 승리배당["POF4"] + 0.1;
		}
		if(승리배당.ContainsKey("POF6") && 승리배당["POF6"] <= 승리배당["POF5"])
		{
			승리배당["POF6"] = 승리배당["POF5"] + 0.1;
		}
		if(승리배당.ContainsKey("POF7") && 승리배당["POF7"] <= 승리배당["POF6"])
		{
			승리배당["POF7"] = 승리배당["POF6"] + 0.1;
		}
		if(승리배당.ContainsKey("POF8") && 승리배당["POF8"] <= 승리배당["POF7"])
		{
			승리배당["POF8"] = 승리배당["POF7"] + 0.1;
		}
		if(승리배당.ContainsKey("POF9") && 승리배당["POF9"] <= 승리배당["POF8"])
		{
			승리배당["POF9"] = 승리배당["POF8"] + 0.1;
		}
		if(승리배당.ContainsKey("POF10") && 승리배당["POF10"] <= 승리배당["POF9"])
		{
			승리배당["POF10"] = 승리배당["POF9"] + 0.1;
		}
		if(승리배당.ContainsKey("POF11") && 승리배당["POF11"] <= 승리배당["POF10"])
		{
			승리배당["POF11"] = 승리배당["POF10"] + 0.1;
		}
		if(승리배당.ContainsKey("POF12") && 승리배당["POF12"] <= 승리배당["POF11"])
		{
			승리배당["POF12"] = 승리배당["POF11"] + 0.1;
		}
		if(승리배당.ContainsKey("POF13") && 승리배당["POF13"] <= 승리배당["POF12"])
		{
			승리배당["POF13"] = 승리배당["POF12"] + 0.1;
		}
		if(승리배당.ContainsKey("POF14") && 승리배당["POF14"] <= 승리배당["POF13"])
		{
			승리배당["POF14"] = 승리배당["POF13"] + 0.1;
		}
		
		foreach(string str in 순서)
		{
			// Rounds to tenths by scaling by ten: 2.35071 becomes 2.4.
			승리배당[str] = System.Math.Round(승리배당[str] * 10) / 10d;
		}
		
		
		
		double 토타 = 0.8;
		
		Dictionary<string, double> 순서별확정배당률 = new Dictionary<string, double>();
		
		
		// Each ROF is 0.8 divided by its POF, so a POF of 2.0 gives 0.4.
		순서별확정배당률["ROF1"] = 토타 / 승리배당["POF1"];
		순서별확정배당률["ROF2"] = 토타 / 승리배당["POF2"];
		순서별확정배당률["ROF3"] = 토타 / 승리배당["POF3"];
		순서별확정배당률["ROF4"] = 토타 / 승리배당["POF4"];
		순서별확정배당률["ROF5"] = 토타 / 승리배당["POF5"];
		if(승리배당.ContainsKey("POF6"))
		{
			순서별확정배당률["ROF6"] = 토타 / 승리배당["POF6"];
		}
		if(승리배당.ContainsKey("POF7"))
		{
			순서별확정배당률["ROF7"] = 토타 / 승리배당["POF7"];
		}
		if(승리배당.ContainsKey("POF8"))
		{
			순서별확정배당률["ROF8"] = 토타 / 승리배당["POF8"];
		}
		if(승리배당.ContainsKey("POF9"))
		{
			순서별확정배당률["ROF9"] = 토타 / 승리배당["POF9"];
		}
		if(승리배당.ContainsKey("POF10"))
		{
			순서별확정배당률["ROF10"] = 토타 / 승리배당["POF10"];
		}
		if(승리배당.ContainsKey("POF11"))
		{
			순서별확정배당률["ROF11"] = 토타 / 승리배당["POF11"];
		}
		if(승리배당.ContainsKey("POF12"))
		{
			순서별확정배당률["ROF12"] = 토타 / 승리배당["POF12"];
		}
		if(승리배당.ContainsKey("POF13"))
		{
			순서별확정배당률["ROF13"] = 토타 / 승리배당["POF13"];
		}
		if(승리배당.ContainsKey("POF14"))
		{
			순서별확정배당률["ROF14"] = 토타 / 승리배당["POF14"];
		}
		
		double sum = 0;
		foreach(KeyValuePair<string, double> pair in 순서별확정배당률)
		{
			sum += pair.Value;
		}
		
		// Multiplying by 1 + nodif / sum equals dividing by sum, so the ROFs then add up to 1.
		double nodif = 1 - sum;
		
		
		순서별확정배당률["ROF1"] = 순서별확정배당률["ROF1"] * (1 + nodif / sum);
		순서별확정배당률["ROF2"] = 순서별확정배당률["ROF2"] * (1 + nodif / sum);
		순서별확정배당률["ROF3"] = 순서별확정배당률["ROF3"] * (1 + nodif / sum);
		순서별확정배당률["ROF4"] = 순서별확정배당률["ROF4"] * (1 + nodif / sum);
		순서별확정배당률["ROF5"] = 순서별확정배당률["ROF5"] * (1 + nodif / sum);
		if(순서별확정배당률.ContainsKey("ROF6"))
		{
			순서별확정배당률["ROF6"] = 순서별확정배당률["ROF6"] * (1 + nodif / sum);
		}
		if(순서별확정배당률.ContainsKey("ROF7"))
		{
			순서별확정배당률["ROF7"] = 순서별확정배당률["ROF7"] * (1 + nodif / sum);
		}
		if(순서별확정배당률.ContainsKey("ROF8"))
		{
			순서별확정배당률["ROF8"] = 순서별확정배당률["ROF8"] * (1 + nodif / sum);
		}
		if(순서별확정배당률.ContainsKey("ROF9"))
		{
			순서별확정배당률["ROF9"] = 순서별확정배당률["ROF9"] * (1 + nodif / sum);
		}
		if(순서별확정배당률.ContainsKey("ROF10"))
		{
			순서별확정배당률["ROF10"] = 순서별확정배당률["ROF10"] * (1 + nodif / sum);
		}
		if(순서별확정배당률.ContainsKey("ROF11"))
		{
			순서별확정배당률["ROF11"] = 순서별확정배당률["ROF11"] * (1 + nodif / sum);
		}
		if(순서별확정배당률.ContainsKey("ROF12"))
		{
			순서별확정배당률["ROF12"] = 순서별확정배당률["ROF12"] * (1 + nodif / sum);
		}
		if(순서별확정배당률.ContainsKey("ROF13"))
		{
			순서별확정배당률["ROF13"] = 순서별확정배당률["ROF13"] * (1 + nodif / sum);
		}
		if(순서별확정배당률.ContainsKey("ROF14"))
		{
			순서별확정배당률["ROF14"] = 순서별확정배당률["ROF14"] * (1 + nodif / sum);
		}
		
		// Inverting back multiplies every rounded POF by the old sum: with a sum of 1.25, a POF of
		// 2.0 becomes 2.5, and these values are no longer rounded to tenths.
		승리배당["POF1"] = 토타 / 순서별확정배당률["ROF1"];
		승리배당["POF2"] = 토타 / 순서별확정배당률["ROF2"];
		승리배당["POF3"] = 토타 / 순서별확정배당률["ROF3"];
		승리배당["POF4"] = 토타 / 순서별확정배당률["ROF4"];
		승리배당["POF5"] = 토타 / 순서별확정배당률["ROF5"];
		if(순서별확정배당률.ContainsKey("ROF6"))
		{
			승리배당["POF6"] = 토타 / 순서별확정배당률["ROF6"];
		}
		if(순서별확정배당률.ContainsKey("ROF7"))
		{
			승리배당["POF7"] = 토타 / 순서별확정배당률["ROF7"];
		}
		if(순서별확정배당률.ContainsKey("ROF8"))
		{
			승리배당["POF8"] = 토타 / 순서별확정배당률["ROF8"];
		}
		if(순서별확정배당률.ContainsKey("ROF9"))
		{
			승리배당["POF9"] = 토타 / 순서별확정배당률["ROF9"];
		}
		if(순서별확정배당률.ContainsKey("ROF10"))
		{
			승리배당["POF10"] = 토타 / 순서별확정배당률["ROF10"];
		}
		if(순서별확정배당률.ContainsKey("ROF11"))
		{
			승리배당["POF11"] = 토타 / 순서별확정배당률["ROF11"];
		}
		if(순서별확정배당률.ContainsKey("ROF12"))
		{
			승리배당["POF12"] = 토타 / 순서별확정배당률["ROF12"];
		}
		if(순서별확정배당률.ContainsKey("ROF13"))
		{
			승리배당["POF13"] = 토타 / 순서별확정배당률["ROF13"];
		}
		if(순서별확정배당률.ContainsKey("ROF14"))
		{
			승리배당["POF14"] = 토타 / 순서별확정배당률["ROF14"];
		}
		
		// Copies are returned, keyed ROF1.. and POF1.. by sorted position.
		returnData.dicRof = new Dictionary<string, double> (순서별확정배당률);
		returnData.dicPof = new Dictionary<string, double> (승리배당);
		return returnData;
	}
}
