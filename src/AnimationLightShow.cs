/*
 * Fades a sprite in each time the object is enabled. OnEnable rewinds the time and zeroes the
 * alpha. Update then sets the alpha from the curve at triple speed until lenghtAnim.
 */
using UnityEngine;

public class AnimationLightShow : MonoBehaviour
{
	public AnimationCurve animCurve;
	public float lenghtAnim;
	public float timeAtCurve;
	SpriteRenderer spr;

	void Awake()
	{
		spr = GetComponent<SpriteRenderer>();
	}

	void OnEnable()
	{
		timeAtCurve = 0f;
		spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, 0f);
	}

	void Update()
	{
		if(timeAtCurve < lenghtAnim)
		{
			timeAtCurve += Time.deltaTime*3;
			spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, animCurve.Evaluate(timeAtCurve));
		}
	}
}
