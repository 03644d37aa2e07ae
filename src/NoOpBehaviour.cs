/*
 * Adds no fields or callbacks, so attaching it changes nothing.
 */
using UnityEngine;

[System.Serializable]
public class NoOpBehaviour : MonoBehaviour
{
}
