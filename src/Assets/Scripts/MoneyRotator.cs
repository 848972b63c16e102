using UnityEngine;

public class MoneyRotator : MonoBehaviour {

    // Update is called once per frame
    void Update () {
        transform.Rotate(Vector3.up * Time.deltaTime*200);
    }
}
