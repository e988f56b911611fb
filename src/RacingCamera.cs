/*
 * Moves a race camera through fixed viewpoints, switching every m_MoveTime seconds after
 * simulation start while watching the target dog. After the last viewpoint it eases toward the
 * dog's camera mount each frame. Reset puts it back at the first point facing the gate, and
 * SetTargetHorse starts tracking.
 */
using UnityEngine;
using System.Collections.Generic;

public class RacingCamera : MonoBehaviour
{
	int m_MoveTime = 5;
    public List<Transform> m_listPoint = new List<Transform>();

	RacingDog m_TargetHorse;
	Vector3 m_OldTargetPos;
	Vector3 m_OldCameraPos;
	int m_MoveStep;

	void Start()
	{
	}

	void Update()
	{
		if(m_TargetHorse != null)
		{
			if(m_MoveStep < m_listPoint.Count)
			{
				transform.position = m_listPoint[m_MoveStep].position;
				transform.LookAt(m_TargetHorse.transform.position);

				// Step n ends 5 * (n + 1) seconds after start; e.g. step 1 switches at 10 s.
				if(Time.time - RootData.instance.m_fSimulStartTime > m_MoveTime + m_MoveStep * m_MoveTime)
				{
					m_MoveStep++;
					if(m_MoveStep == m_listPoint.Count)
					{
						transform.position = m_TargetHorse.m_CameraPos.position;
					}
				}

				m_OldCameraPos = transform.position;
				m_OldTargetPos = m_TargetHorse.transform.position;
			}
			else
			{
				// Slerp from the last position by twice deltaTime eases toward the mount rather
				// than snapping.
				transform.position = Vector3.Slerp(m_OldCameraPos, 
				                                   m_TargetHorse.m_CameraPos.position, Time.deltaTime * 2.0f);
				m_OldCameraPos = transform.position;
				// The look point sits left of and above the spline target and is eased the same
				// way.
				var LookPos = Vector3.Slerp(m_OldTargetPos, 
				                            m_TargetHorse.m_Target.transform.position - m_TargetHorse.transform.right * 2 + m_TargetHorse.transform.up * 1.5f, Time.deltaTime * 2.0f);
				transform.LookAt(LookPos);
				m_OldTargetPos = LookPos;
			}
		}
	}

	public void Reset(Transform gate)
	{
		m_TargetHorse = null;
		m_MoveStep = 0;
		transform.position = m_listPoint[m_MoveStep].position;
		transform.LookAt(gate.position);
		m_OldTargetPos = gate.position;
		m_OldCameraPos = transform.position;
	}

	public void SetTargetHorse(RacingDog _targetHorse)
	{
		m_TargetHorse = _targetHorse;
	}

}
