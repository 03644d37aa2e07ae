/*
 * Applies the same sphere-and-timer hit as the bomb, without knockback. On a matching character it
 * lowers vida by atkdano, spawns HitEffect and calls that character's MenosVida, then destroys
 * itself. Hits are paced by tim, which grows with Time.deltaTime for each collider found in a
 * frame.
 */
using System;
using UnityEngine;

[Serializable]
public class AreaHitEnemy : MonoBehaviour
{
	public Transform follow;
	public GameObject obj;
	public int atkdano;
	public GameObject HitEffect;
	/// <summary>
	/// A float here, unlike the int radius in the bomb and player hit scripts, so fractional radii
	/// work.
	/// </summary>
	public float attackRadius;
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
			obj = colliders[k].gameObject;
			// Crowded spheres reach timedur sooner: three colliders add three times Time.deltaTime
			// per frame.
			tim += Time.deltaTime;
			if (colliders[k].name == "Zero(Clone)")
			{
				if (tim > timedur)
				{
					var zero = (Zero)obj.GetComponent(typeof(Zero));
					zero.vida = zero.vida - atkdano;
					Instantiate(HitEffect, transform.position, transform.rotation);
					// MenosVida runs after vida has already been lowered.
					zero.MenosVida();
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
					oraf.MenosVida();
					Destroy(gameObject);
					tim = 0;
				}
			}
			if (colliders[k].name == "Chloe(Clone)")
			{
				if (tim > timedur)
				{
					var chloe = (Chloe)obj.GetComponent(typeof(Chloe));
					// An invincible Chloe takes no damage and shows no effect, yet the hit object
					// is still destroyed below, so the blow is spent.
					if (!chloe.invensivel)
					{
						chloe.vida = chloe.vida - atkdano;
						Instantiate(HitEffect, transform.position, transform.rotation);
						chloe.MenosVida();
					}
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
					kura.MenosVida();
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
					koga.MenosVida();
					Destroy(gameObject);
					tim = 0;
				}
			}
			if (colliders[k].name == "Shaw(Clone)")
			{
				if (tim > timedur)
				{
					var shaw = (Shaw)obj.GetComponent(typeof(Shaw));
					// Same invincibility rule as Chloe: no damage, but the hit object is still
					// used up.
					if (!shaw.invensivel)
					{
						shaw.vida = shaw.vida - atkdano;
						Instantiate(HitEffect, transform.position, transform.rotation);
						shaw.MenosVida();
					}
					Destroy(gameObject);
					tim = 0;
				}
			}
			if (colliders[k].name == "Gio(Clone)")
			{
				if (tim > timedur)
				{
					var playerController = (PlayerController)obj.GetComponent(typeof(PlayerController));
					playerController.vida = playerController.vida - atkdano;
					Instantiate(HitEffect, transform.position, transform.rotation);
					playerController.MenosVida();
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
