/*
 * Moves one dog along a spline-animated track from per-section timing data. InitDog builds
 * cumulative section times and speeds and places the dog in its lane from its index. RunDog enters
 * Run, and each Update then finds the current section from elapsed simulation time and sums the
 * distance covered. It seeks the track animation to the matching fraction, while DoAI shifts the
 * lane offset around the dogs given by SetOthers. Past the last section, the dog switches to Goal
 * and goes straight at its last measured speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class RacingDog : MonoBehaviour 
{	
	/// <summary>
	/// Every other dog in the race; SetOthers leaves this dog out.
	/// </summary>
	List<RacingDog> m_listOthers = new List<RacingDog>();
	/// <summary>
	/// Ordered by ascending cumulative end time and ending with the back-stretch entry; Update's
	/// search relies on that order.
	/// </summary>
	List<RacingSectionSpeed> m_listSectionSpeed = new List<RacingSectionSpeed>();
	/// <summary>
	/// Length of the track clip, used to map race distance to animation time.
	/// </summary>
	float m_splineTime;
	public Animation m_trackAni;
	public Transform m_Target;
	public Transform m_CameraPos;
	public RacingHorseState m_RacingHorseState;
	public int m_iIndex;
	public float m_fMoveDistance;
	public DogRacingData m_DogRacingData;
	public GameObject m_Cap;
	/// <summary>
	/// Sideways offset from the spline target, kept within ±5.5 by DoAI.
	/// </summary>
	float m_fSidePos;
	/// <summary>
	/// Sideways speed, ramped by deltaTime and kept within ±0.3.
	/// </summary>
	float m_fSideSpeed;
	Vector3 m_OldPos;

	ParticleSystem m_DustParticle;

	/// <summary>
	/// Speed from the last Run frame, carried into Goal.
	/// </summary>
	float m_fLastSpeed;

	void Awake (){
	}

	// Use this for initialization
	void Start () 
	{		
	}

	// Update is called once per frame
	void Update () 
	{
		if (m_RacingHorseState == RacingHorseState.Stanby) {
			this.transform.localRotation = Quaternion.LookRotation (m_Target.transform.up, new Vector3 (0, 1, 0));			
		}
		else if (m_RacingHorseState == RacingHorseState.Run){
			this.transform.localRotation = Quaternion.LookRotation (m_Target.transform.up, new Vector3 (0, 1, 0));

			float _elapsedTime;
			int currentSection = -1;			
			{
				// Scaled elapsed time, compared against cumulative section end times.
				_elapsedTime = (Time.time - RootData.instance.m_fSimulStartTime) * GameDefine.NORMAL_TRACK_SPEED;
								
				for(int a=0; a<m_listSectionSpeed.Count; a++){
					if(_elapsedTime < m_listSectionSpeed[a].m_fSectionTime)
					{
						currentSection = a;
						break;
					}	
				}				
				// Past every section end, the dog leaves the spline and moves straight on.
				if (currentSection == -1) 
				{
					m_OldPos = transform.position;
					transform.position = transform.position + transform.forward * m_fLastSpeed * Time.deltaTime;
					m_RacingHorseState = RacingHorseState.Goal;
					
					// Pins the track animation at its end.
					m_trackAni["Take 001"].time = m_splineTime;	
				}
				else {
					m_OldPos = transform.position;
					Vector3 newPos = Vector3.Slerp(m_OldPos, 
					                               m_Target.transform.position - transform.right * m_fSidePos, Time.deltaTime * 2.0f);
					transform.position = newPos;
					m_trackAni.Stop();
					
					float diff;
					if(currentSection == 0)
						diff = _elapsedTime;
					else
						diff = _elapsedTime - m_listSectionSpeed[currentSection-1].m_fSectionTime;				
					// Distance is the full distances of finished sections plus time into the
					// current one times its speed; e.g. sections ending at 10 and 22 s with 100
					// each, at 15 s, give 100 + 5 * 100/12 ≈ 141.7.
					m_fMoveDistance = 0;									
					for(int a=0; a<currentSection; a++){
						m_fMoveDistance += m_listSectionSpeed[a].m_fDistance;
					}					
					m_fMoveDistance += diff * m_listSectionSpeed[currentSection].m_fSpeed;
					
					m_trackAni.Play("Take 001");	
					// The clip time is the same fraction of the clip as distance is of the race;
					// e.g. 500 of 1000 on a 60 s clip seeks to 30 s.
					float playTime = m_splineTime * (m_fMoveDistance/RootData.instance.CUR_RACE_DISTANCE);
					m_trackAni["Take 001"].time = playTime;				
					
					DoAI(Time.deltaTime);	
					// Speed is the distance actually moved this frame divided by deltaTime.
					m_fLastSpeed = Vector3.Distance(m_OldPos, transform.position) / Time.deltaTime;
				}
			}
		}else if (m_RacingHorseState == RacingHorseState.Goal) {
			m_OldPos = transform.position;
			transform.position = transform.position + transform.forward * m_fLastSpeed * Time.deltaTime;			
		}
	}

	/// <summary>
	/// Changes the lane offset by one step per frame. iDirect chooses whether side speed rises
	/// toward 0.3, falls toward -0.3 or decays to 0, and the offset then moves by fET times that
	/// speed within ±5.5. Different proximity rules apply inside the final AI_CHANGE_DISTANCE than
	/// before it.
	/// </summary>
	void DoAI(float fET)
	{
		int iDirect = 0;// 0 : stable, 1 : ascend, -1:descend
		// On the final stretch the default is to hold. The dog drifts down when another dog is
		// close ahead (within 30) or just behind (within 5) with a lane within 1 and at or above
		// its own.
		if (m_fMoveDistance >= RootData.instance.CUR_RACE_DISTANCE - GameDefine.AI_CHANGE_DISTANCE) {
			iDirect = 0;
			for(int b=0; b<m_listOthers.Count; b++)
			{
				if(
					(m_listOthers[b].m_fMoveDistance - m_fMoveDistance < 30 && m_listOthers[b].m_fMoveDistance > m_fMoveDistance)
					|| (m_fMoveDistance - m_listOthers[b].m_fMoveDistance < 5 && m_listOthers[b].m_fMoveDistance < m_fMoveDistance))
				{
					if(m_fSidePos >= m_listOthers[b].m_fSidePos -1.0f && m_fSidePos <= m_listOthers[b].m_fSidePos+1.0f && m_fSidePos <= m_listOthers[b].m_fSidePos)
					{
						iDirect = -1;
					}
				}
			}
			
			// A dog within 1.8 along and 0.8 across, with a lane at or above this one, also forces
			// a downward drift.
			for(int b=0; b<m_listOthers.Count; b++)
			{
				if(m_fMoveDistance >= m_listOthers[b].m_fMoveDistance-1.8f 
				   && m_fMoveDistance <= m_listOthers[b].m_fMoveDistance+1.8f
				   && m_fSidePos >= m_listOthers[b].m_fSidePos-0.8f
				   	&& m_fSidePos <= m_listOthers[b].m_fSidePos+0.8f && m_fSidePos <= m_listOthers[b].m_fSidePos)
				{
					iDirect = -1;
				}
			}						
			
			if (iDirect == 1) {
				// up				
				m_fSideSpeed += fET;
				if (m_fSideSpeed > 0.3f) {
					m_fSideSpeed = 0.3f;
				}
			} else if (iDirect == -1) {
				// down				
				m_fSideSpeed -=fET;
				if (m_fSideSpeed < -0.3f) {
					m_fSideSpeed = -0.3f;
				}
			} else {
				// With no direction, side speed decays by fET and stops at zero instead of
				// crossing it; e.g. 0.02 with fET 0.05 becomes 0.
				if(m_fSideSpeed !=0)
				{
					if(m_fSideSpeed < 0)
					{
						m_fSideSpeed += fET;
						if(m_fSideSpeed > 0)
							m_fSideSpeed = 0;
					}
					else
					{
						m_fSideSpeed -= fET;
						if(m_fSideSpeed < 0)
							m_fSideSpeed = 0;						
					}
				}
			}			
			if(m_fSideSpeed != 0f)
			{
				m_fSidePos += fET*m_fSideSpeed;
				if (m_fSidePos < -5.5f) {
					m_fSidePos = -5.5f;
				}
				if (m_fSidePos > 5.5f) {
					m_fSidePos = 5.5f;
				}
			}
		}
		else 
		{
			// Before the final stretch the default is to drift up. The dog holds when another is
			// within 3 along and 0.8 across, and drifts down when within 0.6 across; the later
			// loop wins.
			iDirect = 1;
			
			for(int b=0; b<m_listOthers.Count; b++)
			{
				if(m_fMoveDistance >= m_listOthers[b].m_fMoveDistance-3
				   && m_fMoveDistance <= m_listOthers[b].m_fMoveDistance+3
				   && m_fSidePos >= m_listOthers[b].m_fSidePos-0.8f
				   && m_fSidePos <= m_listOthers[b].m_fSidePos+0.8f && m_fSidePos <= m_listOthers[b].m_fSidePos)
				{
					iDirect = 0;
				}				
			}
			for(int b=0; b<m_listOthers.Count; b++)
			{
				if(m_fMoveDistance >= m_listOthers[b].m_fMoveDistance-3
				   && m_fMoveDistance <= m_listOthers[b].m_fMoveDistance+3
				   && m_fSidePos >= m_listOthers[b].m_fSidePos-0.6f
				   	&& m_fSidePos <= m_listOthers[b].m_fSidePos+0.6f && m_fSidePos <= m_listOthers[b].m_fSidePos)
				{
					iDirect = -1;
				}
			}
			if (iDirect == 1) {
				// up				
				m_fSideSpeed += fET;
				if (m_fSideSpeed > 0.3f) {
					m_fSideSpeed = 0.3f;
				}
			} else if (iDirect == -1) {
				// down				
				m_fSideSpeed -=fET;
				if (m_fSideSpeed < -0.3f) {
					m_fSideSpeed = -0.3f;
				}
			} else {
				if(m_fSideSpeed !=0)
				{
					if(m_fSideSpeed < 0)
					{
						m_fSideSpeed += fET;
						if(m_fSideSpeed > 0)
							m_fSideSpeed = 0;
					}
					else
					{
						m_fSideSpeed -= fET;
						if(m_fSideSpeed < 0)
							m_fSideSpeed = 0;						
					}
				}
			}	
			
			if(m_fSideSpeed != 0f)
			{
				// E.g. side speed 0.3 at 0.02 s per frame moves the lane by 0.006.
				m_fSidePos += fET*m_fSideSpeed;
				if (m_fSidePos < -5.5f) {
					m_fSidePos = -5.5f;
				}
				if (m_fSidePos > 5.5f) {
					m_fSidePos = 5.5f;
				}
			}
		}		
	}
	
	/// <summary>
	/// Skipping this dog keeps DoAI from comparing a dog with itself.
	/// </summary>
	public void SetOthers(List<RacingDog> listOthers)
	{
		m_listOthers.Clear();
		
		foreach (RacingDog r in listOthers) {
			if(r != this)
				m_listOthers.Add(r);
		}		
	}
	
	/// <summary>
	/// Update has no branch for Result, so the dog stays put while idle starts at a random point.
	/// </summary>
	public void Result()
	{
		m_RacingHorseState = RacingHorseState.Result;
		this.transform.GetComponent<Animation>().Play("idle");

		this.transform.GetComponent<Animation>()["idle"].time = Random.Range(0, this.transform.GetComponent<Animation>()["idle"].length);				
	}

	/// <summary>
	/// Starts the run clip at a random offset, scaled by the normal speed; Update positions the dog
	/// from here on.
	/// </summary>
	public void RunDog()
	{
		m_RacingHorseState = RacingHorseState.Run;
		m_trackAni.Play("Take 001");
		this.transform.GetComponent<Animation>().Play("run");		
		this.transform.GetComponent<Animation>()["run"].time = Random.Range(0, this.transform.GetComponent<Animation>()["run"].length);
		this.transform.GetComponent<Animation>()["run"].speed = GameDefine.NORMAL_HORSE_SPEED;
	}

	public void InitDog(DogRacingData racingData, GameObject goSpline, GameObject goCap)
	{
        m_DogRacingData = racingData;
        m_RacingHorseState = RacingHorseState.Waiting;
		
        this.gameObject.SetActive(true);
        this.transform.GetComponent<Animation>().Stop();

        m_listSectionSpeed.Clear();
		
        // hno is 1-based; each later index sits one interval further left of the start offset and
        // 0.7 below the target.
        m_iIndex = racingData.hno - 1;
        m_trackAni = goSpline.GetComponent(typeof(Animation)) as Animation;
        m_splineTime = m_trackAni.GetClip("Take 001").length;
        m_trackAni.Stop();

        m_Target = goSpline.transform.Find("Box01");		
        this.transform.position = m_Target.position + m_Target.right * GameDefine.HORSE_INIT_SIDE_POS - m_Target.right * GameDefine.HORSE_INIT_SIDE_INTERVAL * m_iIndex - m_Target.up * 0.7f;
        m_CameraPos = m_Target.Find("Box02");
        m_fSidePos = GameDefine.HORSE_INIT_SIDE_POS - GameDefine.HORSE_INIT_SIDE_INTERVAL * m_iIndex;
			
		
        // Reads S1T to S9T from simulData by reflection and stops at the first value that is not
        // positive. Times are stored as running totals; e.g. 12 and 11 become 12 and 23.
        for (int a=1; a < 10; a++)
        {
            float sectionTime = float.Parse(racingData.simulData.GetType().GetField("S" + a.ToString() + "T").GetValue(racingData.simulData).ToString());
            if (sectionTime <= 0.0f)
            {
                break;
            }
            else {
                float fSectionTime = sectionTime;
                RacingSectionSpeed rss = new RacingSectionSpeed();
                int _section = m_listSectionSpeed.Count;
                if(_section > 0){
                    fSectionTime += m_listSectionSpeed[_section-1].m_fSectionTime;
                }
                rss.m_fSectionTime = fSectionTime;
                // Section 4 gets a distance of 100 instead of the default when the race distance
                // in hundreds is odd; e.g. 1300 gives 13.
                if(a == 4 && RootData.instance.CUR_RACE_DISTANCE/100%2!=0)
                {
                    rss.m_fDistance = 100;
                }
                // Speed uses the section's own duration, not the running total.
                rss.m_fSpeed = rss.m_fDistance/sectionTime;
                m_listSectionSpeed.Add(rss);
            }
			
		
			
        }

        //Back Stretch
        RacingSectionSpeed rssEnd = new RacingSectionSpeed();			
        // The back stretch lasts G1T at the default distance. At least one S section must exist,
        // because the last entry is indexed.
        rssEnd.m_fSectionTime = racingData.simulData.G1T + m_listSectionSpeed[m_listSectionSpeed.Count-1].m_fSectionTime;
        rssEnd.m_fSpeed = rssEnd.m_fDistance/racingData.simulData.G1T;        
        m_listSectionSpeed.Add(rssEnd);


		m_Cap = goCap;
		m_Cap.transform.Find("Pick").gameObject.SetActive(false);
        this.transform.GetComponent<Animation>().Play("idle");
        this.transform.GetComponent<Animation>()["idle"].time = Random.Range(0, this.transform.GetComponent<Animation>()["idle"].length);
		m_fMoveDistance = 0;
    }
	
	/// <summary>
	/// Destroys the spline object that holds the track animation, not the dog.
	/// </summary>
	public void RemoveDog()
	{
		GameObject.Destroy(m_trackAni.gameObject);
	}
}

/// <summary>
/// One race section: cumulative end time, distance (SECTION_DISTANCE by default) and constant speed
/// over it.
/// </summary>
public class RacingSectionSpeed
{	
	public float m_fSpeed;
	public float m_fSectionTime;
	public float m_fDistance = GameDefine.SECTION_DISTANCE;
}
