using UnityEngine;

public class FloatingStones : MonoBehaviour {
     

}
