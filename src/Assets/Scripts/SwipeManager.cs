using UnityEngine;

public class SwipeManager : MonoBehaviour
{
    public float minSwipeDistance = 50f;
    Vector3 touchStart;

    // +1 for a swipe to the left (the next ship stands to the right), -1 for a swipe to the right, else 0
    public int CheckSwipe()
    {
        if (Input.GetMouseButtonDown(0))
        {
            touchStart = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            Vector3 swipe = Input.mousePosition - touchStart;
            if (Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y) && Mathf.Abs(swipe.x) > minSwipeDistance)
            {
                return swipe.x < 0 ? 1 : -1;
            }
        }
        return 0;
    }
}
