using System;
using UnityEngine;

/// <summary>
/// The alert dialog: a title, a message, OK and, for OK_CANCEL, Cancel. A tap on a button reaches
/// OnClickOK or OnClickCancel; each closes the alert before calling its action.
/// </summary>
public class FrameModalAlert : FrameBase
{
	UILabel m_Title;
	UILabel m_Message;
	GameObject m_ButtonCancel;
	Action m_Confirm;
	Action m_Cancel;

	public override void OnInit(RootBase root)
	{
		base.OnInit(root);
		m_Title = transform.Find("Title").GetComponent<UILabel>();
		m_Message = transform.Find("Message").GetComponent<UILabel>();
		m_ButtonCancel = transform.Find("ButtonCancel").gameObject;
	}

	public void SetData(string title, string message, AlertButtonType buttonType)
	{
		m_Title.text = title;
		m_Message.text = message;
		m_ButtonCancel.SetActive(buttonType == AlertButtonType.OK_CANCEL);
	}

	public void SetMethod(Action confirm, Action cancel)
	{
		m_Confirm = confirm;
		m_Cancel = cancel;
	}

	public void OnClickOK()
	{
		Action confirm = m_Confirm;
		m_Root.DetachFrame(GetName());
		if (confirm != null)
		{
			confirm();
		}
	}

	public void OnClickCancel()
	{
		Action cancel = m_Cancel;
		m_Root.DetachFrame(GetName());
		if (cancel != null)
		{
			cancel();
		}
	}
}
