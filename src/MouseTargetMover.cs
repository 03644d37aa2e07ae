using UnityEngine;

[System.Serializable]
public class MouseTargetMover : MonoBehaviour
{
    public int smooth;

    private Vector3 targetPosition;

    public virtual void Start()
    {
        targetPosition = transform.position;
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0)==true) {

            // Clicks are projected onto a flat plane at the object's height, not onto the ground
            // mesh.
            Plane pl = new Plane(Vector3.up, transform.position);

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            float hitdist = 0;

            if (pl.Raycast(ray, out hitdist)) {

                Vector3 targetPoint = ray.GetPoint(hitdist);

                targetPosition = ray.GetPoint(hitdist);

                Quaternion targetRotation = Quaternion.LookRotation(targetPoint - transform.position);

                transform.rotation = targetRotation;
            }
        }

        // targetPosition starts at the object's own position, so before the first click it stays.
        transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * smooth);

        RaycastHit hit;

        // Ray starts 0.25 below the center so it hits the ground under the object and not its own
        // collider.
        Vector3 rayPos = new Vector3(transform.position.x, transform.position.y - 0.25f, transform.position.z);

        // Tilts up onto the ground normal, keeping the facing set on click.
        if (Physics.Raycast(rayPos, -transform.up, out hit)) transform.rotation = Quaternion.FromToRotation(transform.up, hit.normal) * transform.rotation;
    }
}
