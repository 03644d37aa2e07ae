/*
 * Player attack area acting in two stages on colliders tagged Enemy. The first hit stuns an Anemy
 * by setting BreakTheDefence and exposto. A later hit while it is still stunned sets vida to 0 and
 * adds one to a ComboHit count kept in PlayerPrefs.
 */
using System;
using UnityEngine;

[Serializable]
public class AreaHitPlayer : MonoBehaviour
{
	public Transform follow;
	public GameObject obj;
	public int atkdano;
	public GameObject HitEffect;
	public int attackRadius;
	public LayerMask layer;
	public float tim;
	public float timedur;
	public int ComboHit;
	public bool destruir;

	public virtual void Start()
	{
		// Turns off physics collisions between these two layers for the whole scene, not only for
		// this object.
		Physics.IgnoreLayerCollision(11, 8);
	}

	public virtual void FixedUpdate()
	{
		// Reloads the stored count each physics step, so increments saved by other hit objects are
		// included before this one adds to it.
		ComboHit = PlayerPrefs.GetInt("ComboHit");
	}

	public virtual void Update()
	{
		var colliders = Physics.OverlapSphere(transform.position, attackRadius, layer);
		for (int k = 0; k < colliders.Length; k++)
		{
			obj = colliders[k].gameObject;
			tim += Time.deltaTime;
			if (colliders[k].tag == "Enemy")
			{
				if (tim > timedur)
				{
					var enemy = (Anemy)obj.GetComponent(typeof(Anemy));
					// Shrinks the sphere to a point, so later frames only find colliders at this
					// exact position.
					attackRadius = 0;
					if (!enemy.BreakTheDefence)
					{
						enemy.exposto = enemy.cooldown;
						tim = 0;
						obj.rigidbody.velocity = obj.transform.forward * -10f;
						enemy.BreakTheDefence = true;
						Instantiate(HitEffect, colliders[k].transform.position, transform.rotation);
					}
					else
					{
						// A finishing hit needs exposto below 4; with the default cooldown of 5,
						// at least one second of stun must have passed.
						if (enemy.exposto < 4)
						{
							tim = 0;
							obj.rigidbody.velocity = obj.transform.forward * -10f;
							enemy.vida = 0;
							ComboHit++;
							PlayerPrefs.SetInt("ComboHit", ComboHit);
							Instantiate(HitEffect, colliders[k].transform.position, transform.rotation);
						}
					}
				}
			}
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
	}

	public virtual void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, attackRadius);
	}
}
