/*
 * Eases this object toward target position plus Offset by fraction speed per call.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraFollow : MonoBehaviour
{
    public Vector3 Offset;
    public void Follow(Transform target, float speed)
    {
        transform.position = Vector3.Lerp(transform.position, target.position + Offset, speed);
    }
}
