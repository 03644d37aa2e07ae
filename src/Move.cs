/*
 * Drives a click-to-move character. While Fire1 is held, the pointer is off the GUI and the
 * character is grounded, a World-tagged hit sets the destination and the facing. Each frame the
 * character steps toward that destination until it is within 3 units. The same Update clamps vida,
 * destroys the object at zero, and counts down attackTimer while attack is set.
 */
using UnityEngine;

[System.Serializable]
public class Move : MonoBehaviour
{
    public Transform myTransform;
    public float destinationDistance;
    public Vector3 destinationPosition;
    public float moveSpeed;
    public bool grouded;
    public bool marcado;
    public Transform inimigomarcado;
    public bool tocandoemGUIs;
    public Vector3 dir;
    public bool novocaminho;
    public int GizmoRadius;
    public LayerMask layer;
    public float attackTimer;
    public float cooldown;
    public GameObject atktarget;
    public bool attack;
    public bool atkanim;
    public bool atkanim2;
    public bool atkanim3;
    public bool atkanim4;
    public int vida;
    public bool ModoDeMira;
    public GameObject Slashobj;
    public bool Skill1b;
    public bool Skill2b;
    public bool Skill3b;
    public float tim3;
    public int MaxVida;

    public Transform planet;

    public GameObject topray;
    public Camera cam;

    public Move()
    {
        cooldown = 5;
    }

    public virtual void Awake()
    {
        animation["andar_001"].layer = 1;
        // MaxVida takes the inspector value of vida at wake, so later healing is capped at the
        // starting health.
        MaxVida = vida;
    }

    public virtual void Start()
    {
        // IgnoreLayerCollision is a global physics setting, so these pairs stay ignored for every
        // object in the scene.
        Physics.IgnoreLayerCollision(8, 9, true);
        Physics.IgnoreLayerCollision(8, 8, true);
        Physics.IgnoreLayerCollision(9, 9, true);
        Physics.IgnoreLayerCollision(8, 10, true);
        Physics.IgnoreLayerCollision(9, 11, true);
    }

    public virtual void Update()
    {
        Physics.IgnoreLayerCollision(1, 3, true);
        Physics.IgnoreLayerCollision(2, 4, true);

        if (vida > MaxVida)vida = MaxVida;
        if (vida < 0)vida = 0;
        // Destroy runs after the clamp, so any damage that takes vida to zero or below removes the
        // object.
        if (vida == 0)Destroy(gameObject);

        if (attack == true) {
            if (attackTimer > 0) attackTimer -= Time.deltaTime;
            // Clamping keeps the last subtraction from leaving the timer negative.
            if (attackTimer < 0) attackTimer = 0;
        }

        if (moveSpeed > 1) {
            animation.Play("andar_001");
            animation["andar_001"].speed = 3;
        }

        float hitdist = 0;

        RaycastHit hit;

        Ray ray = cam.ScreenPointToRay(Input.mousePosition);
        Vector3 target = ray.GetPoint(hitdist);

        // The step uses the distance from the previous frame, since the distance is refreshed only
        // afterward. On the very first frame destinationDistance is 0, so nothing moves. At
        // moveSpeed 15 the character covers 15 units per second.
        if (destinationDistance > 3.0f) myTransform.position = Vector3.MoveTowards(myTransform.position, destinationPosition, moveSpeed * Time.deltaTime);
        destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);

        // Speed is zeroed under 3 units, where moving halts, so the walk clip stops there too.
        if (destinationDistance < 3.0f) {
            moveSpeed = 0;
        }

        if (Input.GetButton("Fire1")==true && tocandoemGUIs==false) {
            marcado = false;
            if (grouded == true) {
                moveSpeed = 15;
                Physics.IgnoreLayerCollision(9, 10, false);

                // Only a hit on a World-tagged object within 20 units sets a new destination.
                // Other clicks still set moveSpeed to 15 but keep the old destination.
                if (Physics.Raycast(ray, out hit, 20) && (hit.transform.tag == "World")) {

                    Debug.DrawLine(hit.point, hit.point + hit.normal, Color.green, 10, false);

                    destinationPosition = hit.point;

                    target = hit.point;

                    // Passing the current up keeps the character's own up axis while it turns to
                    // face the point.
                    myTransform.LookAt(target, transform.up);
                }
            }
        }
    }

    public virtual void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;

        Gizmos.DrawWireSphere(transform.position, GizmoRadius);
    }
}
