/*
 * Reassigns the attractor of a FauxGravityBody that touches or leaves this object, so a body can
 * be handed from one gravity source to another. Enter and exit are enabled separately, and an
 * empty target field leaves the body with no pull.
 */
using UnityEngine;

[System.Serializable]
public class FauxGravitySwitch : MonoBehaviour
{
    public bool OnEnterActive;
    public FauxGravityAttractor OnEnterSetAttractor;

    public bool OnExitActive;
    public FauxGravityAttractor OnExitSetAttractor;

    public virtual void OnCollisionEnter(Collision c)
    {
        if (OnEnterActive) {
            FauxGravityBody fauxGravityBody = c.gameObject.GetComponent<FauxGravityBody>();

            // Objects without a FauxGravityBody are ignored.
            if (fauxGravityBody) {
                fauxGravityBody.attractor = OnEnterSetAttractor;
            }
        }
    }

    public virtual void OnCollisionExit(Collision c)
    {
        if (OnExitActive) {
            FauxGravityBody fauxGravityBody = c.gameObject.GetComponent<FauxGravityBody>();

            if (fauxGravityBody) {
                fauxGravityBody.attractor = OnExitSetAttractor;
            }
        }
    }
}
