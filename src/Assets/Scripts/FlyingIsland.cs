/*
 * Makes an object bob up and down around its start height: after a random delay it eases each
 * frame toward a point six units further in its direction, reversing ten units above or below the
 * start.
 */
using UnityEngine;

public class FlyingIsland : MonoBehaviour {


    public float floatingSpeed;
    public float delay;
    public float timeStart;
    public int direction;
    public Vector3 pos;

    public void Start()
    {
        floatingSpeed = Random.Range(0f, 0.015f);
        delay = Random.Range(0, 5f);
        direction = Random.Range(0, 2);
        // Integer Random.Range excludes the max, so it yields 0 or 1, and 0 is turned into -1 for
        // downward.
        if (direction == 0) direction = -1;
        pos = transform.position;
    }
    void Update()
    {
        if (Time.time > timeStart + delay)
        {
            if (transform.position.y < pos.y + 10  && direction == 1)
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y + 6 * direction, transform.position.z), floatingSpeed);
            }
            else
                direction = -1;
            if (transform.position.y > pos.y - 10 && direction == -1)
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y + 6 * direction, transform.position.z), floatingSpeed);
            }
            else
                direction = 1;
        }
    }
}
