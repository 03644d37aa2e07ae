/*
 * Drives an enemy with the same loop as EnemyBig (stun, walk, detect, chase with stop and go
 * thresholds, cooldown attacks, coin drop on death), but it switches between Magico and Normal
 * modes by itself. Each attack coroutine draws trocardemodo at random. After detection, Update
 * turns that value into the two mode flags every frame, so the mode used for the next attack is a
 * fresh coin flip. Both modes play SaintAnim2 while attacking and spawn a single projectile.
 * Walking plays andar_001 at double speed.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyGio : MonoBehaviour
{
    /// <summary>
    /// Set in the chase blocks after the attack checks, so each attack check uses the previous
    /// frame's distance.
    /// </summary>
    public float destinationDistance;
    public Vector3 destinationPosition;
    /// <summary>
    /// 10 means walking and 0 means stopped. Only these two values switch the walk animation and
    /// bugMovimento.
    /// </summary>
    public float moveSpeed = 10f;
    private Vector3 dir;
    private Vector3 dirFull;
    public Transform target;
    public int rotationSpeed = 3;
    public Transform myTransform;
    public float MaxdistanceMagic;
    public float mindistanceMagic;
    public float MaxdistanceNormal;
    public float mindistanceNormal;
    public bool marcado;
    public Transform inimigomarcado;
    public int DetectionRadius;
    public LayerMask layer;
    public bool irplayer;
    /// <summary>
    /// 0 means ready. The coroutines set it to cooldown, and it counts down only while a player is
    /// marked and the enemy is not stunned.
    /// </summary>
    public float attackTimer;
    public float cooldown = 5f;
    public GameObject atktarget;
    public GameObject atk;
    public GameObject atkperto;
    public int vida;
    public GameObject barradevida;
    public GameObject barradevidab;
    public bool Magico;
    public bool Normal;
    public bool atkanim;
    public bool BreakTheDefence;
    public float exposto;
    public GameObject confuse;
    public GameObject fumaca;
    public GameObject fumaca1;
    public GameObject bugMovimento;
    public GameObject[] EspCoinPrefabs;
    /// <summary>
    /// 1 selects Normal and any other value selects Magico, so the default 0 starts the enemy in
    /// Magico mode.
    /// </summary>
    public int trocardemodo;

    public virtual void Awake()
    {
        myTransform = transform;
    }

    public virtual void Start()
    {
        // Throws if no object tagged "Player" exists, because FindGameObjectWithTag then returns
        // null.
        target = GameObject.FindGameObjectWithTag("Player").transform;
        Quaternion rotation = transform.rotation;
        // Writes a random quaternion's y component directly into the rotation so the starting
        // facing varies.
        rotation.y = UnityEngine.Random.rotation.y;
        transform.rotation = rotation;
    }

    public virtual void Update()
    {
        // The stun zeroes speed and counts exposto down to 0, where BreakTheDefence clears. For
        // example, exposto 1.5 lasts about 90 frames at 60 fps.
        if (BreakTheDefence)
        {
            confuse.active = true;
            moveSpeed = 0;
            if (exposto > 0) exposto -= Time.deltaTime;
            if (exposto < 0) exposto = 0;
            if (exposto == 0) BreakTheDefence = false;
        }
        else confuse.active = false;
        // With moveSpeed 10 and a 0.02 s frame, the enemy advances 0.2 units along its forward
        // direction.
        transform.position += transform.forward * (moveSpeed * Time.deltaTime);
        if (inimigomarcado == null) irplayer = false;
        if (moveSpeed == 10)
        {
            bugMovimento.active = true;
            animation.Play("andar_001");
            animation["andar_001"].speed = 2;
        }

        if (moveSpeed == 0) bugMovimento.active = false;
        // These lines only matter for the first frame's checks; from then on the trocardemodo
        // block below sets both flags.
        if (Magico) Normal = false;
        if (Normal) Magico = false;
        if (vida < 0) vida = 0;
        if (vida == 0)
        {
            Instantiate(fumaca, transform.position, transform.rotation);
            Instantiate(fumaca1, transform.position, transform.rotation);
            Coin();
            // Destroy is deferred to the end of the frame, so the rest of this Update still
            // executes.
            Destroy(gameObject);
        }

        if (Magico)
        {
            if (atkanim)
            {
                animation.CrossFade("SaintAnim2");
                animation["SaintAnim2"].speed = 1;
            }

            if (!BreakTheDefence && irplayer)
            {
                if (destinationDistance < mindistanceMagic && attackTimer == 0)
                {
                    // @Disparando
                    StartCoroutine(Ataque());
                }

                // The cooldown only advances while a player is marked and the enemy is not
                // stunned. For example, cooldown 5 means 5 s of tracking between attacks.
                if (attackTimer > 0) attackTimer -= Time.deltaTime;
                if (attackTimer < 0) attackTimer = 0;
            }
        }

        if (Normal)
        {
            if (atkanim)
            {
                animation.CrossFade("SaintAnim2");
                animation["SaintAnim2"].speed = 1;
            }

            if (!BreakTheDefence && irplayer)
            {
                if (destinationDistance < mindistanceNormal && attackTimer == 0)
                {
                    // @Disparando
                    StartCoroutine(Ataqueperto());
                }

                if (attackTimer > 0) attackTimer -= Time.deltaTime;
                if (attackTimer < 0) attackTimer = 0;
            }
        }

        // If several colliders tagged "Player" are found, the last one in the array becomes the
        // mark.
        Collider[] objectsAroundMe = Physics.OverlapSphere(transform.position, DetectionRadius, layer);
        for (int i = 0; i < objectsAroundMe.Length; i++)
        {
            if (objectsAroundMe[i].tag == "Player")
            {
                irplayer = true;
                inimigomarcado = objectsAroundMe[i].transform;
            }
        }

        // Applied after detection and before the chase logic, so a mode drawn by an attack takes
        // effect in this frame's chase and the next frame's attack check. This overrides any
        // Magico or Normal values set in the inspector.
        if (trocardemodo == 1)
        {
            // @Normal
            Normal = true;
            Magico = false;
        }
        else
        {
            // @Magico
            Normal = false;
            Magico = true;
        }

        if (Magico && irplayer)
        {
            destinationPosition = inimigomarcado.transform.position;
            destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
            dir = destinationPosition - myTransform.position;
            // The turn aims at target while distance uses the marked transform, turning a
            // deltaTime fraction of the way each frame.
            Quaternion targetedRotation = Quaternion.LookRotation(target.transform.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetedRotation, Time.deltaTime);
            // Between mindistanceMagic and MaxdistanceMagic the speed is left as it was, so with
            // min 4 and Max 7 the enemy stops under 4 and resumes only past 7.
            if (destinationDistance < mindistanceMagic)
            {
                // @Deteneruse
                moveSpeed = 0;
            }

            if (destinationDistance > MaxdistanceMagic)
            {
                // @Mover
                moveSpeed = 10;
            }

            if (destinationDistance > 50) inimigomarcado = null;
        }

        if (Normal && irplayer)
        {
            destinationPosition = inimigomarcado.transform.position;
            destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
            dir = destinationPosition - myTransform.position;
            Quaternion targetedRotationNormal = Quaternion.LookRotation(target.transform.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetedRotationNormal, Time.deltaTime);
            if (destinationDistance < mindistanceNormal)
            {
                // @Deteneruse
                moveSpeed = 0;
            }

            if (destinationDistance > MaxdistanceNormal)
            {
                // @Mover
                moveSpeed = 10;
            }

            if (destinationDistance > 50) inimigomarcado = null;
        }
    }

    public virtual System.Collections.IEnumerator Ataque()
    {
        // Random.Range(1, 3) on ints returns 1 or 2 with equal chance, so the next mode is Normal
        // or Magico independent of the current one.
        trocardemodo = UnityEngine.Random.Range(1, 3);
        attackTimer = cooldown;
        atkanim = true;
        yield return new WaitForSeconds(1);
        // atkanim stays true for the 1 s wait so Update keeps crossfading to SaintAnim2 until the
        // projectile spawns.
        GameObject clone = (GameObject)Instantiate(atk, atktarget.transform.position, transform.rotation);
        atkanim = false;
    }

    public virtual System.Collections.IEnumerator Ataqueperto()
    {
        trocardemodo = UnityEngine.Random.Range(1, 3);
        attackTimer = cooldown;
        atkanim = true;
        yield return new WaitForSeconds(1);
        GameObject clone = (GameObject)Instantiate(atkperto, atktarget.transform.position, transform.rotation);
        atkanim = false;
    }

    public virtual void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, DetectionRadius);
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
    }

    public virtual void Coin()
    {
        // The int overload excludes the upper bound, so every prefab index can be chosen. An empty
        // array would throw.
        GameObject coinGo = EspCoinPrefabs[UnityEngine.Random.Range(0, EspCoinPrefabs.Length)];
        Instantiate(coinGo, transform.position, transform.rotation);
    }
}
