/*
 * Plays a scale-in animation. StartPutInAnimation sets the scale to 0.7 and rewinds the curve.
 * Update then drives the x and y scale from the curve at triple speed until lenghtAnim, keeping z.
 */
using UnityEngine;

public class AnimationFigurePut : MonoBehaviour
{
	public AnimationCurve animCurvePutIn;
	public float lenghtAnim;
	[HideInInspector]public float timeAtCurve;

	Vector3 startLocalScale;
	Transform tr;

	void Awake()
	{
		tr = GetComponent<Transform>();
		startLocalScale = new Vector3(0.7f, 0.7f, 0.7f);
		// Starting at the end keeps Update idle until a start call.
		timeAtCurve = lenghtAnim;
	}

	void Update()
	{
		if(timeAtCurve < lenghtAnim)
		{
			timeAtCurve += Time.deltaTime*3;
			tr.localScale = new Vector3(animCurvePutIn.Evaluate(timeAtCurve), animCurvePutIn.Evaluate(timeAtCurve), tr.localScale.z);
		}
	}

	public void StartPutInAnimation()
	{
		timeAtCurve = 0;
		tr.localScale = startLocalScale;
	}
}
