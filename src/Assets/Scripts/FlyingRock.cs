/*
 * Drops a rock to a water level at -50, then plays a one-time splash with sound and grows a splash
 * model.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class FlyingRock : MonoBehaviour {

    
	// Use this for initialization
	void Start () {
        // Offset of -50 to -11, since integer Random.Range excludes its maximum.
        transform.Translate(0, Random.Range(-50, -10), 0);
        
	}
    public ParticleSystem splashPS;
    public Transform splashModel;
    bool played;
    bool psPlayed;
	void FixedUpdate () {
        if (transform.position.y > -50 && !played)
        {
            transform.Translate(0, -170 * Time.deltaTime, 0);
        }
        else {
            transform.position = new Vector3(transform.position.x, -50f, transform.position.z);
            played = true;
            if (!psPlayed)
            {
                splashPS.Play();
                splashPS.gameObject.GetComponent<AudioSource>().Play();
                psPlayed = true;
            }
            Vector3 vl = splashModel.localScale;
            // Grows 2 per second per axis until x scale reaches 0.2.
            if (vl.x < 0.2f)
            {
                vl += new Vector3(2, 2, 2) * Time.deltaTime;
                splashModel.localScale = vl;
            }
        }
	}
}
