/*
 * Orbits this object around target's position about world up, at degrees per second, 10 by
 * default.
 */
using UnityEngine;
public class rotAround : MonoBehaviour {
    public int degrees;
    public Transform target;
    public rotAround() => degrees = 10;
    public virtual void Update() => transform.RotateAround(target.position, Vector3.up, degrees * Time.deltaTime);
}
