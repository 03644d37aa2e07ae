/*
 * Drives one enemy each frame. It moves along its facing at moveSpeed and scans a sphere of
 * attackRadius on layer for a collider tagged Player. When it finds one it turns toward target
 * and, in the Magico or Normal mode, starts a timed attack coroutine once it is close enough and
 * attackTimer has run out. Ataque and Ataqueperto set attackTimer to cooldown and raise atkanim,
 * which Update reads to play the attack animation, then spawn a prefab at atktarget after one
 * second. Other scripts set BreakTheDefence, exposto and vida; when vida reaches zero, Update
 * spawns smoke, drops a coin and destroys the object.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Anemy : MonoBehaviour
{
	/// <summary>
	/// Distance to inimigomarcado, refreshed only while irplayer is set and compared with the
	/// minimum and maximum distances of the active mode.
	/// </summary>
	public float destinationDistance;
	public Vector3 destinationPosition;
	/// <summary>
	/// Doubles as a state signal: exactly 10 plays the walk animation and exactly 0 hides
	/// bugMovimento, and the Normal branch writes only these two values.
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
	public int attackRadius;
	public LayerMask layer;
	public bool irplayer;
	/// <summary>
	/// Seconds left before another attack may start; an attack starts only when this is exactly 0,
	/// so Update clamps it to 0 after counting down.
	/// </summary>
	public float attackTimer;
	public float cooldown = 5f;
	public GameObject atktarget;
	public GameObject atk;
	public GameObject atkperto;
	public int vida;
	public GameObject barradevida;
	public GameObject barradevidab;
	/// <summary>
	/// Mode flags; Update clears Normal whenever Magico is set, so if both are set Magico wins.
	/// </summary>
	public bool Magico;
	public bool Normal;
	public bool atkanim;
	public bool BreakTheDefence;
	/// <summary>
	/// Seconds of stun left while BreakTheDefence holds; Update counts it down to exactly 0 and
	/// then clears the flag.
	/// </summary>
	public float exposto;
	public GameObject confuse;
	public GameObject raiva;
	public GameObject fumaca;
	public GameObject fumaca1;
	public GameObject bugMovimento;
	public GameObject[] EspCoinPrefabs;

	public virtual void Awake()
	{
		myTransform = transform;
	}

	public virtual void Start()
	{
		target = GameObject.FindGameObjectWithTag("Player").transform;
		// Gives each enemy a random facing by replacing only the y component of its rotation
		// quaternion with that of a random rotation.
		var randomY = UnityEngine.Random.rotation.y;
		var rotation = transform.rotation;
		rotation.y = randomY;
		transform.rotation = rotation;
		raiva.active = false;
	}

	public virtual void Update()
	{
		// While stunned, speed is forced to 0, so the forward move below does nothing; exposto 5
		// reaches 0 after five seconds, which clears BreakTheDefence.
		if (BreakTheDefence)
		{
			confuse.active = true;
			moveSpeed = 0;
			if (exposto > 0)
			{
				exposto -= Time.deltaTime;
			}
			if (exposto < 0)
			{
				exposto = 0;
			}
			if (exposto == 0)
			{
				BreakTheDefence = false;
			}
		}
		else
		{
			confuse.active = false;
		}
		transform.position += transform.forward * (moveSpeed * Time.deltaTime);
		if (inimigomarcado == null)
		{
			irplayer = false;
		}
		if (moveSpeed == 10)
		{
			bugMovimento.active = true;
			animation.Play("AndarHollAnim");
			animation["AndarHollAnim"].speed = 1f;
		}
		if (moveSpeed == 0)
		{
			bugMovimento.active = false;
		}
		if (Magico)
		{
			Normal = false;
		}
		if (Normal)
		{
			Magico = false;
		}
		// Clamping lets the == 0 check catch overkill: vida 3 hit for 5 becomes -2, then 0, in the
		// same frame.
		if (vida < 0)
		{
			vida = 0;
		}
		if (vida == 0)
		{
			// Destroy takes effect at the end of the frame, so the rest of this Update still runs.
			Instantiate(fumaca, transform.position, transform.rotation);
			Instantiate(fumaca1, transform.position, transform.rotation);
			Coin();
			Destroy(gameObject);
		}
		if (Magico)
		{
			if (atkanim)
			{
				animation.CrossFade("AtaqueMagicoHollAnim");
				animation["AtaqueMagicoHollAnim"].speed = 3f;
			}
			if (!BreakTheDefence)
			{
				// The timer counts down only while chasing, so a cooldown started earlier freezes
				// once irplayer is cleared.
				if (irplayer)
				{
					if (destinationDistance < mindistanceMagic)
					{
						if (attackTimer == 0)
						{
							// Ataque sets attackTimer to cooldown at once, which stops this check
							// from starting a second coroutine on the next frame.
							StartCoroutine(Ataque());
						}
					}
					if (attackTimer > 0)
					{
						attackTimer -= Time.deltaTime;
					}
					if (attackTimer < 0)
					{
						attackTimer = 0;
					}
				}
			}
		}
		if (Normal)
		{
			if (atkanim)
			{
				animation.CrossFade("AtaqueHollAnim");
				animation["AtaqueHollAnim"].speed = 3f;
			}
			if (!BreakTheDefence)
			{
				if (irplayer)
				{
					if (destinationDistance < mindistanceNormal)
					{
						if (attackTimer == 0)
						{
							StartCoroutine(Ataqueperto());
						}
					}
					if (attackTimer > 0)
					{
						attackTimer -= Time.deltaTime;
					}
					if (attackTimer < 0)
					{
						attackTimer = 0;
					}
				}
			}
		}
		var colliders = Physics.OverlapSphere(transform.position, attackRadius, layer);
		for (int k = 0; k < colliders.Length; k++)
		{
			if (colliders[k].tag == "Player")
			{
				irplayer = true;
				inimigomarcado = colliders[k].transform;
			}
			// For a magic enemy the turn runs once per collider found, so several colliders turn
			// it further in one frame.
			if (Magico)
			{
				if (irplayer)
				{
					destinationPosition = inimigomarcado.transform.position;
					destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
					dir = destinationPosition - myTransform.position;
					// Distances use inimigomarcado, but the facing turns toward target, the Player
					// object found in Start.
					var lookRotation = Quaternion.LookRotation(target.transform.position - transform.position);
					// Slerp with t = Time.deltaTime covers a fixed fraction of the remaining angle
					// each frame, about 1/60 at 60 frames per second, so the turn eases in.
					transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime);
					raiva.active = true;
				}
			}
		}
		// A magic enemy drops its mark once nothing is left inside the sphere.
		if (Magico && colliders.Length == 0)
		{
			inimigomarcado = null;
			raiva.active = false;
		}
		// Stops inside mindistanceNormal and walks again beyond MaxdistanceNormal; between the two
		// it keeps its last speed.
		if (Normal)
		{
			if (irplayer)
			{
				destinationPosition = inimigomarcado.transform.position;
				destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
				dir = destinationPosition - myTransform.position;
				var normalLookRotation = Quaternion.LookRotation(target.transform.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, normalLookRotation, Time.deltaTime);
				if (destinationDistance < mindistanceNormal)
				{
					moveSpeed = 0;
				}
				if (destinationDistance > MaxdistanceNormal)
				{
					moveSpeed = 10;
				}
				raiva.active = true;
				// Dropping the mark past 20 units lets the null check near the top clear irplayer
				// on the next frame.
				if (destinationDistance > 20)
				{
					inimigomarcado = null;
					raiva.active = false;
				}
			}
		}
	}

	/// <summary>
	/// Sets the cooldown first so Update will not start this again, holds atkanim for one second of
	/// animation, then spawns atk at atktarget with the enemy's rotation.
	/// </summary>
	public virtual IEnumerator Ataque()
	{
		attackTimer = cooldown;
		atkanim = true;
		yield return new WaitForSeconds(1);
		var clone = (GameObject)Instantiate(atk, atktarget.transform.position, transform.rotation);
		atkanim = false;
	}

	/// <summary>
	/// Same sequence as Ataque, but spawns atkperto; the Normal mode starts it.
	/// </summary>
	public virtual IEnumerator Ataqueperto()
	{
		attackTimer = cooldown;
		atkanim = true;
		yield return new WaitForSeconds(1);
		var clone = (GameObject)Instantiate(atkperto, atktarget.transform.position, transform.rotation);
		atkanim = false;
	}

	public virtual void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, attackRadius);
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
	}

	public virtual void Coin()
	{
		// Random.Range with int arguments excludes the upper bound, so each prefab has an equal
		// chance; an empty array throws here.
		var coinPrefab = EspCoinPrefabs[UnityEngine.Random.Range(0, EspCoinPrefabs.Length)];
		Instantiate(coinPrefab, transform.position, transform.rotation);
	}
}
