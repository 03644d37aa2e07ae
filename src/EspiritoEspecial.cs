/*
 * Destroys this object once vida is zero or below. Otherwise it scans a sphere each frame for
 * colliders tagged Enemy, then keeps spawning AttackPrefab and atkeffect at atktarget's position.
 * The scan runs after the attack block, so the first attack comes the frame after detection.
 * Ataque resets attackTimer to cooldown, and Update counts it back down.
 */
using UnityEngine;

[System.Serializable]
public class EspiritoEspecial : MonoBehaviour {
	
	public bool marcado;
	public Transform inimigomarcado;
	public int AttackRange;
	public LayerMask layer;
	public bool irtorre;
	public bool irplayer;
	public float attackTimer;
	public float cooldown = 5f;
	public GameObject atktarget;
	public GameObject AttackPrefab;
	public GameObject atkeffect;
	public int vida;
	public GameObject barradevida;
	public Vector3 dir;
	public float timh;
	public GameObject Healing;

	public void Awake () {
	
	}
	public void Start () {
	irtorre = true;
	}

	public void Update () {
	if (vida < 0)
        	{
            vida = 0;
        	}

        if (vida == 0)
        {
            Destroy(gameObject);
        }

        if(irplayer == true)
        {
            // Exact equality works because the clamp below snaps a negative timer to 0. With
            // cooldown 5, the next attack fires one frame after about 5 seconds have passed.
            if (attackTimer == 0)
            {
                Ataque();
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
        
        Collider[] cols = Physics.OverlapSphere(transform.position, AttackRange, layer.value);
        foreach (Collider c in cols)
        {
        
            if (c.tag == "Enemy")
            {
                irplayer = true;
                inimigomarcado = c.transform;
                // When several Enemy colliders are in range, the last one in the array becomes the
                // marked enemy.
                dir = inimigomarcado.transform.position - atktarget.transform.position;
            }
        }
    	}

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, AttackRange);   //area
        
    }

    public void Ataque()
    {

        attackTimer = cooldown;
        GameObject obj = Instantiate(AttackPrefab, atktarget.transform.position, transform.rotation) as GameObject;
        GameObject obj2 = Instantiate(atkeffect, atktarget.transform.position, transform.rotation) as GameObject;
    }


}
