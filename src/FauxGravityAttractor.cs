/*
 * Pulls each FauxGravityBody that calls Attract with a mass-scaled force, either along this
 * object's up axis or along the line between the two. For bodies with frozen rotation, it also
 * eases their up axis onto the gravity direction.
 */
using UnityEngine;

[System.Serializable]
public class FauxGravityAttractor : MonoBehaviour
{
    public bool useLocalUpVector;
    public float fauxGravity;

    public FauxGravityAttractor()
    {
        fauxGravity = -10;
    }

    public virtual void Attract(FauxGravityBody body)
    {
        Vector3 gravityDir;
        Vector3 localUp;

        Transform t = body.transform;
        Rigidbody rb = body.rigidbody;

        if (useLocalUpVector) {
            gravityDir = transform.up;
        } else {
            gravityDir = t.position - transform.position;

            gravityDir.Normalize();
        }

        // Multiplying by mass makes the acceleration equal fauxGravity whatever the mass. With the
        // default -10 the force points opposite gravityDir, that is, toward the attractor.
        rb.AddForce(gravityDir * fauxGravity * rb.mass);

        // Airborne bodies (grounded 0) get low drag so they fall freely; touching ones get drag 1,
        // which damps sliding.
        if (body.grounded == 0) rb.drag = 0.1f; else rb.drag = 1;

        if (rb.freezeRotation==true) {
            localUp = t.up;

            Quaternion targetRotation = Quaternion.FromToRotation(localUp, gravityDir);

            targetRotation *= t.rotation;

            // Each call turns a tenth of the remaining angle, so the body's up axis settles onto
            // gravityDir over several physics steps.
            t.rotation = Quaternion.Slerp(t.rotation, targetRotation, 0.1f);
        }
    }
}
