/*
 * Drives an enemy that walks forward, detects a collider tagged "Player" within DetectionRadius,
 * turns toward the player and attacks on a cooldown. In Magico mode the attack is a three-part
 * ranged volley; in Normal mode it is a close strike. Each frame Update runs in order: stun
 * countdown, movement, death check, attack start, detection, then the distance rules that stop or
 * restart walking. The attack coroutines set attackTimer and atkanim, which Update reads to play
 * the attack animation and count the cooldown down. At vida 0 the enemy spawns two smoke prefabs
 * and one random coin prefab, then destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyBig : MonoBehaviour
{
    /// <summary>
    /// Set in the chase blocks near the end of Update, so the attack checks earlier in Update see
    /// the previous frame's distance.
    /// </summary>
    public float destinationDistance;
    public Vector3 destinationPosition;
    /// <summary>
    /// Acts as both speed and state: 10 means walking and plays the walk animation, 0 means
    /// stopped, and other values trigger neither branch.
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
    /// 0 means an attack is ready. The coroutines set it to cooldown, and it counts down only while
    /// a player is marked and the enemy is not stunned.
    /// </summary>
    public float attackTimer;
    public float cooldown = 5f;
    public GameObject atktarget;
    public GameObject atktarget2;
    public GameObject atktarget3;
    public GameObject atk;
    public GameObject atkperto;
    public GameObject atk1;
    public int vida;
    public GameObject barradevida;
    public GameObject barradevidab;
    public bool Magico;
    public bool Normal;
    public bool atkanim;
    public bool BreakTheDefence;
    /// <summary>
    /// Seconds of stun left while BreakTheDefence is set.
    /// </summary>
    public float exposto;
    public GameObject confuse;
    public GameObject fumaca;
    public GameObject fumaca1;
    public GameObject bugMovimento;
    public GameObject handtrail;
    public GameObject[] EspCoinPrefabs;

    public virtual void Awake()
    {
        myTransform = transform;
    }

    public virtual void Start()
    {
        // Needs an object tagged "Player" in the scene. Otherwise FindGameObjectWithTag returns
        // null and reading .transform throws.
        target = GameObject.FindGameObjectWithTag("Player").transform;
        Quaternion rotation = transform.rotation;
        // Copies the y component of a random quaternion straight into the current rotation's y
        // component, not as an Euler angle, so the starting heading varies.
        rotation.y = UnityEngine.Random.rotation.y;
        transform.rotation = rotation;
        handtrail.active = false;
    }

    public virtual void Update()
    {
        // While stunned, the confuse object is shown and speed is zeroed. exposto counts down, is
        // clamped at 0, and then ends the stun. For example, exposto 2 at 60 fps lasts about 120
        // frames.
        if (BreakTheDefence)
        {
            confuse.active = true;
            moveSpeed = 0;
            if (exposto > 0) exposto -= Time.deltaTime;
            if (exposto < 0) exposto = 0;
            if (exposto == 0) BreakTheDefence = false;
        }
        else confuse.active = false;
        // Moves along the facing direction each frame; with moveSpeed 10 and a 0.02 s frame, that
        // is 0.2 units.
        transform.position += transform.forward * (moveSpeed * Time.deltaTime);
        // Once the mark is cleared beyond 50 units, pursuit stops here, unless the detection pass
        // below marks the player again in the same frame.
        if (inimigomarcado == null) irplayer = false;
        if (moveSpeed == 10)
        {
            bugMovimento.active = true;
            animation.Play("AndarHollAnim");
            animation["AndarHollAnim"].speed = 1;
        }

        if (moveSpeed == 0) bugMovimento.active = false;
        // If both flags are set, Magico wins because it is checked first.
        if (Magico) Normal = false;
        if (Normal) Magico = false;
        if (vida < 0) vida = 0;
        // Destroy takes effect at the end of the frame, so the rest of this Update still runs
        // after the coin spawns.
        if (vida == 0)
        {
            Instantiate(fumaca, transform.position, transform.rotation);
            Instantiate(fumaca1, transform.position, transform.rotation);
            Coin();
            Destroy(gameObject);
        }

        if (Magico)
        {
            if (atkanim)
            {
                animation.CrossFade("AtaqueMagicoHollAnim_002");
                animation["AtaqueMagicoHollAnim_002"].speed = 1.5f;
            }

            if (!BreakTheDefence && irplayer)
            {
                // An attack starts only inside the minimum range with the cooldown at 0. Setting
                // attackTimer at the start of the coroutine is what keeps the next frame from
                // starting a second one.
                if (destinationDistance < mindistanceMagic && attackTimer == 0)
                {
                    // @Disparando
                    StartCoroutine(Ataque());
                }

                // The cooldown counts down only in this branch, so time spent without a marked
                // player does not shorten it. For example, cooldown 5 needs 5 s of tracking before
                // the next attack.
                if (attackTimer > 0) attackTimer -= Time.deltaTime;
                if (attackTimer < 0) attackTimer = 0;
            }
        }

        if (Normal)
        {
            if (atkanim)
            {
                animation.CrossFade("AtaqueHollAnim_001");
                animation["AtaqueHollAnim_001"].speed = 1.5f;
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

        // If several colliders tagged "Player" fall within the radius, the last one in the array
        // becomes the mark.
        Collider[] objectsAroundMe = Physics.OverlapSphere(transform.position, DetectionRadius, layer);
        for (int i = 0; i < objectsAroundMe.Length; i++)
        {
            if (objectsAroundMe[i].tag == "Player")
            {
                irplayer = true;
                inimigomarcado = objectsAroundMe[i].transform;
            }
        }

        // Distance is measured to the marked transform, but the turn aims at the target found in
        // Start. A Slerp with t = deltaTime turns only part of the way each frame.
        if (Magico && irplayer)
        {
            destinationPosition = inimigomarcado.transform.position;
            destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
            dir = destinationPosition - myTransform.position;
            Quaternion targetedRotation = Quaternion.LookRotation(target.transform.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetedRotation, Time.deltaTime);
            // Between the two thresholds the speed keeps its last value. With min 5 and Max 8, the
            // enemy stops under 5, walks again only above 8, and between them keeps doing
            // whichever it was doing.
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

            // Both branches release the mark beyond 50 units.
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

    /// <summary>
    /// Ranged volley. After 1 s it fires one atk from atktarget using the body's rotation, then 0.2
    /// s later two more from atktarget2 and atktarget3 using their own rotations. atkanim stays
    /// true for those 1.2 s.
    /// </summary>
    public virtual System.Collections.IEnumerator Ataque()
    {
        attackTimer = cooldown;
        atkanim = true;
        yield return new WaitForSeconds(1);
        GameObject clone1 = (GameObject)Instantiate(atk, atktarget.transform.position, transform.rotation);
        yield return new WaitForSeconds(0.2f);
        GameObject clone2 = (GameObject)Instantiate(atk, atktarget2.transform.position, atktarget2.transform.rotation);
        GameObject clone3 = (GameObject)Instantiate(atk, atktarget3.transform.position, atktarget3.transform.rotation);
        atkanim = false;
    }

    /// <summary>
    /// Close strike. handtrail is shown for 1 s, then atkperto and atk1 both spawn at atktarget.
    /// </summary>
    public virtual System.Collections.IEnumerator Ataqueperto()
    {
        attackTimer = cooldown;
        atkanim = true;
        handtrail.active = true;
        yield return new WaitForSeconds(1);
        GameObject clone = (GameObject)Instantiate(atkperto, atktarget.transform.position, transform.rotation);
        Instantiate(atk1, atktarget.transform.position, transform.rotation);
        atkanim = false;
        handtrail.active = false;
    }

    /// <summary>
    /// Draws the detection sphere in the editor when the object is selected.
    /// </summary>
    public virtual void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, DetectionRadius);
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
    }

    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so any index from 0 to Length-1 can be
    /// picked. The array needs at least one prefab.
    /// </summary>
    public virtual void Coin()
    {
        GameObject coinGo = EspCoinPrefabs[UnityEngine.Random.Range(0, EspCoinPrefabs.Length)];
        Instantiate(coinGo, transform.position, transform.rotation);
    }
}
