using UnityEngine;

public class ScoreTxtMeshAnimation : MonoBehaviour {

	private Transform tr;
	/// <summary>
	/// Seconds left. The text rises 0.7 units per second, so it travels 4.2 units before it is
	/// destroyed after 6 s.
	/// </summary>
	private float time_destroy = 6f;

	void Awake () {
		tr = GetComponent<Transform>();
	}

	void Update () {

		time_destroy -= Time.deltaTime;

		tr.position += new Vector3(0f, Time.deltaTime * 0.7f, 0f );

		if ( time_destroy <= 0f ){
			Destroy(gameObject);
		}
		
	}

}
