/*
 * Declares a MonoBehaviour component with no fields or methods.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class IslandTranslate : MonoBehaviour {

    


}
