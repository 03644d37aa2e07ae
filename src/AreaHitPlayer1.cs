/*
 * Player attack that lowers vida by atkdano on enemies whose instance names match a fixed set:
 * Anemy for the two mini names, EnemyBig for the two big names, plus EnemyGio and
 * PortalDimensional. The sphere is centred on pos, which falls back to this object when
 * unassigned, so the hit area can sit on another object. Hits are spaced by the tim and timedur
 * timer, and destruir decides whether the attack object is removed after its first hit or keeps
 * hitting.
 */
using System;
using UnityEngine;

[Serializable]
public class AreaHitPlayer1 : MonoBehaviour
{
	public Transform follow;
	public GameObject obj;
	public int atkdano;
	public GameObject HitEffect;
	public float attackRadius;
	public GameObject pos;
	public LayerMask layer;
	public float tim;
	public float timedur;
	public bool destruir;

	public virtual void Start()
	{
		Physics.IgnoreLayerCollision(11, 8);
		if (pos == null)
		{
			pos = gameObject;
		}
	}

	public virtual void Update()
	{
		var colliders = Physics.OverlapSphere(pos.transform.position, attackRadius, layer);
		for (int k = 0; k < colliders.Length; k++)
		{
			obj = colliders[k].gameObject;
			// Advances once per collider found: with three colliders inside, a timedur of 0.3 is
			// passed after about 0.1 seconds.
			tim += Time.deltaTime;
			if (colliders[k].name == "HollowMini1(Clone)")
			{
				if (tim > timedur)
				{
					var miniEnemy = (Anemy)obj.GetComponent(typeof(Anemy));
					miniEnemy.vida = miniEnemy.vida - atkdano;
					// The effect spawns at this object, not at the enemy.
					Instantiate(HitEffect, transform.position, transform.rotation);
					// When destruir is false the area stays and hits again each time tim passes
					// timedur.
					if (destruir)
					{
						Destroy(gameObject);
					}
					tim = 0;
				}
			}
			if (colliders[k].name == "HollowMini3(Clone)")
			{
				if (tim > timedur)
				{
					var otherMiniEnemy = (Anemy)obj.GetComponent(typeof(Anemy));
					otherMiniEnemy.vida = otherMiniEnemy.vida - atkdano;
					Instantiate(HitEffect, transform.position, transform.rotation);
					if (destruir)
					{
						Destroy(gameObject);
					}
					tim = 0;
				}
			}
			if (colliders[k].name == "HollowBig1(Clone)")
			{
				if (tim > timedur)
				{
					var bigEnemy = (EnemyBig)obj.GetComponent(typeof(EnemyBig));
					bigEnemy.vida = bigEnemy.vida - atkdano;
					Instantiate(HitEffect, transform.position, transform.rotation);
					if (destruir)
					{
						Destroy(gameObject);
					}
					tim = 0;
				}
			}
			if (colliders[k].name == "HollowBig2(Clone)")
			{
				if (tim > timedur)
				{
					var otherBigEnemy = (EnemyBig)obj.GetComponent(typeof(EnemyBig));
					otherBigEnemy.vida = otherBigEnemy.vida - atkdano;
					Instantiate(HitEffect, transform.position, transform.rotation);
					if (destruir)
					{
						Destroy(gameObject);
					}
					tim = 0;
				}
			}
			if (colliders[k].name == "EnemyGio(Clone)")
			{
				if (tim > timedur)
				{
					var enemyGio = (EnemyGio)obj.GetComponent(typeof(EnemyGio));
					enemyGio.vida = enemyGio.vida - atkdano;
					Instantiate(HitEffect, transform.position, transform.rotation);
					if (destruir)
					{
						Destroy(gameObject);
					}
					tim = 0;
				}
			}
			// The portal is matched by its plain name, without the (Clone) suffix the other names
			// carry.
			if (colliders[k].name == "PortalDimensional")
			{
				if (tim > timedur)
				{
					var portal = (PortalDimensional)obj.GetComponent(typeof(PortalDimensional));
					portal.vida = portal.vida - atkdano;
					Instantiate(HitEffect, transform.position, transform.rotation);
					if (destruir)
					{
						Destroy(gameObject);
					}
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
		// Repeats the fallback because the editor can draw gizmos before Start has run.
		if (pos == null)
		{
			pos = gameObject;
		}
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(pos.transform.position, attackRadius);
	}
}
