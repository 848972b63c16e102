/*
 * Sways an object along x within 10 units of its start, beginning in a random direction.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class FlyingStonePositionSetter : MonoBehaviour {

    public int direction;
    public Vector3 pos;

    public void Start()
    {
        direction = Random.Range(0, 2);
        // Range(0, 2) yields 0 or 1, and 0 becomes -1.
        if (direction == 0) direction = -1;
        pos = transform.position;
    }
    void Update()
    {
        if (transform.position.x < pos.x + 10 && direction == 1)
        {
            // Lerping 10% toward a point 3.5 ahead moves 0.35 units per frame, so speed depends on
            // frame rate.
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x + 3.5f * direction, transform.position.y, transform.position.z), 0.1f);
        }
        else
            direction = -1;
        if (transform.position.x > pos.x - 10 && direction == -1)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x + 3.5f * direction, transform.position.y, transform.position.z), 0.1f);
        }
        else
            direction = 1;
    }
}
