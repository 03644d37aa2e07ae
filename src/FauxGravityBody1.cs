using UnityEngine;

[System.Serializable]
public class FauxGravityBody1 : MonoBehaviour
{
    public FauxGravityAttractor1 Attractor;
    public Transform myTransform;

    public GameObject attrav;

    public virtual void Start()
    {
        // Rotation is frozen so only attract() turns the body, keeping its up aligned with the
        // planet.
        rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        rigidbody.useGravity = false;
        myTransform = transform;

        attrav = GameObject.FindGameObjectWithTag("World");
        Attractor = attrav.GetComponent<FauxGravityAttractor1>();
    }

    public virtual void FixedUpdate()
    {
        // Attractor is not null-checked; a missing "World" object or component throws every physics step.
        Attractor.attract(this);
    }
}
