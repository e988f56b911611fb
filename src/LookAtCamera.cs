/*
 * Turns this object to face its assigned target every frame.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
	public Transform m_LookAtTarget;

	void Start()
	{
	}

	void Update()
	{
		if(m_LookAtTarget != null)
			transform.LookAt(m_LookAtTarget);

	}
}
