/*
 * While a ray within 20000 units finds something below this object, sets the rigidbody's velocity
 * every frame to 10 forward plus 0.5 down along its own axes.
 */
using UnityEngine;

[System.Serializable]
public class force : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        RaycastHit hit;

        if (Physics.Raycast(transform.position, -transform.up, out hit, 20000)) {
            Debug.DrawLine(transform.position, hit.point, Color.green);

            rigidbody.velocity = transform.forward * 10 + (transform.up * -0.5f);
        }
    }
}
