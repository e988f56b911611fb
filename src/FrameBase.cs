using System;
using UnityEngine;

/// <summary>
/// A screen that RootBase attaches. Its FRAME_NAME is its class name less "Frame", and its type
/// follows from the name's Main, Sub or Modal group.
/// </summary>
public class FrameBase : MonoBehaviour
{
	protected RootBase m_Root;

	public virtual void OnInit(RootBase root)
	{
		m_Root = root;
	}

	public virtual void OnEnter()
	{
		gameObject.SetActive(true);
	}

	public virtual void OnLeave()
	{
		gameObject.SetActive(false);
	}

	public bool IsActive()
	{
		return gameObject.activeSelf;
	}

	public FRAME_NAME GetName()
	{
		return (FRAME_NAME)Enum.Parse(typeof(FRAME_NAME), base.GetType().Name.Substring("Frame".Length));
	}

	public new FRAME_TYPE GetType()
	{
		string name = GetName().ToString();
		if (name.StartsWith("Main"))
		{
			return FRAME_TYPE.Main;
		}
		else if (name.StartsWith("Sub"))
		{
			return FRAME_TYPE.Sub;
		}
		return FRAME_TYPE.Modal;
	}
}
