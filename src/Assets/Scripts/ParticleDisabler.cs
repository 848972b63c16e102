/*
 * After each frame's updates, plays the particle system while the object sits within 2.2 units of
 * the main camera's x, pausing it otherwise.
 */
using UnityEngine;

public class ParticleDisabler : MonoBehaviour {

    ParticleSystem ps;
    Transform c;
    /// <summary>
    /// Starts true, so objects inside the band get no initial Play call.
    /// </summary>
    bool playing = true;
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
        c = Camera.main.transform;
    }
    void LateUpdate()
    {
        if (transform.position.x < c.position.x + 2.2f && transform.position.x > c.position.x  - 2.2f)
        {
            if (!playing)
            {
                ps.Play();
                playing = true;
            }
        }
        else {
            if (playing)
            {
                ps.Pause();
                playing = false;
            }
        }
        
    }
}
