using UnityEngine;

[System.Serializable]
public class ParentiadorSemY : MonoBehaviour
{
    public Transform target;

    public bool CopyRotationX;
    public bool CopyRotationY;
    public bool CopyRotationZ;

    public ParentiadorSemY()
    {
    }

    public virtual void Start()
    {
        target = GameObject.FindWithTag("Player").transform;
    }

    public virtual void Update()
    {
        // Copies the target's world position axis by axis, so this object sits exactly on it every
        // frame.
        float pos = target.transform.position.x;
        Vector3 newPos = gameObject.transform.position;

        newPos.x = pos;
        gameObject.transform.position = newPos;
        pos = target.transform.position.z;
        newPos = gameObject.transform.position;

        newPos.z = pos;
        gameObject.transform.position = newPos;
        pos = target.transform.position.y;
        newPos = gameObject.transform.position;

        newPos.y = pos;
        gameObject.transform.position = newPos;
        // Each flagged component of the target's quaternion is copied alone; the result is not
        // normalized, so mixed flags give a quaternion that is neither rotation.
        if (CopyRotationX) {
            pos = target.transform.rotation.x;
            Quaternion rotat = gameObject.transform.rotation;

            rotat.x = pos;
            gameObject.transform.rotation = rotat;
        }

        if (CopyRotationY) {
            pos = target.transform.rotation.y;
            Quaternion rotat = gameObject.transform.rotation;

            rotat.y = pos;
            gameObject.transform.rotation = rotat;
        }

        if (CopyRotationZ) {
            pos = target.transform.rotation.z;
            Quaternion rotat = gameObject.transform.rotation;

            rotat.z = pos;
            gameObject.transform.rotation = rotat;
        }
    }
}
