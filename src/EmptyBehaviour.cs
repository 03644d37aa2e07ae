/*
 * Declares a serializable MonoBehaviour that has no fields and no methods.
 */
using UnityEngine;

[System.Serializable]
public class EmptyBehaviour : MonoBehaviour {
}
