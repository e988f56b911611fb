/*
 * Animates numbers shown on labels in two independent ways. SetValue starts a per-frame linear
 * count toward a target over a set duration, showing the value with comma formatting.
 * SetUpdateAnimationValue ends that count and shows the final value. StartLabelSubtraction
 * separately steps a second label down toward a goal through a chain of coroutines.
 */
using UnityEngine;
using System.Collections;

public class DynamicLabel : MonoBehaviour {
	public UILabel label;
	UILabel SubtractLabel;
	float TotalTime = 0.5f;
	float SubtractNum = 10;
	private float destTime = 0.4f;


	long SubtractStart;
	long SubtractEnd;
	float PerDelay;
	long PerGap;

	[HideInInspector]
	public long currentValue;
	long startValue,targetValue;
	[HideInInspector]
	public float currentTime;
	bool isPlay;

	void Update () {
		if(isPlay) {
			currentValue = (long)Mathf.Lerp(startValue,targetValue,currentTime/destTime);
			label.text = UtilString.CommaFormat(currentValue.ToString());

			currentTime += Time.deltaTime;
			if(currentTime >= destTime) {
				SetUpdateAnimationValue(targetValue);
				isPlay = false;
			}
		}
	}

	public float GetDestTime() {
		return destTime;
	}

	public void Stop() {
		isPlay = false;
	}

	public void SetValue(long start,long end,float time = 0.5f) {
		// When start is nonzero, the count begins from the value currently shown; e.g. SetValue(5,
		// 100) while currentValue is 40 counts 40 to 100.
		if(start == 0)
			startValue = start;
		else
			startValue = currentValue;
		targetValue = end;
		destTime = time;
		currentTime = 0;
		isPlay = true;
	}

	public void SetUpdateAnimationValue(long value) {
		isPlay = false;
		currentValue = value;
		label.text = UtilString.CommaFormat(value.ToString());
	}

	public void StartLabelSubtraction(UILabel label,long origin,long goal)
	{
		SubtractLabel = label;
		SubtractStart = origin;
		SubtractEnd = goal;
		PerDelay = TotalTime / SubtractNum;
		// The step is a tenth of the gap and at least 1; e.g. 1000 to 950 drops 5 every 0.05 s.
		PerGap = (origin - goal) / (long)SubtractNum;
		if(PerGap < 1)
			PerGap = 1;
		StartCoroutine(SubtractValue());
	}
	
	IEnumerator SubtractValue()
	{
		if(SubtractStart > SubtractEnd)
		{
			yield return new WaitForSeconds(PerDelay);
			SubtractStart -= PerGap;
			SubtractLabel.text = SubtractStart.ToString();
			// Each step starts a fresh coroutine until the value meets or passes the goal, which
			// is then shown exactly.
			StartCoroutine(SubtractValue());		
		}
		else if(SubtractStart <= SubtractEnd)
		{
			SubtractLabel.text = SubtractEnd.ToString();
		}
	}
}
