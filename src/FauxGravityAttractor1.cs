using UnityEngine;

[System.Serializable]
public class FauxGravityAttractor1 : MonoBehaviour
{
    public float gravity;

    public FauxGravityAttractor1()
    {
        gravity = -10;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Called from FauxGravityBody1.FixedUpdate, so the force runs once per physics step, and
    /// ignores mass.
    /// </summary>
    public virtual void attract(FauxGravityBody1 body1)
    {
        Transform b1Transform = body1.transform;
        Vector3 gravityUp = (b1Transform.position - transform.position).normalized;
        Vector3 localUp = b1Transform.up;

        body1.rigidbody.AddForce(gravityUp * gravity);
        Quaternion targetRotation = Quaternion.FromToRotation(localUp, gravityUp) * b1Transform.rotation;
        // At 50 * deltaTime the factor reaches 1 with a 50 Hz physics step, so the turn is
        // near-instant.
        b1Transform.rotation = Quaternion.Slerp(b1Transform.rotation, targetRotation, 50 * Time.deltaTime);
    }
}
