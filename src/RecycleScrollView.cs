/*
 * Keeps a fixed pool of row objects for an NGUI scroll view and rebinds them to data rows as they
 * scroll, so the object count stays at the viewport's rows plus m_extraBuffer however long the
 * data is. Init rebuilds the pool, binds the first rows and lays them out; afterwards each row's
 * visibility change calls VisibleItem, which moves hidden rows to the other end of the bound
 * range. m_dataTracker maps each bound data index to its slot in m_inActiveList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RecycleScrollView : MonoBehaviour
{
	public UIScrollView m_scrollView;
	public GameObject m_itemPrefab;
	public float m_cellHeight;
	/// <summary>
	/// Half of this, by integer division (10 for the default 21), is how far behind the current row
	/// VisibleItem starts recycling.
	/// </summary>
	public int m_extraBuffer = 21;
	private int m_viewSize = 7;
	protected List<RecycleListItem> m_inActiveList = new List<RecycleListItem>();
	protected List<RecycleListItem> m_deActiveList = new List<RecycleListItem>();

	protected Hashtable m_dataTracker = new Hashtable();
	protected ArrayList m_dataList = new ArrayList();
	protected ArrayList m_originDataList = new ArrayList();
	private int m_startIndex;
	private int m_scrollCursor;

	/// <summary>
	/// m_scrollView, m_cellHeight and m_itemPrefab must be set first, because InitPool sizes and
	/// builds the pool from them. At most m_viewSize rows are bound from startIndex: with 100 rows,
	/// startIndex 95 and m_viewSize 28, only slots 0-4 are filled.
	/// </summary>
	public void Init (ArrayList dataList, int startIndex)
	{
		m_inActiveList.Clear();
		m_deActiveList.Clear();
		InitPool();
		m_startIndex = startIndex;
		m_dataTracker.Clear();
		m_dataList.Clear();
		m_originDataList.Clear();
		m_dataList = new ArrayList(dataList);
		m_originDataList = new ArrayList(dataList);
		int count = 0;
		for (int i = startIndex; i < dataList.Count; i++)
		{
			if (count >= m_viewSize) {break;}
			InitItemWithIndex(i, count);
			count++;
		}
		ResetPosition();
	}

	public virtual void InScrollItem (RecycleListItem item)
	{
	}

	public virtual void OutScrollItem (RecycleListItem item)
	{
	}

	public void VisibleItem (int itemNumber)
	{
		// Recycling applies only when there are more data rows than pooled rows.
		if (m_dataList.Count > m_viewSize)
		{
			RecycleListItem item = m_inActiveList[itemNumber];
			RecycleListItem track = null;
			if (item  == null) {return;}
			int dataIndex = item.m_dataIndex;
			int newIndex = 0;
			// When the next row is visible, the scan runs downward from dataIndex -
			// m_extraBuffer/2, and each bound but hidden row i is rebound to i + m_viewSize.
			// Example: dataIndex 15 with the default buffer gives 5, and a hidden row 3 becomes
			// row 31 when m_viewSize is 28.
			if (m_dataTracker.ContainsKey(dataIndex + 1)) //leading item has visible status = true
			{
				track = m_inActiveList[(int)m_dataTracker[dataIndex + 1]];
				if (track != null && track.VerifyVisibility())
				{
					newIndex = dataIndex - m_extraBuffer/2;
					if (m_dataTracker.ContainsKey(newIndex))
					{
						for (int i = newIndex; i >= 0; i--)
						{
							if (m_dataTracker.ContainsKey(i))
							{
								track = m_inActiveList[(int)m_dataTracker[i]];
								if (track != null && !track.VerifyVisibility())
								{
									item = m_inActiveList[(int)m_dataTracker[i]];
									if (i + m_viewSize < m_dataList.Count && i > -1)
									{
										PrepareItemWithIndex(item, i + m_viewSize, i);
									}
								}
						   }
						}
					}
				}
			}
			// Mirror case: hidden rows from dataIndex + m_extraBuffer/2 upward move back to i -
			// m_viewSize, but only when that index is not negative.
			if (m_dataTracker.ContainsKey(dataIndex - 1)) //following item has visible status = true
			{
				track = m_inActiveList[(int)m_dataTracker[dataIndex - 1]];
				if (track != null && track.VerifyVisibility())
				{
					newIndex = dataIndex + m_extraBuffer/2;
					if (m_dataTracker.ContainsKey(newIndex))
					{
						for (int i = newIndex; i < m_dataList.Count; i++)
						{
							if (m_dataTracker.ContainsKey(i))
							{
								track = m_inActiveList[(int)m_dataTracker[i]];
								if (track != null && !track.VerifyVisibility())
								{
									item = m_inActiveList[(int)m_dataTracker[i]];
									if (i - m_viewSize > -1 && i < m_dataList.Count)
									{
										PrepareItemWithIndex(item, i - m_viewSize, i);
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Binds no data; it only calls Refresh on each slotted row, and the base Refresh does nothing.
	/// </summary>
	public void ApplyData ()
	{
		foreach (RecycleListItem item in m_inActiveList)
		{
			if (item != null)
			{
				item.Refresh();
			}
		}
	}

	/// <summary>
	/// The closing InScroll runs VisibleItem for the newly bound row.
	/// </summary>
	private void InitItemWithIndex (int dataIndex, int itemIndex)
	{
		RecycleListItem item = GetPool();
		item.m_itemNumber = itemIndex;
		item.m_dataIndex = dataIndex;
		PopulateItemWithIndex(item, dataIndex);
		m_inActiveList[itemIndex] = item;
		m_dataTracker.Add(dataIndex, itemIndex);
		item.InScroll();
	}

	/// <summary>
	/// Moves the row by a whole pool length, for example 28 rows of 40 units is 1120. Vertical
	/// lists grow down and horizontal ones grow right, so the signs are opposite for each axis.
	/// </summary>
	private void PrepareItemWithIndex (RecycleListItem item , int newIndex, int oldIndex)
	{
		if (newIndex < oldIndex)
		{
			if (m_scrollView.movement == UIScrollView.Movement.Vertical)
			{
				item.transform.localPosition += new Vector3(0f, m_viewSize * m_cellHeight, 0f);
			}
			else
			{
				item.transform.localPosition -= new Vector3(m_viewSize * m_cellHeight, 0f, 0f);
			}
		}
		else
		{
			if (m_scrollView.movement == UIScrollView.Movement.Vertical)
			{
				item.transform.localPosition -= new Vector3(0f, m_viewSize * m_cellHeight, 0f);
			}
			else
			{
				item.transform.localPosition += new Vector3(m_viewSize * m_cellHeight, 0f, 0f);
			}
		}
		item.m_dataIndex = newIndex;
		PopulateItemWithIndex(item, newIndex);
		// Keeps the slot but re-keys the tracker to the new data index; Hashtable.Add throws if
		// newIndex is already tracked.
		m_dataTracker.Add(newIndex, m_dataTracker[oldIndex]);
		m_dataTracker.Remove(oldIndex);
	}

	private void PopulateItemWithIndex (RecycleListItem item, int dataIndex)
	{
		item.name = "item_" + item.m_itemNumber + "_" + dataIndex;
		item.SetData(m_dataList[dataIndex], dataIndex);
	}

	public void ResetPosition ()
	{
		for (int i = 0; i < m_inActiveList.Count; i++)
		{
			RecycleListItem item = m_inActiveList[i];
			if (item != null)
			{
				if (m_scrollView.movement == UIScrollView.Movement.Vertical)
				{
					// Positions come from the slot number, so slot i sits i cells below or to the
					// right of the origin.
					item.transform.localPosition = new Vector3(item.transform.localPosition.x, -m_cellHeight * i, item.transform.localPosition.z);
				}
				else
				{
					item.transform.localPosition = new Vector3(m_cellHeight * i, item.transform.localPosition.y, item.transform.localPosition.z);
				}
			}
		}
		m_scrollView.SetDragAmount(0f, 0f, false);
		m_scrollView.ResetPosition();
	}

	private void InitPool ()
	{
		foreach (RecycleListItem item in m_inActiveList)
		{
			if (item != null)
			{
				Destroy(item.gameObject);
			}
		}
		foreach (RecycleListItem item in m_deActiveList)
		{
			if (item != null)
			{
				Destroy(item.gameObject);
			}
		}
		m_inActiveList.Clear();
		m_deActiveList.Clear();
		if (m_scrollView.movement == UIScrollView.Movement.Vertical)
		{
			// Rows that fit the clip region (w for height, z for width), truncated, plus
			// m_extraBuffer: a 280-high clip with 40-unit cells gives 7 + 21 = 28.
			m_viewSize = (int)(m_scrollView.panel.baseClipRegion.w / m_cellHeight) + m_extraBuffer;
		}
		else
		{
			m_viewSize = (int)(m_scrollView.panel.baseClipRegion.z / m_cellHeight) + m_extraBuffer;
		}
		for (int i = 0; i < m_viewSize; i++)
		{
			RecycleListItem item = Instantiate(m_itemPrefab).GetComponent<RecycleListItem>();
			item.m_panel = m_scrollView.panel;
			item.m_parent = this;
			item.transform.parent = transform;
			item.transform.localPosition = new Vector3(0f, 0f, 0f);
			item.transform.localScale = new Vector3(1f, 1f, 1f);
			SetPool(item);
			// Reserves one null slot per pooled row so InitItemWithIndex can assign slots by
			// index.
			m_inActiveList.Add(null);
		}
	}

	/// <summary>
	/// Returns the first spare after activating it, or null when there are no spares left.
	/// </summary>
	private RecycleListItem GetPool ()
	{
		if (m_deActiveList.Count > 0)
		{
			RecycleListItem item = m_deActiveList[0];
			m_deActiveList.RemoveAt(0);
			item.gameObject.SetActive(true);
			return item;
		}
		return null;
	}

	private void SetPool (RecycleListItem item)
	{
		if (item != null)
		{
			item.gameObject.SetActive(false);
			m_deActiveList.Add(item);
		}
	}
}
