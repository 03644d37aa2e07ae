/*
 * Finds the attractor on the object tagged World at start, turns off built-in gravity, and asks
 * that attractor to push this body every physics step. grounded counts open contacts with layer 10
 * objects, which FauxGravityAttractor reads to pick drag.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[System.Serializable]
public class FauxGravityBody : MonoBehaviour
{
    public FauxGravityAttractor attractor;
    public GameObject attrav;
    public int grounded;

    public virtual void Start()
    {
        rigidbody.WakeUp();
        rigidbody.useGravity = false;
        attrav = GameObject.FindGameObjectWithTag("World");
        attractor = attrav.GetComponent<FauxGravityAttractor>();
    }

    public virtual void OnCollisionEnter(Collision c)
    {
        if (c.gameObject.layer == 10) {
            grounded++;
        }
    }

    public virtual void OnCollisionExit(Collision c)
    {
        if (c.gameObject.layer == 10) {
            // The floor at zero keeps an exit without a matching enter from driving the count
            // negative.
            if (grounded > 0)grounded--;
        }
    }

    public virtual void FixedUpdate()
    {
        // The check skips the pull while attractor is unset, for example after a FauxGravitySwitch
        // assigns an empty field.
        if (attractor) attractor.Attract(this);
    }
}
