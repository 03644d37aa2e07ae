/*
 * Drives a player hero every frame. Fire1 taps on the world set a walk target. The hero
 * auto-attacks when an Enemy-tagged collider comes within AttackRange. Three held-button skills
 * are paid for from a stamina value, folego, which refills at 5 per second and caps at 99.9.
 * Update is the hub, and the skill coroutines and Ataque share state with it through fields such
 * as HoldTimer, ModoDeMira, attackTimer and the active flags of the blade and circle objects.
 * Pickups raise three currency counters that are written to PlayerPrefs at once and read back in
 * Awake.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Oraf : MonoBehaviour
{
    public Transform myTransform;
    public float destinationDistance;
    public Vector3 destinationPosition;
    public float moveSpeed;
    public bool grouded;
    public bool marcado;
    public Transform inimigomarcado;
    public bool tocandoemGUIs;
    /// <summary>
    /// Seconds during which Fire1 counts as a GUI touch and cannot set a walk target; the
    /// constructor starts it at 3, so movement taps are ignored for the first three seconds.
    /// </summary>
    public float GuiTimer;
    public Vector3 dir;
    public bool novocaminho;
    public int AttackRange;
    public LayerMask layer;
    public float attackTimer;
    public float cooldown;
    public GameObject atktarget;
    public GameObject Specialatktarget;
    public GameObject atk;
    public bool attack;
    public bool atkanim;
    public bool atkanim2;
    public bool atkanim3;
    public bool atkanim4;
    public int vida;
    public bool ModoDeMira;
    public GameObject Slashobj;
    public GameObject SpiritHandRig;
    public GUITexture Skill1;
    public GUITexture Skill2;
    public GUITexture Skill3;
    public bool Skill1b;
    public bool Skill2b;
    public bool Skill3b;
    public GameObject SalshAfterRun;
    public GameObject Sekishik;
    public GameObject Lamina;
    public GameObject Lamina2;
    public GameObject LaminaRotativa;
    public GameObject Mcircle;
    /// <summary>
    /// Shared by all three skill buttons; it counts how long Fire1 has been held since arming and
    /// is reset to 0 on cancel and every frame while aiming.
    /// </summary>
    public float HoldTimer;
    public int MaxVida;
    public Transform planet;
    public GameObject topray;
    public Camera cam;
    public int dinheiro;
    public int dinheiroRupe;
    public int dinheiroDiamont;
    public GameObject ComicHitEffect;
    public bool BreakTheDefence;
    public float exposto;
    public GameObject Star;
    public GameObject Seta;
    /// <summary>
    /// Stamina; the skills arm only when it equals 99.9 exactly, which holds because Update clamps
    /// any value at or above 99.9 down to it.
    /// </summary>
    public float folego;
    public float espCoolDown;
    public GameObject TomarDano;
    public Oraf()
    {
        GuiTimer = 3;
        cooldown = 5f;
    }

    public virtual void Awake()
    {
        animation["andar_001"].layer = 1;
        // The inspector value of vida is both the starting health and the cap that Update
        // enforces.
        MaxVida = vida;
        // PlayerPrefs.GetInt returns 0 for a key never written, so a fresh save starts every
        // counter at zero.
        dinheiro = PlayerPrefs.GetInt("Dinheiro");
        dinheiroRupe = PlayerPrefs.GetInt("DinheiroRupe");
        dinheiroDiamont = PlayerPrefs.GetInt("DinheiroDiamont");
    }

    public virtual void Start()
    {
        // If no object is tagged World, the find returns null and this line throws.
        planet = GameObject.FindGameObjectWithTag("World").transform;
        Physics.IgnoreLayerCollision(8, 9, true);
        Physics.IgnoreLayerCollision(8, 8, true);
        Physics.IgnoreLayerCollision(9, 9, true);
        Physics.IgnoreLayerCollision(8, 10, true);
        Physics.IgnoreLayerCollision(9, 11, true);
        // Each skill button is looked up by object name; if one is missing, Start throws here and
        // the rest of its setup is skipped.
        Skill1 = GameObject.Find("Skill1").guiTexture;
        Skill2 = GameObject.Find("Skill2").guiTexture;
        Skill3 = GameObject.Find("Skill3").guiTexture;
        LaminaRotativa.active = false;
        Lamina2.active = false;
        Mcircle.active = false;
        Seta.active = false;
        folego = 100;
        Instantiate(Star, atktarget.transform.position, transform.rotation);
    }

    public virtual void FixedUpdate()
    {
        // Health is saved under VIDA on every physics step, whether or not it changed.
        PlayerPrefs.SetInt("VIDA", vida);
        Physics.IgnoreLayerCollision(1, 3, true);
        Physics.IgnoreLayerCollision(2, 4, true);
    }

    public virtual void Update()
    {
        // This runs before the skill buttons reset GuiTimer, so a tap on a button this frame still
        // marks tocandoemGUIs true before the movement check at the end of Update.
        if (GuiTimer == 0) tocandoemGUIs = false;
        if (GuiTimer > 0)
        {
            tocandoemGUIs = true;
            GuiTimer = GuiTimer - Time.deltaTime;
            if (GuiTimer < 0) GuiTimer = 0;
        }

        if (BreakTheDefence)
        {
            ComicHitEffect.active = true;
            // exposto counts down from the 1.5 seconds set by MenosVida; clamping it to 0 lets the
            // equality test end the window.
            if (exposto > 0) exposto = exposto - Time.deltaTime;
            if (exposto < 0) exposto = 0;
            if (exposto == 0) BreakTheDefence = false;
        }
        else
        {
            ComicHitEffect.active = false;
        }

        // At 5 per second, a Slash that drops a full bar from 99.9 to 39.9 leaves the skills
        // unusable for 12 seconds, and all three buttons stay dimmed to alpha 0.1 meanwhile.
        if (folego < 99.9f)
        {
            folego = folego + Time.deltaTime * 5;
            var color1 = Skill1.guiTexture.color;
            color1.a = 0.1f;
            Skill1.guiTexture.color = color1;
            var color2 = Skill2.guiTexture.color;
            color2.a = 0.1f;
            Skill2.guiTexture.color = color2;
            var color3 = Skill3.guiTexture.color;
            color3.a = 0.1f;
            Skill3.guiTexture.color = color3;
        }

        if (folego >= 99.9f)
        {
            folego = 99.9f;
            var color1 = Skill1.guiTexture.color;
            color1.a = 1;
            Skill1.guiTexture.color = color1;
            var color2 = Skill2.guiTexture.color;
            color2.a = 1;
            Skill2.guiTexture.color = color2;
            var color3 = Skill3.guiTexture.color;
            color3.a = 1;
            Skill3.guiTexture.color = color3;
        }

        // Fire1 down over a button always blocks movement for half a second, but the skill arms
        // only with full stamina.
        if (Input.GetButtonDown("Fire1") && Skill1.HitTest(Input.mousePosition))
        {
            tocandoemGUIs = true;
            GuiTimer = 0.5f;
            if (folego == 99.9f) Skill1b = true;
        }

        // Holding longer than 0.5 seconds after arming enters aim mode, which stops movement and
        // shows the arrow; releasing then launches Slash, and releasing earlier disarms. Unity
        // runs a coroutine up to its first yield inside StartCoroutine, so Slash clears Skill1b
        // and ModoDeMira before the later skill blocks run this frame.
        if (Skill1b)
        {
            HoldTimer = HoldTimer + Time.deltaTime;
            if (HoldTimer > 0.5f) ModoDeMira = true;
            if (ModoDeMira)
            {
                HoldTimer = 0;
                moveSpeed = 0;
                Seta.active = true;
                if (Input.GetButtonUp("Fire1"))
                {
                    var color = Skill1.guiTexture.color;
                    color.a = 0.1f;
                    Skill1.guiTexture.color = color;
                    StartCoroutine_Auto(Slash());
                }
            }
            else if (Input.GetButtonUp("Fire1")) { Skill1b = false; HoldTimer = 0; }
        }

        if (Input.GetButtonDown("Fire1") && Skill2.HitTest(Input.mousePosition))
        {
            tocandoemGUIs = true;
            GuiTimer = 0.5f;
            if (folego == 99.9f) Skill2b = true;
        }

        if (Skill2b)
        {
            HoldTimer = HoldTimer + Time.deltaTime;
            if (HoldTimer > 0.5f) ModoDeMira = true;
            if (ModoDeMira)
            {
                HoldTimer = 0;
                moveSpeed = 0;
                Seta.active = true;
                if (Input.GetButtonUp("Fire1"))
                {
                    var color = Skill2.guiTexture.color;
                    color.a = 0.1f;
                    Skill2.guiTexture.color = color;
                    StartCoroutine_Auto(Investida());
                }
            }
            else if (Input.GetButtonUp("Fire1")) { Skill2b = false; HoldTimer = 0; }
        }

        if (Input.GetButtonDown("Fire1") && Skill3.HitTest(Input.mousePosition))
        {
            tocandoemGUIs = true;
            GuiTimer = 0.5f;
            if (folego == 99.9f) Skill3b = true;
        }

        // Same hold-to-aim flow as the first two buttons, except the aim arrow Seta is not shown.
        if (Skill3b)
        {
            HoldTimer = HoldTimer + Time.deltaTime;
            if (HoldTimer > 0.5f) ModoDeMira = true;
            if (ModoDeMira)
            {
                HoldTimer = 0;
                moveSpeed = 0;
                if (Input.GetButtonUp("Fire1"))
                {
                    var color = Skill3.guiTexture.color;
                    color.a = 0.1f;
                    Skill3.guiTexture.color = color;
                    StartCoroutine_Auto(SekiShi());
                }
            }
            else if (Input.GetButtonUp("Fire1")) { Skill3b = false; HoldTimer = 0; }
        }

        // vida is clamped into 0..MaxVida each frame, and reaching 0 destroys the hero object
        // along with its running coroutines.
        if (vida > MaxVida) vida = MaxVida;
        if (vida < 0) vida = 0;
        if (vida == 0) Destroy(gameObject);
        // Ataque sets attackTimer to cooldown but zeroes it after one second, so while an enemy
        // stays in range a new attack starts about once a second. attack is raised by the overlap
        // scan below, so an attack begins on the frame after an enemy is detected.
        if (attack)
        {
            if (attackTimer == 0) StartCoroutine_Auto(Ataque());
            if (attackTimer > 0) attackTimer = attackTimer - Time.deltaTime;
            if (attackTimer < 0) attackTimer = 0;
        }

        if (moveSpeed > 1)
        {
            animation.Play("andar_001");
            animation["andar_001"].speed = 3f;
        }

        RaycastHit hit;
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Only colliders in the layer mask and within AttackRange units are considered, and of
        // those only Enemy-tagged ones raise attack; nothing here lowers it.
        var nearby = Physics.OverlapSphere(
            transform.position,
            AttackRange,
            layer
        );
        for (var i = 0; i < nearby.Length; i++)
        {
            if (nearby[i].tag == "Enemy") attack = true;
        }

        // The hero moves only while more than 3 units away, and speed drops to zero under 3, so it
        // stops short of the tapped point.
        if (destinationDistance > 3f) myTransform.position = Vector3.MoveTowards(
            myTransform.position,
            destinationPosition,
            moveSpeed * Time.deltaTime
        );
        // Distance is measured after the move, so the next frame's move check uses this frame's
        // result.
        destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
        if (destinationDistance < 3f) moveSpeed = 0;

        // GetButton is true on every frame Fire1 is held, so dragging while grounded keeps
        // retargeting. Only raycast hits within 200 units on an object tagged World become the
        // destination, and LookAt turns around the hero's own up vector rather than world up.
        if (Input.GetButton("Fire1") && tocandoemGUIs == false)
        {
            marcado = false;
            if (grouded)
            {
                moveSpeed = 15;
                Physics.IgnoreLayerCollision(9, 10, false);
                if (Physics.Raycast(
                    ray,
                    out hit,
                    200f
                ) && hit.transform.tag == "World")
                {
                    destinationPosition = hit.point;
                    myTransform.LookAt(hit.point, transform.up);
                }
            }
        }
    }

    public virtual void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, AttackRange);
    }

    /// <summary>
    /// Spawns the atk prefab at atktarget's pose and holds atkanim for one second before clearing
    /// attack and attackTimer.
    /// </summary>
    public virtual IEnumerator Ataque()
    {
        attackTimer = cooldown;
        atkanim = true;
        Instantiate(
            atk,
            atktarget.transform.position,
            atktarget.transform.rotation
        );
        yield return new WaitForSeconds(1f);
        atkanim = false;
        attack = false;
        attackTimer = 0;
    }

    public virtual IEnumerator Slash()
    {
        // Costs 60 stamina. One second in, Lamina is hidden while Slashobj spawns at
        // Specialatktarget; three seconds later everything is restored, four seconds in all.
        folego = folego - 60;
        Skill1b = false;
        ModoDeMira = false;
        atkanim = true;
        Mcircle.active = true;
        Seta.active = false;
        yield return new WaitForSeconds(1f);
        Lamina.active = false;
        Instantiate(
            Slashobj,
            Specialatktarget.transform.position,
            transform.rotation
        );
        yield return new WaitForSeconds(3f);
        Lamina.active = true;
        Mcircle.active = false;
        atkanim = false;
    }

    public virtual IEnumerator Investida()
    {
        // Costs 80 stamina; layers 9 and 8 stay apart during the dash and after it, as Start set
        // them.
        folego = folego - 80;
        Skill2b = false;
        ModoDeMira = false;
        Seta.active = false;
        yield return new WaitForSeconds(1f);
        atkanim4 = true;
        Physics.IgnoreLayerCollision(9, 8, true);
        Lamina2.active = true;
        Mcircle.active = true;
        // If Lamina2 has no LaminaSlash component, the lookup yields null and the beginrot call
        // throws, ending this coroutine before SalshAfterRun spawns.
        var lam = (LaminaSlash)Lamina2.GetComponent(typeof(LaminaSlash));
        lam.beginrot();
        Instantiate(
            SalshAfterRun,
            transform.position,
            transform.rotation
        );
        yield return new WaitForSeconds(1f);
        Lamina2.active = false;
        Mcircle.active = false;
        atkanim4 = false;
        // Zeroing the rigidbody velocity halts any motion left over when the dash ends.
        rigidbody.velocity = Vector3.zero;
        Physics.IgnoreLayerCollision(9, 8, true);
    }

    public virtual IEnumerator SekiShi()
    {
        // Costs 100, so a full bar of 99.9 ends at -0.1 and needs about 20 seconds to refill; for
        // 7 seconds LaminaRotativa replaces Lamina.
        folego = folego - 100;
        Skill3b = false;
        ModoDeMira = false;
        atkanim3 = true;
        Mcircle.active = true;
        Lamina.active = false;
        LaminaRotativa.active = true;
        Instantiate(
            Sekishik,
            atktarget.transform.position,
            transform.rotation
        );
        yield return new WaitForSeconds(7f);
        atkanim3 = false;
        Mcircle.active = false;
        Lamina.active = true;
        LaminaRotativa.active = false;
        rigidbody.velocity = Vector3.zero;
    }

    /// <summary>
    /// Each pickup adds one to its counter, saves it at once, and is destroyed so it is counted
    /// only once.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Diamont")
        {
            dinheiroDiamont = dinheiroDiamont + 1;
            PlayerPrefs.SetInt("DinheiroDiamont", dinheiroDiamont);
            Destroy(collision.gameObject);
        }

        if (collision.gameObject.tag == "Rupe")
        {
            dinheiroRupe = dinheiroRupe + 1;
            PlayerPrefs.SetInt("DinheiroRupe", dinheiroRupe);
            Destroy(collision.gameObject);
        }

        if (collision.gameObject.tag == "Coin")
        {
            dinheiro = dinheiro + 1;
            PlayerPrefs.SetInt("Dinheiro", dinheiro);
            Destroy(collision.gameObject);
        }
    }

    /// <summary>
    /// Does not lower vida; it opens a 1.5 second exposed window, restarting it if already open,
    /// during which Update shows ComicHitEffect.
    /// </summary>
    public virtual void MenosVida()
    {
        BreakTheDefence = true;
        exposto = 1.5f;
        Instantiate(
            TomarDano,
            transform.position,
            transform.rotation
        );
    }
}
