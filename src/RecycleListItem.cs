/*
 * Pooled row that checks its own visibility while the scroll view moves and reports each change to
 * its owning RecycleScrollView, whose VisibleItem may then move and rebind rows. SetData stores
 * the bound data and index, and Refresh is an empty hook.
 */
using UnityEngine;

public class RecycleListItem : MonoBehaviour
{
	public UIPanel m_panel;
	public UISprite m_background;
	public RecycleScrollView m_parent;
	
	public bool m_visible = true;
	public object m_data;
	public int m_itemNumber;
	public int m_dataIndex;

	/// <summary>
	/// Checks only while momentum is nonzero in either direction, so a list at rest does no
	/// visibility work; m_visible holds the last reported state, so each entry into or exit from
	/// view fires once.
	/// </summary>
	void Update ()
	{
		if (m_parent != null && currentMomentum() > 0f) //track an in scrolling
		{
			bool visibility = VerifyVisibility();
			if (visibility != m_visible)
			{
				m_visible = visibility;
				if (!m_visible) {OutScroll();}
				else {InScroll();}
			}
		}
		else if (m_parent != null && currentMomentum() < 0f) //track an out scrolling
		{
			bool visibility = VerifyVisibility();
			if (visibility != m_visible)
			{
				m_visible = visibility;
				if (!m_visible) {OutScroll();}
				else {InScroll();}
			}
		}
	}

	public bool VerifyVisibility()
	{
		return m_panel.IsVisible(m_background);
	}

	public virtual void SetData(object data, int dataIndex)
	{
		m_data = data;
		m_dataIndex = dataIndex;
	}

	public virtual void Refresh()
	{
	}

	public virtual void InScroll() //scroll to appearence
	{
		m_parent.InScrollItem(this);
		m_parent.VisibleItem(m_itemNumber);
	}

	public virtual void OutScroll() //scroll to disapperance
	{
		m_parent.OutScrollItem(this);
		m_parent.VisibleItem(m_itemNumber);
	}

	/// <summary>
	/// Reads x for horizontal movement and y for any other movement setting.
	/// </summary>
	private float currentMomentum () //get current movement
	{
		if (m_parent.m_scrollView.movement == UIScrollView.Movement.Horizontal)
		{
			return m_parent.m_scrollView.currentMomentum.x;
		}
		else
		{
			return m_parent.m_scrollView.currentMomentum.y;
		}
	}
}
