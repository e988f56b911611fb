/*
 * Animates one horse in a race scene from a recorded simulation. InitHorse turns the record's
 * per-section times into a list of cumulative times, distances and speeds, then places and
 * textures the horse. After RunHorse, each Update turns elapsed time into distance covered, seeks
 * a spline animation to that fraction of the race, and eases the horse toward that spline's
 * target. DoAI shifts the horse sideways by comparing it with the horses passed to SetOthers. Once
 * the last section ends, or the replayed spline stops, the horse coasts forward at its last
 * measured speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class RacingHorse : MonoBehaviour {


    /// <summary>
    /// Length in seconds of the spline clip, so a time of m_splineTime * fraction puts the target
    /// that fraction of the way along the track.
    /// </summary>
    private float   m_splineTime;

    public Animation m_trackAni;

    public Transform m_Target;
    public Transform m_CameraPos;

    public RacingHorseState m_RacingHorseState;

    public int m_iIndex;
    /// <summary>
    /// Distance covered so far, rebuilt every Run frame from the section list; the DoAI of other
    /// horses reads it to judge gaps.
    /// </summary>
    public float m_fMoveDistance;
    public SimulatorRecodedData m_SimulRecordData;

    /// <summary>
    /// Vector3.zero means no pending goal check; ReplayGoal sets m_bReplayJustGoal once, then
    /// resets this to zero.
    /// </summary>
    Vector3 m_GoalPos = Vector3.zero;

    public List<Color> m_listColor = new List<Color>();

    /// <summary>
    /// Sideways offset from the target, kept within ±5.5 by DoAI; positive values move the horse
    /// toward its own -right side.
    /// </summary>
    float m_fSidePos;
    /// <summary>
    /// Sideways drift rate, kept within ±0.3 and ramped by one unit per second, so reaching full
    /// rate from rest takes 0.3 s.
    /// </summary>
    float m_fSideSpeed;

    private List<RacingHorse> m_listOthers = new List<RacingHorse>();

    Vector3 m_OldPos;

    /// <summary>
    /// One entry per recorded section plus a goal entry; m_fSectionTime is cumulative, so the
    /// entries rise in order.
    /// </summary>
    List<RacingSectionSpeed>    m_listSectionSpeed = new List<RacingSectionSpeed>();

    /// <summary>
    /// Time at which Waiting picks a new idle clip; zero turns the re-roll off.
    /// </summary>
    float m_fReadyAniTime;

    float m_fReplyStartSplineTime;
    float m_fReplyResumeHorseTime;
    float m_fReplyResumeUpperTime;
    Vector3 m_ReplayPos;
    bool m_bReplyPause;
    public bool m_bReplayJustGoal;

    bool m_bWhipFirst = true;

    public GameObject m_Cap;

    ParticleSystem m_DustParticle;

    /// <summary>
    /// Speed measured from real displacement, so Goal and ReplayGoal keep coasting at the pace last
    /// seen while following the spline.
    /// </summary>
    float m_fLastSpeed;

    public int m_iCurRank;

    float m_fWhipCalcTime;
    float m_fWhipTime;

    string m_curUpperAni;

    void Awake()
    {
        m_DustParticle = transform.Find("DustStorm").GetComponent(typeof(ParticleSystem)) as ParticleSystem;

        // Copies of the run and whip clips, mixed only from Rider_Bip01 down and placed on layer
        // 3, let the rider's upper body switch clips while the base NormalRun keeps playing.
        GetComponent<Animation>().AddClip(GetComponent<Animation>()["WhipRun"].clip, "UpperWhip");
        GetComponent<Animation>()["UpperWhip"].AddMixingTransform(GetComponent<Animation>().transform.Find("Rider_Bip01"));
        GetComponent<Animation>()["UpperWhip"].wrapMode = WrapMode.Loop;
        GetComponent<Animation>()["UpperWhip"].layer = 3;

        GetComponent<Animation>().AddClip(GetComponent<Animation>()["NormalRun"].clip, "UpperRun");
        GetComponent<Animation>()["UpperRun"].AddMixingTransform(GetComponent<Animation>().transform.Find("Rider_Bip01"));
        GetComponent<Animation>()["UpperRun"].wrapMode = WrapMode.Loop;
        GetComponent<Animation>()["UpperRun"].layer = 3;
    }

    void Start()
    {
        m_DustParticle.Stop();
    }

    void Update()
    {
        switch (m_RacingHorseState)
        {
            case RacingHorseState.Waiting:
                {
                    if (RootData.instance.CUR_RACE_DISTANCE < RacingDistance.DISTANCE1700)
                    {
                        // Faces along the target's up axis; races of DISTANCE1700 and longer use
                        // the reverse direction, matching the mirrored start slot in InitHorse.
                        transform.localRotation = Quaternion.LookRotation(m_Target.transform.up, new Vector3(0, 1, 0));
                    }
                    else
                    {
                        transform.localRotation = Quaternion.LookRotation(-m_Target.transform.up, new Vector3(0, 1, 0));
                    }

                    // 랜덤 휴식모션 랜덤 재생
                    if (m_fReadyAniTime != 0 && Time.time > m_fReadyAniTime)
                    {
                        RandomReadyAni();
                    }
                    break;
                }

            case RacingHorseState.Run:
                {
                    if (RootData.instance.CUR_RACE_DISTANCE < RacingDistance.DISTANCE1700)
                    {
                        transform.localRotation = Quaternion.LookRotation(m_Target.transform.up, new Vector3(0, 1, 0));
                    }
                    else
                    {
                        transform.localRotation = Quaternion.LookRotation(-m_Target.transform.up, new Vector3(0, 1, 0));
                    }

                    int iSign = -1;
                    float fOwnCur;

                    // Race time scaled by NORMAL_TRACK_SPEED, in the same units as the cumulative
                    // section times.
                    fOwnCur = (Time.time - RootData.instance.m_fSimulStartTime) * GameDefine.NORMAL_TRACK_SPEED;

                    // Finds the first section whose cumulative end is still ahead; -1 means every
                    // section, goal entry included, is done.
                    for (int i = 0; i < m_listSectionSpeed.Count; i++)
                    {
                        if (fOwnCur < m_listSectionSpeed[i].m_fSectionTime)
                        {
                            iSign = i;
                            break;
                        }
                    }


                    if (iSign == -1)
                    {
                        m_OldPos = transform.position;
                        // Past the last section, the horse stops following the spline and moves
                        // straight ahead at its last speed, then switches to Goal.
                        transform.position += transform.forward * m_fLastSpeed * Time.deltaTime;

                        m_RacingHorseState = RacingHorseState.Goal;

                        float fSplineTime = m_splineTime;
                        // Seeks the spline to its full length so the target rests at the track's
                        // end.
                        m_trackAni["Take 001"].time = fSplineTime;
                    }
                    else
                    {
                        m_OldPos = transform.position;
                        // Slerp with t = 2 * deltaTime moves only part of the way each frame
                        // (about 3% at 60 fps), which smooths out the per-frame jumps of the
                        // target.
                        Vector3 newPos = Vector3.Slerp(m_OldPos, m_Target.transform.position - transform.right * m_fSidePos, Time.deltaTime * 2);
                        transform.position = newPos;

                        // The clip's time is overwritten every frame from distance, so the clip's
                        // own playback never drives the target.
                        m_trackAni.Stop();

                        float diff;
                        if (iSign == 0)
                        {
                            diff = fOwnCur;
                        }
                        else
                        {
                            // Time spent inside the current section. For example, with cumulative
                            // times 12 and 23 and fOwnCur 15, iSign is 1 and diff is 3.
                            diff = fOwnCur - m_listSectionSpeed[iSign - 1].m_fSectionTime;
                        }

                        m_fMoveDistance = 0;
                        for (int i = 0; i < iSign; i++)
                        {
                            m_fMoveDistance += m_listSectionSpeed[i].m_fDistance;
                        }
                        // Whole sections before the current one count in full, plus partial
                        // progress at the current section's speed; in the example, distance of
                        // section 0 + 3 * speed of section 1.
                        m_fMoveDistance += diff * m_listSectionSpeed[iSign].m_fSpeed;

                        m_trackAni.Play("Take 001");
                        // Turns distance into clip time as a fraction of the race; for a 60 s
                        // clip, 600 of 1200 m gives time 30.
                        float playTime = m_splineTime * (m_fMoveDistance / RootData.instance.CUR_RACE_DISTANCE);
                        m_trackAni["Take 001"].time = playTime;

                        // DoAI runs after the horse has moved, so it sees m_fMoveDistance for this
                        // frame.
                        DoAI(Time.deltaTime);

                        // The speed is measured from the actual move, including the Slerp easing,
                        // and not from the section speed.
                        m_fLastSpeed = Vector3.Distance(m_OldPos, transform.position) / Time.deltaTime;
                    }
                    break;
                }

            case RacingHorseState.Goal:
                {
                    m_OldPos = transform.position;
                    transform.position += transform.forward * m_fLastSpeed * Time.deltaTime;
                    break;
                }

            case RacingHorseState.Replay:
                {
                    if (!m_bReplyPause)
                    {
                        // In replay the spline clip is played from outside this code; a time of
                        // exactly 0 is taken as its end, and the target position at that moment
                        // becomes the goal mark.
                        if (m_trackAni["Take 001"].time == 0)
                        {
                            m_GoalPos = m_Target.transform.position;

                            transform.position += transform.forward * m_fLastSpeed * Time.deltaTime;
                            m_RacingHorseState = RacingHorseState.ReplayGoal;
                        }
                        else
                        {
                            m_OldPos = transform.position;
                            Vector3 newPos = Vector3.Slerp(m_OldPos, m_Target.transform.position - transform.right * m_fSidePos, Time.deltaTime * 2);
                            transform.position = newPos;

                            m_fLastSpeed = Vector3.Distance(m_OldPos, transform.position) / Time.deltaTime;
                        }
                    }
                    break;
                }

            case RacingHorseState.ReplayGoal:
                {
                    if (!m_bReplyPause)
                    {
                        transform.position += transform.forward * m_fLastSpeed * Time.deltaTime;

                        // The flag fires once, when the horse's x first drops below the goal
                        // mark's x.
                        if (m_GoalPos != Vector3.zero && transform.position.x < m_GoalPos.x)
                        {
                            m_GoalPos = Vector3.zero;
                            m_bReplayJustGoal = true;
                        }
                    }
                    break;
                }
        }
    }


    // ------------ 경주마 이벤트 ------------

    public void SetOthers(List<RacingHorse> listOthers)
    {
        // Clearing first lets repeated calls replace the list; leaving out the horse itself stops
        // DoAI from comparing the horse with itself.
        m_listOthers.Clear();

        foreach (RacingHorse horse in listOthers)
        {
            if (horse != this)
                m_listOthers.Add(horse);
        }
    }

    public void RunHorse()
    {
        GetComponent<AudioSource>().Play();

        m_RacingHorseState = RacingHorseState.Run;
        m_trackAni.Play("Take 001");
        transform.GetComponent<Animation>().Play("NormalRun");
        // A random start point in the run cycle keeps the horses' strides out of step.
        transform.GetComponent<Animation>()["NormalRun"].time = Random.Range(0, transform.GetComponent<Animation>()["NormalRun"].length);
        transform.GetComponent<Animation>()["NormalRun"].speed = GameDefine.NORMAL_HORSE_SPEED;
        m_curUpperAni = "UpperRun";

        m_DustParticle.Play();
    }

    public void Result()
    {
        m_RacingHorseState = RacingHorseState.Result;
    }

    public void RandomReadyAni()
    {
        // Random.Range with ints excludes the max, so Ready1 has a 1 in 3 chance and holds 3–5 s,
        // and Ready4 holds 1–2 s.
        if (Random.Range(0, 3) == 0)
        {
            transform.GetComponent<Animation>().CrossFade("Ready1");
            m_fReadyAniTime = Time.time + 1 * Random.Range(3, 6);
        }
        else
        {
            transform.GetComponent<Animation>().CrossFade("Ready4");
            m_fReadyAniTime = Time.time + 1 * Random.Range(1, 3);
        }
    }

    public void SelectAni()
    {
        transform.GetComponent<Animation>().CrossFade("Ready2");
        // After two seconds Waiting goes back to random idle clips.
        m_fReadyAniTime = Time.time + 2;
    }


    // ------------ AI ------------
    void DoAI(float fET)
    {
        int iDirect = 0;

        // Within AI_CHANGE_DISTANCE of the finish, the horse drifts sideways only to avoid nearby
        // horses; earlier, the default is to drift toward positive offsets.
        if (m_fMoveDistance >= RootData.instance.CUR_RACE_DISTANCE - GameDefine.AI_CHANGE_DISTANCE)
        {
            iDirect = 0;

            for (int i = 0; i < m_listOthers.Count; i++)
            {
                // Matches a horse up to 30 ahead or up to 5 behind within one unit sideways, when
                // this horse is at or below its offset; any match sets a drift toward negative
                // offsets.
                if (((m_listOthers[i].m_fMoveDistance - m_fMoveDistance < 30) && (m_listOthers[i].m_fMoveDistance > m_fMoveDistance))
                    || ((m_fMoveDistance - m_listOthers[i].m_fMoveDistance < 5) &&m_listOthers[i].m_fMoveDistance < m_fMoveDistance))
                {
                    if ((m_fSidePos >= m_listOthers[i].m_fSidePos - 1) && (m_fSidePos <= m_listOthers[i].m_fSidePos + 1)
                        && (m_fSidePos <= m_listOthers[i].m_fSidePos))
                        iDirect = -1;
                }
            }

            for (int i = 0; i < m_listOthers.Count; i++)
            {
                // A closer check, within 1.8 along the track and 0.8 sideways, also sets the
                // negative drift.
                if ((m_fMoveDistance >= m_listOthers[i].m_fMoveDistance - 1.8f) && (m_fMoveDistance <= m_listOthers[i].m_fMoveDistance + 1.8f)
                    && (m_fSidePos >= m_listOthers[i].m_fSidePos - 0.8f) && (m_fSidePos <= m_listOthers[i].m_fSidePos + 0.8f)
                    && (m_fSidePos <= m_listOthers[i].m_fSidePos))
                    iDirect = -1;
            }

            if (iDirect == 1)
            {
                m_fSideSpeed += fET;
                if (m_fSideSpeed > 0.3f)
                    m_fSideSpeed = 0.3f;
            }
            else if (iDirect == -1)
            {
                m_fSideSpeed -= fET;
                if (m_fSideSpeed < -0.3f)
                    m_fSideSpeed = -0.3f;
            }
            else
            {
                // With no direction, the drift rate decays toward zero by fET per second and stops
                // at zero without overshooting.
                if (m_fSideSpeed != 0)
                {
                    if (m_fSideSpeed < 0)
                    {
                        m_fSideSpeed += fET;
                        if (m_fSideSpeed > 0)
                            m_fSideSpeed = 0;
                    }
                    else if (m_fSideSpeed > 0)
                    {
                        m_fSideSpeed -= fET;
                        if (m_fSideSpeed < 0)
                            m_fSideSpeed = 0;
                    }
                }
            }

            if (m_fSideSpeed != 0)
            {
                m_fSidePos += fET * m_fSideSpeed;
                if (m_fSidePos < -5.5f)
                    m_fSidePos = -5.5f;
                if (m_fSidePos > 5.5f)
                    m_fSidePos = 5.5f;
            }
        }
        else
        {
            // Start from drifting toward positive offsets. Being within 3 along and 0.8 across
            // stops that, and being within 0.6 across reverses it. The second loop runs last, so
            // its -1 wins.
            iDirect = 1;

            for (int i = 0; i < m_listOthers.Count; i++)
            {
                if ((m_fMoveDistance >= m_listOthers[i].m_fMoveDistance - 3) && (m_fMoveDistance <= m_listOthers[i].m_fMoveDistance + 3)
                    && (m_fSidePos >= m_listOthers[i].m_fSidePos - 0.8f) && (m_fSidePos <= m_listOthers[i].m_fSidePos + 0.8f)
                    && (m_fSidePos <= m_listOthers[i].m_fSidePos))
                    iDirect = 0;
            }

            for (int i = 0; i < m_listOthers.Count; i++)
            {
                if ((m_fMoveDistance >= m_listOthers[i].m_fMoveDistance - 3) && (m_fMoveDistance <= m_listOthers[i].m_fMoveDistance + 3)
                    && (m_fSidePos >= m_listOthers[i].m_fSidePos - 0.6f) && (m_fSidePos <= m_listOthers[i].m_fSidePos + 0.6f)
                    && (m_fSidePos <= m_listOthers[i].m_fSidePos))
                    iDirect = -1;
            }

            if (iDirect == 1)
            {
                m_fSideSpeed += fET;
                if (m_fSideSpeed > 0.3f)
                    m_fSideSpeed = 0.3f;
            }
            else if (iDirect == -1)
            {
                m_fSideSpeed -= fET;
                if (m_fSideSpeed < -0.3f)
                    m_fSideSpeed = -0.3f;
            }
            else
            {
                if (m_fSideSpeed != 0)
                {
                    if (m_fSideSpeed < 0)
                    {
                        m_fSideSpeed += fET;
                        if (m_fSideSpeed > 0)
                            m_fSideSpeed = 0;
                    }
                    else if (m_fSideSpeed > 0)
                    {
                        m_fSideSpeed -= fET;
                        if (m_fSideSpeed < 0)
                            m_fSideSpeed = 0;
                    }
                }
            }

            if (m_fSideSpeed != 0)
            {
                m_fSidePos += fET * m_fSideSpeed;
                if (m_fSidePos < -5.5f)
                    m_fSidePos = -5.5f;
                if (m_fSidePos > 5.5f)
                    m_fSidePos = 5.5f;
            }
        }
    }

    // 초기화
    public void InitHorse( SimulatorRecodedData recordData, GameObject goSpline, int iUniform, int iHorseColor, GameObject goCap )
    {
        m_SimulRecordData = recordData;

        m_RacingHorseState = RacingHorseState.Waiting;
        gameObject.SetActive( true );

        gameObject.transform.GetComponent<Animation>().Stop();
        RandomReadyAni();

        m_listSectionSpeed.Clear();

        m_fWhipCalcTime = 0;
        m_fWhipTime = 0;
        m_bWhipFirst = true;

        GetComponent<AudioSource>().Stop();


        // hno is counted from 1 and the slot index from 0; slot 0 starts at offset
        // HORSE_INIT_SIDE_POS, and each further slot is one HORSE_INIT_SIDE_INTERVAL lower.
        m_iIndex = recordData.hno - 1;

        // 스플라인
        m_trackAni = goSpline.GetComponent( typeof( Animation ) ) as Animation;
        m_splineTime = m_trackAni.GetClip( "Take 001" ).length;
        m_trackAni.Stop();

        m_Target = goSpline.transform.Find( "Box01" );


        // 레이스 거리별 방향조정
        if (RootData.instance.CUR_RACE_DISTANCE < RacingDistance.DISTANCE1700)
        {
            // The start slot is mirrored for longer races to match the reversed facing in Update.
            transform.position = m_Target.position + m_Target.right * GameDefine.HORSE_INIT_SIDE_POS - m_Target.right * GameDefine.HORSE_INIT_SIDE_INTERVAL * m_iIndex;
        }
        else
        {
            transform.position = m_Target.position - m_Target.right * GameDefine.HORSE_INIT_SIDE_POS + m_Target.right * GameDefine.HORSE_INIT_SIDE_INTERVAL * m_iIndex;
        }

        m_CameraPos = m_Target.Find("Box02");
        m_fSidePos = GameDefine.HORSE_INIT_SIDE_POS - GameDefine.HORSE_INIT_SIDE_INTERVAL * m_iIndex;

        // 거리별 구간 속도 계산
        for( int i = 1; i < 10; i++ )
        {
            // Reads fields S1T to S9T by name through reflection and parses their string form; the
            // first non-positive value ends the list.
            float sectionTime = float.Parse( recordData.GetType().GetField( "S" + i.ToString() + "T" ).GetValue( recordData ).ToString() );

            if( sectionTime <= 0 )
                break;


            float fSectionTime = sectionTime;

            RacingSectionSpeed racingSpeed = new RacingSectionSpeed();
            int count = m_listSectionSpeed.Count;

            // Each entry stores the running total of section times, not the section's own time.
            if( count > 0 )
                fSectionTime += m_listSectionSpeed[count - 1].m_fSectionTime;

            racingSpeed.m_fSectionTime = fSectionTime;

            // When the race distance in hundreds is odd (1300 gives 13), section 4 is given a
            // distance of 100.
            if (i == 4 && RootData.instance.CUR_RACE_DISTANCE / 100 % 2 != 0)
                racingSpeed.m_fDistance = 100;

            racingSpeed.m_fSpeed = racingSpeed.m_fDistance / sectionTime;

            m_listSectionSpeed.Add( racingSpeed );
        }

        // 목표구간
        RacingSectionSpeed goalSpeed = new RacingSectionSpeed();
        // At least S1T must be positive; with an empty list, the Count - 1 index throws.
        goalSpeed.m_fSectionTime = recordData.G1T + m_listSectionSpeed[m_listSectionSpeed.Count - 1].m_fSectionTime;
        // The goal entry's speed divides by G1T alone, since its m_fSectionTime already includes
        // every earlier section.
        goalSpeed.m_fSpeed = goalSpeed.m_fDistance / recordData.G1T;

        m_listSectionSpeed.Add( goalSpeed );

        // 텍스쳐
        string strIndex = string.Format("{0:D2}", (m_iIndex + 1));

        Texture tex = Resources.Load("Fbx/HorseMan/Texture/number_mark" + strIndex) as Texture;
        transform.Find("horse_chun").GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
        transform.Find("rider_cap").GetComponent<Renderer>().material.SetTexture("_MainTex", tex);

        strIndex  = string.Format("{0:D3}", iUniform);
        tex = Resources.Load("Fbx/HorseMan/Texture/rider" + strIndex) as Texture;
        transform.Find("rider_polygon").GetComponent<Renderer>().material.SetTexture("_MainTex", tex);

        strIndex  = string.Format("{0:D2}", iHorseColor);
        tex = Resources.Load("Fbx/HorseMan/Texture/horse" + strIndex) as Texture;
        transform.Find("horse_body").GetComponent<Renderer>().material.SetTexture("_MainTex", tex);

        // 캡
        m_Cap = goCap;
        ( m_Cap.GetComponent( typeof( UISprite ) ) as UISprite ).spriteName = "[TORRIREX]monitor-sign_05-horse_no(rank)-" + ( m_iIndex + 1 );

        // Resets the clip speeds, since RunHorse sets NormalRun to NORMAL_HORSE_SPEED.
        transform.GetComponent<Animation>()["NormalRun"].speed = 1;
        transform.GetComponent<Animation>()["UpperWhip"].speed = 1;
        transform.GetComponent<Animation>()["UpperRun"].speed = 1;

        m_fMoveDistance = 0;

        m_bReplayJustGoal = false;
    }

    public void RemoveHorse()
    {
        // Destroys the spline object whose Animation this horse drives, so no other horse can use
        // it afterward.
        Destroy(m_trackAni.gameObject);
        m_DustParticle.Stop();
    }
}
