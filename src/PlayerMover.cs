/*
 * Reads raw movement axes each frame and moves the rigidbody by them each physics step, in its
 * local frame, at movespeed units per second.
 */
using UnityEngine;

[System.Serializable]
public class PlayerMover : MonoBehaviour
{
    public float movespeed;
    public Vector3 movedir;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Normalizing keeps diagonal input from moving faster than a single axis.
        movedir = new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical")).normalized;
    }

    public virtual void FixedUpdate()
    {
        rigidbody.MovePosition(rigidbody.position + transform.TransformDirection(movedir) * movespeed * Time.deltaTime);
    }
}
