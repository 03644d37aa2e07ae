/*
 * Damages a character that enters a sphere and then removes itself. Each frame it checks colliders
 * on layer within attackRadius. For a collider whose name matches one of the spawned characters,
 * once tim exceeds timedur it subtracts atkdano from that character's vida, spawns HitEffect and
 * pushes the body backward along its own forward.
 */
using System;
using UnityEngine;

[Serializable]
public class AreaHitBomb : MonoBehaviour
{
	public Transform follow;
	public GameObject obj;
	public int atkdano;
	public GameObject HitEffect;
	public int attackRadius;
	public LayerMask layer;
	public float tim;
	public float timedur;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		var colliders = Physics.OverlapSphere(transform.position, attackRadius, layer);
		for (int k = 0; k < colliders.Length; k++)
		{
			// Holds the last collider examined this frame.
			obj = colliders[k].gameObject;
			// tim rises once per collider per frame: with two colliders in the sphere it gains
			// twice Time.deltaTime, and with none it does not advance.
			tim += Time.deltaTime;
			// Matching is by instance name, so only objects that carry the (Clone) suffix Unity
			// gives instantiated prefabs are hit.
			if (colliders[k].name == "Zero(Clone)")
			{
				if (tim > timedur)
				{
					var zero = (Zero)obj.GetComponent(typeof(Zero));
					zero.vida = zero.vida - atkdano;
					Instantiate(HitEffect, transform.position, transform.rotation);
					// Knockback pushes the hit body back along its own forward.
					obj.rigidbody.velocity = colliders[k].transform.forward * -5f;
					// Destroy waits for the end of the frame; resetting tim keeps later colliders
					// in this loop from passing the check unless timedur is below one frame's
					// deltaTime.
					Destroy(gameObject);
					tim = 0;
				}
			}
			if (colliders[k].name == "Oraf(Clone)")
			{
				if (tim > timedur)
				{
					var oraf = (Oraf)obj.GetComponent(typeof(Oraf));
					oraf.vida = oraf.vida - atkdano;
					Instantiate(HitEffect, transform.position, transform.rotation);
					obj.rigidbody.velocity = colliders[k].transform.forward * -5f;
					Destroy(gameObject);
					tim = 0;
				}
			}
			if (colliders[k].name == "Chloe(Clone)")
			{
				if (tim > timedur)
				{
					var chloe = (Chloe)obj.GetComponent(typeof(Chloe));
					chloe.vida = chloe.vida - atkdano;
					Instantiate(HitEffect, transform.position, transform.rotation);
					obj.rigidbody.velocity = colliders[k].transform.forward * -5f;
					Destroy(gameObject);
					tim = 0;
				}
			}
			if (colliders[k].name == "Kura(Clone)")
			{
				if (tim > timedur)
				{
					var kura = (Kura)obj.GetComponent(typeof(Kura));
					kura.vida = kura.vida - atkdano;
					Instantiate(HitEffect, transform.position, transform.rotation);
					obj.rigidbody.velocity = colliders[k].transform.forward * -5f;
					Destroy(gameObject);
					tim = 0;
				}
			}
			if (colliders[k].name == "Koga(Clone)")
			{
				if (tim > timedur)
				{
					var koga = (Koga)obj.GetComponent(typeof(Koga));
					koga.vida = koga.vida - atkdano;
					Instantiate(HitEffect, transform.position, transform.rotation);
					obj.rigidbody.velocity = colliders[k].transform.forward * -5f;
					Destroy(gameObject);
					tim = 0;
				}
			}
			if (colliders[k].name == "Shaw(Clone)")
			{
				if (tim > timedur)
				{
					var shaw = (Shaw)obj.GetComponent(typeof(Shaw));
					shaw.vida = shaw.vida - atkdano;
					Instantiate(HitEffect, transform.position, transform.rotation);
					obj.rigidbody.velocity = colliders[k].transform.forward * -5f;
					Destroy(gameObject);
					tim = 0;
				}
			}
			if (colliders[k].name == "Gio(Clone)")
			{
				if (tim > timedur)
				{
					// Gio is the one name mapped to PlayerController rather than to a class of the
					// same name.
					var playerController = (PlayerController)obj.GetComponent(typeof(PlayerController));
					playerController.vida = playerController.vida - atkdano;
					Instantiate(HitEffect, transform.position, transform.rotation);
					obj.rigidbody.velocity = colliders[k].transform.forward * -5f;
					Destroy(gameObject);
					tim = 0;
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
