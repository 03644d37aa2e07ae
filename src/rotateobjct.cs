/*
 * Spins this object by xrot, yrot and zrot degrees per second about its own local axes.
 */
using UnityEngine;
public class rotateobjct : MonoBehaviour {
    public int xrot;
    public int yrot;
    public int zrot;
    public virtual void Start() {
    }
    public virtual void Update() => transform.Rotate(xrot * Time.deltaTime, yrot * Time.deltaTime, zrot * Time.deltaTime);
}
