/*
 * Keeps this object's up axis pointing away from planet each frame and, while Fire1 is held, drags
 * the object toward the point under the mouse. Its forward axis is set perpendicular to both that
 * up and its current right axis.
 */
using UnityEngine;

[System.Serializable]
public class PlanetDragger : MonoBehaviour
{
    public float depth;
    public int moveSpeed;
    public Transform planet;

    public PlanetDragger()
    {
        depth = 5.0f;
    }

    public virtual void Update()
    {
        Vector3 gravityUp = (planet.transform.position - transform.position).normalized;
        Vector3 perpendicular = Vector3.Cross(transform.right, gravityUp);

        transform.rotation = Quaternion.LookRotation(-perpendicular, -gravityUp);

        if (Input.GetButton("Fire1")==true) {

            Vector3 coordinates = Input.mousePosition;
            // depth is how far in front of the camera the mouse position becomes a world point (5
            // by default).
            Vector3 worldCoordinates = Camera.main.ScreenToWorldPoint(new Vector3(coordinates.x, coordinates.y, depth));

            transform.position = Vector3.MoveTowards(transform.position, worldCoordinates, moveSpeed * Time.deltaTime);

            int height = 0;
            Vector3 pos = transform.position;

            // y is reset to 0 after every drag step, so dragging stays in that plane.
            pos.y = height;
            transform.position = pos;
        }
    }
}
