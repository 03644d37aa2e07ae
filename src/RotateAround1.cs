/*
 * Orbits this object around target's position about the axis (xx, yy, zz), at degrees per second,
 * 10 by default.
 */
using UnityEngine;
public class RotateAround1 : MonoBehaviour {
    public int degrees;
    public Transform target;
    public float xx;
    public float yy;
    public float zz;
    public RotateAround1() => degrees = 10;
    public virtual void Update() => transform.RotateAround(target.position, new Vector3(xx, yy, zz), degrees * Time.deltaTime);
}
