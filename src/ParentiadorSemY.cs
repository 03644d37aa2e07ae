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
        // Copies the target's world x and z axis by axis, keeping this object's own height.
        float pos = target.transform.position.x;
        Vector3 newPos = gameObject.transform.position;

        newPos.x = pos;
        gameObject.transform.position = newPos;
        pos = target.transform.position.z;
        newPos = gameObject.transform.position;

        newPos.z = pos;
        gameObject.transform.position = newPos;
        // Each flagged Euler angle of the target is copied alone, so the others stay this object's
        // own.
        if (CopyRotationX) {
            pos = target.transform.rotation.eulerAngles.x;
            Quaternion rotat = gameObject.transform.rotation;

            rotat.eulerAngles = new Vector3(pos, rotat.eulerAngles.y, rotat.eulerAngles.z);
            gameObject.transform.rotation = rotat;
        }

        if (CopyRotationY) {
            pos = target.transform.rotation.eulerAngles.y;
            Quaternion rotat = gameObject.transform.rotation;

            rotat.eulerAngles = new Vector3(rotat.eulerAngles.x, pos, rotat.eulerAngles.z);
            gameObject.transform.rotation = rotat;
        }

        if (CopyRotationZ) {
            pos = target.transform.rotation.eulerAngles.z;
            Quaternion rotat = gameObject.transform.rotation;

            rotat.eulerAngles = new Vector3(rotat.eulerAngles.x, rotat.eulerAngles.y, pos);
            gameObject.transform.rotation = rotat;
        }
    }
}
