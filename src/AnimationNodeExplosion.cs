/*
 * Plays a node's explosion. StartExplosionAnimation rewinds the curve, and Update scales x and y
 * from it at triple speed. At the end it restores the scale from Awake and clears the node to NONE
 * with SKIN_0.
 */
using UnityEngine;

public class AnimationNodeExplosion : MonoBehaviour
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
		// Starting at the end keeps Update idle until StartExplosionAnimation runs.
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
				tr.localScale = startLocalScale;
				currentNode.ChangeColor(Enums.ColorNode.NONE, Enums.SkinNode.SKIN_0);
			}
		}
	}

	public void StartExplosionAnimation()
	{
		timeAtCurve = 0;
		tr.localScale = startLocalScale;
	}
}
