/*
 * Drives dial arrows, each a TweenRotation whose parent has a label_value label. Start and
 * ResetGraphValue park every arrow at 90 degrees and show 0%. RotateArrows first waits for that
 * reset, then tweens each arrow to its fraction and prints the percentage.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class PieGraphController : MonoBehaviour {

    public List<TweenRotation> m_listArrowTr;

    const float START_ANGLE = 90f;

    void Start()
    {
        for (int a = 0; a < m_listArrowTr.Count; a++)
        {
            m_listArrowTr[a].transform.localRotation = Quaternion.Euler(0, 0, START_ANGLE);
            m_listArrowTr[a].transform.parent.Find("label_value").GetComponent<UILabel>().text = "0%";
            m_listArrowTr[a].enabled = false;
        }
    }

	void Update() {
	
	}

    public IEnumerator RotateArrows(float[] valList)
    {
        yield return StartCoroutine(ResetGraphValue());

        // valList must not be longer than m_listArrowTr.
        for (int a = 0; a < valList.Length; a++)
        {
            m_listArrowTr[a].from.z = START_ANGLE;
            // A value from 0 to 1 sweeps up to 180 degrees from 90; e.g. 0.25 ends at 45 degrees
            // and shows 25%.
            m_listArrowTr[a].to.z = START_ANGLE - (180 * valList[a]);
            m_listArrowTr[a].duration = 0.5f;
			m_listArrowTr[a].enabled = true;
            m_listArrowTr[a].ResetToBeginning();
            m_listArrowTr[a].transform.parent.Find("label_value").GetComponent<UILabel>().text = (valList[a] * 100f).ToString("0") + "%";
        }
    }

    IEnumerator ResetGraphValue()
    {
        yield return new WaitForEndOfFrame();
        for(int a=0; a < m_listArrowTr.Count; a++)
        {
            m_listArrowTr[a].transform.localRotation = Quaternion.Euler(0, 0, START_ANGLE);
            m_listArrowTr[a].transform.parent.Find("label_value").GetComponent<UILabel>().text = "0%";
            m_listArrowTr[a].enabled = false;
        }
    }
}
