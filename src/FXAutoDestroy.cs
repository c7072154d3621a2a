/*
 * Destroys its particle effect's object once the particle system has finished playing.
 */
using UnityEngine;

public class FXAutoDestroy : MonoBehaviour {
    
    ParticleSystem ps;
	void Awake ()
	{
        ps = GetComponent<ParticleSystem>();
    }
	
	void Update ()
    {
        if (!ps.IsAlive())
        {
            Destroy(gameObject);
        }
    }
}
