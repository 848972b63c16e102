using UnityEngine;

public class PlantSeed : MonoBehaviour {

    public Transform target;
    public ParticleSystem explosionPrefab;

    void  OnCollisionEnter (Collision collision)
    {
        if(collision.collider.tag != "Money" && collision.collider.tag != "Seed")
        {
        // Calculate RotationA
        ContactPoint contact = collision.contacts[0];
        Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
        Vector3 position = contact.point;
        Instantiate (explosionPrefab, position, rotation);
        Destroy (gameObject);
        }
    }

    public  Vector3 calculateBestThrowSpeed (Vector3 origin, Vector3 target, float timeToTarget) {
               // define the distance x and y first
               Destroy(gameObject, 3);
               Vector3 toTarget = target - origin;
               Vector3 toTargetXZ = toTarget;
               toTargetXZ.y = 0;
     
               // resolve the two axis
               float y = toTarget.y;
               float xz = toTargetXZ.magnitude;
     
               // calculate the speed
               float t = timeToTarget;
               float v0y = y / t + 0.5f * Physics.gravity.magnitude * t;
               float v0xz = xz / t;
     
               // create result vector for calculated starting speeds
               Vector3 result = toTargetXZ.normalized;        // get direction of xz but with magnitude 1
               result *= v0xz;                                // set magnitude of xz to v0xz (starting speed in xz plane)
               result.y = v0y;                                // set speed on y axis
     
               return result;
     
           }
}
