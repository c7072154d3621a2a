using UnityEngine;

public class ScoreTxtMeshAnimation : MonoBehaviour {

	private Transform tr;
	/// <summary>
	/// Despite its name, this counts seconds. The text rises 0.7 units per second, so it travels
	/// 4.2 units before it is destroyed after 6 s.
	/// </summary>
	private float distance_destroy = 6f;

	void Awake () {
		tr = GetComponent<Transform>();
	}

	void Update () {

		distance_destroy -= Time.deltaTime;

		tr.position += new Vector3(0f, Time.deltaTime * 0.7f, 0f );

		if ( distance_destroy <= 0f ){
			Destroy(gameObject);
		}
		
	}

}
