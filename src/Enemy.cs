/*
 * A Unity enemy that always moves along its own forward axis and steers only by turning toward a
 * direction `dir` rebuilt every frame. `Update` runs in a fixed order. It advances the enemy,
 * clamps `vida` and destroys the enemy at zero, and runs the attack timer. It then scans for
 * "Player" or "Aliado" colliders and picks a destination: the marked collider while it is within
 * range, otherwise the "Player"-tagged `target` found in `Start`. Finally it bends `dir` away from
 * "Obstacles" with three raycasts and rotates. Attacks are coroutines that set `attackTimer`, wait
 * one second and spawn a prefab at `atktarget`.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Enemy : MonoBehaviour
{
	public float destinationDistance;

	public Vector3 destinationPosition;

	public float moveSpeed;

	private Vector3 dir;

	private Vector3 dirFull;

	public Transform target;

	public int rotationSpeed;

	public Transform myTransform;

	public float MaxdistanceMagic;

	public float mindistanceMagic;

	public float MaxdistanceNormal;

	public float mindistanceNormal;

	public bool marcado;

	public Transform inimigomarcado;

	public int DetectionRadius;

	public LayerMask layer;

	public bool irtorre;

	public bool irplayer;

	public float attackTimer;

	public float cooldown;

	public GameObject atktarget;

	public GameObject atk;

	public GameObject atkperto;

	public int vida;

	public GameObject barradevida;

	public GameObject barradevidab;

	public bool Magico;

	public bool Normal;

	public bool atkanim;

	/// <summary>
	/// These are only defaults, because values saved on the component in a scene or prefab replace
	/// them after construction.
	/// </summary>
	public Enemy()
	{
		moveSpeed = 10f;
		rotationSpeed = 3;
		cooldown = 5f;
	}

	public virtual void Awake()
	{
		myTransform = transform;
	}

	public virtual void Start()
	{
		target = GameObject.FindGameObjectWithTag("Player").transform;
		// This copies the raw `y` component of a random unit quaternion, in the range -1..1, into
		// the rotation's quaternion `y`; it is not an angle in degrees.
		float y = UnityEngine.Random.rotation.y;
		Quaternion rotation = transform.rotation;
		rotation.y = y;
		transform.rotation = rotation;
	}

	public virtual void Update()
	{
		transform.position += transform.forward * (moveSpeed * Time.deltaTime);
		if (inimigomarcado == null)
		{
			irplayer = false;
		}
		// If both flags are set, `Magico` wins, because `Normal` is cleared first.
		if (Magico)
		{
			Normal = false;
		}
		if (Normal)
		{
			Magico = false;
		}
		if (vida < 0)
		{
			vida = 0;
		}
		// `Destroy` takes effect at the end of the frame, so the rest of this `Update` still runs.
		if (vida == 0)
		{
			Destroy(gameObject);
		}
		if (Magico)
		{
			// `destinationDistance` here is still the value from the previous frame, since it is
			// recomputed further down. At 0 the coroutine sets `attackTimer` to `cooldown`. The
			// timer then counts down only while this branch stays active and is clamped to 0 so
			// the exact `== 0f` test can fire again. With a cooldown of 5, an attack happens about
			// every 5 seconds spent in range.
			if (irplayer && destinationDistance < mindistanceMagic)
			{
				if (attackTimer == 0f)
				{
					StartCoroutine(Ataque());
				}
				if (attackTimer > 0f)
				{
					attackTimer -= Time.deltaTime;
				}
				if (attackTimer < 0f)
				{
					attackTimer = 0f;
				}
			}
			if (irtorre && destinationDistance < mindistanceMagic)
			{
				if (attackTimer == 0f)
				{
					StartCoroutine(Ataque());
				}
				if (attackTimer > 0f)
				{
					attackTimer -= Time.deltaTime;
				}
				if (attackTimer < 0f)
				{
					attackTimer = 0f;
				}
			}
		}
		if (Normal)
		{
			if (irplayer && destinationDistance < mindistanceNormal)
			{
				if (attackTimer == 0f)
				{
					StartCoroutine(Ataque());
				}
				if (attackTimer > 0f)
				{
					attackTimer -= Time.deltaTime;
				}
				if (attackTimer < 0f)
				{
					attackTimer = 0f;
				}
			}
			if (irtorre && destinationDistance < mindistanceNormal)
			{
				if (attackTimer == 0f)
				{
					// Near `target`, `Normal` enemies spawn `atkperto`, while every other case
					// spawns `atk`.
					StartCoroutine(Ataqueperto());
				}
				if (attackTimer > 0f)
				{
					attackTimer -= Time.deltaTime;
				}
				if (attackTimer < 0f)
				{
					attackTimer = 0f;
				}
			}
		}
		// Only colliders on `layer` count. When several match, the last one in the array becomes
		// `inimigomarcado`.
		Collider[] objectsAroundMe = Physics.OverlapSphere(transform.position, DetectionRadius, layer);
		int i = 0;
		while (i < objectsAroundMe.Length)
		{
			if (objectsAroundMe[i].tag == "Player")
			{
				irplayer = true;
				inimigomarcado = objectsAroundMe[i].transform;
			}
			if (objectsAroundMe[i].tag == "Aliado")
			{
				irplayer = true;
				inimigomarcado = objectsAroundMe[i].transform;
			}
			i++;
		}
		if (Magico)
		{
			if (irplayer)
			{
				irtorre = false;
				destinationPosition = inimigomarcado.transform.position;
				destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
				dir = destinationPosition - myTransform.position;
				// Past the maximum range the enemy gives up the marked collider. The `irtorre`
				// block below then clears `irplayer` and retargets `target`.
				if (destinationDistance > MaxdistanceMagic)
				{
					irtorre = true;
				}
			}
			if (irtorre)
			{
				moveSpeed = 10;
				irplayer = false;
				destinationPosition = target.transform.position;
				destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
				dir = destinationPosition - myTransform.position;
			}
			if (irplayer && destinationDistance > mindistanceMagic && destinationDistance < MaxdistanceMagic)
			{
				moveSpeed = 10;
			}
		}
		if (Normal)
		{
			if (irplayer)
			{
				irtorre = false;
				destinationPosition = inimigomarcado.transform.position;
				destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
				dir = destinationPosition - myTransform.position;
				if (destinationDistance > MaxdistanceNormal)
				{
					irtorre = true;
				}
			}
			if (irtorre)
			{
				moveSpeed = 10;
				irplayer = false;
				destinationPosition = target.transform.position;
				destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
				dir = destinationPosition - myTransform.position;
			}
			if (irplayer && destinationDistance > mindistanceNormal && destinationDistance < MaxdistanceNormal)
			{
				moveSpeed = 10;
			}
		}
		RaycastHit hitInfo = default(RaycastHit);
		// The offsets are in world X, not local, so the side rays stay 2 units left and right on
		// the world axis whatever the facing. Each ray is 20 units long.
		Vector3 origin = transform.position + new Vector3(-2f, 1f, 0f);
		Vector3 origin2 = transform.position + new Vector3(2f, 1f, 0f);
		Vector3 origin3 = transform.position + new Vector3(0f, 1f, 0f);
		// Each ray overwrites `irtorre`, so the right-hand ray from `origin2` decides its value
		// for the next frame. Every obstacle hit adds its surface normal times 20 to `dir`,
		// pushing the heading away.
		if (Physics.Raycast(origin3, transform.forward, out hitInfo, 20f) && hitInfo.transform.tag == "Obstacles")
		{
			irtorre = false;
			if (hitInfo.transform != transform)
			{
				Debug.DrawLine(origin3, hitInfo.point, Color.white);
				dir += hitInfo.normal * 20f;
			}
		}
		else
		{
			irtorre = true;
		}
		if (Physics.Raycast(origin, transform.forward, out hitInfo, 20f) && hitInfo.transform.tag == "Obstacles")
		{
			irtorre = false;
			if (hitInfo.transform != transform)
			{
				Debug.DrawLine(origin, hitInfo.point, Color.red);
				dir += hitInfo.normal * 20f;
			}
		}
		else
		{
			irtorre = true;
		}
		if (Physics.Raycast(origin2, transform.forward, out hitInfo, 20f) && hitInfo.transform.tag == "Obstacles")
		{
			irtorre = false;
			if (hitInfo.transform != transform)
			{
				Debug.DrawLine(origin2, hitInfo.point, Color.green);
				Debug.Log("Hit");
				dir += hitInfo.normal * 20f;
			}
		}
		else
		{
			irtorre = true;
		}
		Quaternion to = Quaternion.LookRotation(dir);
		// Using `Time.deltaTime` as the Slerp fraction turns the enemy a share of the remaining
		// angle each frame. At 60 fps that is about 1/60 of the gap, so it eases in rather than
		// turning at a fixed rate.
		transform.rotation = Quaternion.Slerp(transform.rotation, to, Time.deltaTime);
	}

	public virtual IEnumerator Ataque()
	{
		// The timer is set before the wait, so `Update` sees a nonzero timer and starts no second
		// attack during that second.
		attackTimer = cooldown;
		atkanim = true;
		yield return new WaitForSeconds(1);
		GameObject clone = (GameObject)Instantiate(atk, atktarget.transform.position, transform.rotation);
		atkanim = false;
	}

	public virtual IEnumerator Ataqueperto()
	{
		attackTimer = cooldown;
		atkanim = true;
		yield return new WaitForSeconds(1);
		GameObject clone = (GameObject)Instantiate(atkperto, atktarget.transform.position, transform.rotation);
		atkanim = false;
	}

	public virtual void OnDrawGizmosSelected()
	{
		// Editor-only aid that shows `DetectionRadius` while the object is selected.
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, DetectionRadius);
	}
}
