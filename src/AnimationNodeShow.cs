/*
 * Plays a node's show animation. StartShowAnimation rewinds the curve, and Update scales x and y
 * from it at triple speed until lenghtAnim.
 */
using UnityEngine;

public class AnimationNodeShow : MonoBehaviour
{
	public AnimationCurve animCurvePutIn;
	public Node currentNode;
	public float lenghtAnim;
	[HideInInspector]public float timeAtCurve;

	Vector3 startLocalScale;
	Transform tr;

	void Awake()
	{
		tr = GetComponent<Transform>();
		startLocalScale = tr.localScale;
		timeAtCurve = lenghtAnim;
	}

	void Update()
	{
		if(timeAtCurve < lenghtAnim)
		{
			timeAtCurve += Time.deltaTime*3;
			tr.localScale = new Vector3(animCurvePutIn.Evaluate(timeAtCurve), animCurvePutIn.Evaluate(timeAtCurve), tr.localScale.z);
			if(timeAtCurve >= lenghtAnim)
			{
				// Time can overshoot lenghtAnim, so the last curve value is replaced by the exact
				// scale read in Awake.
				tr.localScale = startLocalScale;
			}
		}
	}

	public void StartShowAnimation()
	{
		timeAtCurve = 0;
		tr.localScale = startLocalScale;
	}
}
