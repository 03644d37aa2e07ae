using UnityEngine;

[System.Serializable]
public class ParentiadorSemY : MonoBehaviour
{
    public Transform target;

    public bool CopyRotationX;
    public bool CopyRotationY;
    public bool CopyRotationZ;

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
            Vector3 rotat = gameObject.transform.rotation.eulerAngles;

            rotat.x = pos;
            gameObject.transform.rotation = Quaternion.Euler(rotat);
        }

        if (CopyRotationY) {
            pos = target.transform.rotation.eulerAngles.y;
            Vector3 rotat = gameObject.transform.rotation.eulerAngles;

            rotat.y = pos;
            gameObject.transform.rotation = Quaternion.Euler(rotat);
        }

        if (CopyRotationZ) {
            pos = target.transform.rotation.eulerAngles.z;
            Vector3 rotat = gameObject.transform.rotation.eulerAngles;

            rotat.z = pos;
            gameObject.transform.rotation = Quaternion.Euler(rotat);
        }
    }
}
