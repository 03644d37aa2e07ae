/*
 * Drives a player character. Holding the mouse button on "World"-tagged ground sets a walk target,
 * and any "Enemy" collider inside attackRange triggers a timed basic attack. Three on-screen skill
 * buttons are gated by a regenerating stamina value: each enters an aiming mode after a
 * half-second hold and fires a coroutine on release. Update sets the flags that the coroutines
 * later clear, and those flags pick the animation each frame. Currency pickups and health are
 * mirrored to PlayerPrefs, and MenosVida opens a short exposed window.
 */
using System.Collections;
using UnityEngine;
public class Chloe : MonoBehaviour {
    public Transform myTransform;
    public float destinationDistance;
    public Vector3 destinationPosition;
    public float moveSpeed;
    public bool grouded;
    public bool marcado;
    public Transform inimigomarcado;
    /// <summary>
    /// Seconds left during which clicks count as GUI touches and cannot set a walk target. It
    /// starts at 3 from the constructor, and a skill-button press sets it to 0.5.
    /// </summary>
    public bool tocandoemGUIs;
    public float guiTouchTimer;
    public Vector3 dir;
    public bool novocaminho;
    public int attackRange;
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
    public GameObject espiritoAzul;
    public GameObject espiritoAzulEsp;
    public GameObject espiritoVermelho;
    public GameObject espiritoEspecial;
    public GameObject shield;
    public GameObject lasertargert;
    public GameObject lasereffect;
    public GUITexture Skill1;
    public GUITexture Skill2;
    public GUITexture Skill3;
    public bool Skill1b;
    public bool Skill2b;
    public bool Skill3b;
    public GameObject SalshAfterRun;
    public GameObject Sekishik;
    public GameObject circularenergiblue;
    public GameObject circularenergiared;
    public bool invensivel;
    /// <summary>
    /// One hold timer is shared by all three skill buttons. Past 0.5 seconds it switches on
    /// ModoDeMira.
    /// </summary>
    public float skillHoldTimer;
    public int MaxVida;
    public Transform planet;
    public GameObject topray;
    public Camera cam;
    public int dinheiro;
    public int dinheiroRupe;
    public int dinheiroDiamont;
    public GameObject ComicHitEffect;
    public bool BreakTheDefence;
    /// <summary>
    /// Seconds left of the exposed state set by MenosVida. BreakTheDefence clears when it reaches
    /// 0.
    /// </summary>
    public float exposto;
    public GameObject Star;
    public GameObject Seta;
    /// <summary>
    /// Stamina is capped at exactly 99.9, the only value at which a skill press arms a skill, and
    /// refills at 5 per second.
    /// </summary>
    public float folego;
    public float espCoolDown;
    public GameObject TomarDano;
    public Chloe() {
        guiTouchTimer = 3;
        cooldown = 5f;
    }
    /// <summary>
    /// MaxVida takes the inspector value of vida here, before any damage, so the clamp in Update
    /// uses the starting health as its ceiling. The walk clip goes on animation layer 1, above the
    /// default layer 0.
    /// </summary>
    public virtual void Awake() {
        animation["andar_001"].layer = 1;
        MaxVida = vida;
        dinheiro = PlayerPrefs.GetInt("Dinheiro");
        dinheiroRupe = PlayerPrefs.GetInt("DinheiroRupe");
        dinheiroDiamont = PlayerPrefs.GetInt("DinheiroDiamont");
    }
    public virtual void Start() {
        planet = GameObject.FindGameObjectWithTag("World").transform;
        // These calls turn off collisions for the listed layer pairs. Layers 9 and 10 are not
        // among them, and the walk command turns their collision on.
        Physics.IgnoreLayerCollision(8, 9, true);
        Physics.IgnoreLayerCollision(8, 8, true);
        Physics.IgnoreLayerCollision(9, 9, true);
        Physics.IgnoreLayerCollision(8, 10, true);
        Physics.IgnoreLayerCollision(9, 11, true);
        Skill1 = GameObject.Find("Skill1").guiTexture;
        Skill2 = GameObject.Find("Skill2").guiTexture;
        Skill3 = GameObject.Find("Skill3").guiTexture;
        espiritoAzulEsp.active = false;
        espiritoEspecial.active = false;
        shield.active = false;
        invensivel = false;
        circularenergiblue.active = false;
        circularenergiared.active = false;
        Seta.active = false;
        // Starting at 100 means the first Update clamps stamina to 99.9, so the skills are usable
        // at once.
        folego = 100;
        Instantiate(Star, atktarget.transform.position, transform.rotation);
    }
    public virtual void FixedUpdate() {
        // Health is written to the "VIDA" key every physics step, so readers of that key see it at
        // most one step late.
        PlayerPrefs.SetInt("VIDA", vida);
        Physics.IgnoreLayerCollision(1, 3);
        Physics.IgnoreLayerCollision(2, 4);
    }
    public virtual void Update() {
        // Once the countdown reaches 0, the flag drops on the next frame. For example, a skill tap
        // sets 0.5, so for about half a second holding the button does not move the character.
        if (guiTouchTimer == 0) tocandoemGUIs = false;
        if (guiTouchTimer > 0) {
            tocandoemGUIs = true;
            guiTouchTimer -= Time.deltaTime;
            if (guiTouchTimer < 0) guiTouchTimer = 0;
        }
        // While exposed, the hit effect shows. MenosVida sets 1.5 seconds, after which the flag
        // and the effect clear.
        if (BreakTheDefence) {
            ComicHitEffect.active = true;
            if (exposto > 0) exposto -= Time.deltaTime;
            if (exposto < 0) exposto = 0;
            if (exposto == 0) BreakTheDefence = false;
        } else ComicHitEffect.active = false;
        // Below the cap, the three skill icons dim to alpha 0.1 and stamina rises 5 per second.
        // For example, after Slash leaves 39.9, refilling to 99.9 takes 12 seconds.
        if (folego < 99.9f) {
            folego += Time.deltaTime * 5;
            var skill1Color = Skill1.guiTexture.color;
            skill1Color.a = 0.1f;
            Skill1.guiTexture.color = skill1Color;
            var skill2Color = Skill2.guiTexture.color;
            skill2Color.a = 0.1f;
            Skill2.guiTexture.color = skill2Color;
            var skill3Color = Skill3.guiTexture.color;
            skill3Color.a = 0.1f;
            Skill3.guiTexture.color = skill3Color;
        }
        // Clamping to exactly 99.9 is what lets the equality checks on a button press pass. All
        // icons return to full alpha.
        if (folego >= 99.9f) {
            folego = 99.9f;
            var skill1Color = Skill1.guiTexture.color;
            skill1Color.a = 1;
            Skill1.guiTexture.color = skill1Color;
            var skill2Color = Skill2.guiTexture.color;
            skill2Color.a = 1;
            Skill2.guiTexture.color = skill2Color;
            var skill3Color = Skill3.guiTexture.color;
            skill3Color.a = 1;
            Skill3.guiTexture.color = skill3Color;
        }
        // A press over the icon always blocks walking for 0.5 seconds, even when stamina is not
        // full and the skill does not arm.
        if (Input.GetButtonDown("Fire1") && Skill1.HitTest(Input.mousePosition)) {
            tocandoemGUIs = true;
            guiTouchTimer = 0.5f;
            if (folego == 99.9f) Skill1b = true;
        }
        // If Fire1 is released within 0.5 seconds, the skill disarms. Past that, aiming mode stops
        // movement, shows the arrow and resets the hold timer each frame, and the next release
        // starts Slash.
        if (Skill1b) {
            skillHoldTimer += Time.deltaTime;
            if (skillHoldTimer > 0.5f) ModoDeMira = true;
            if (ModoDeMira) {
                skillHoldTimer = 0;
                moveSpeed = 0;
                Seta.active = true;
                if (Input.GetButtonUp("Fire1")) {
                    var skill1Color = Skill1.guiTexture.color;
                    skill1Color.a = 0.1f;
                    Skill1.guiTexture.color = skill1Color;
                    // Slash clears Skill1b and ModoDeMira before its first yield, so this branch
                    // does not fire again on the next frame.
                    StartCoroutine_Auto(Slash());
                }
            } else if (Input.GetButtonUp("Fire1")) { Skill1b = false; skillHoldTimer = 0; }
        }
        if (Input.GetButtonDown("Fire1") && Skill2.HitTest(Input.mousePosition)) {
            tocandoemGUIs = true;
            guiTouchTimer = 0.5f;
            if (folego == 99.9f) Skill2b = true;
        }
        // Uses the same hold-and-release flow as the first skill and fires Investida.
        if (Skill2b) {
            skillHoldTimer += Time.deltaTime;
            if (skillHoldTimer > 0.5f) ModoDeMira = true;
            if (ModoDeMira) {
                skillHoldTimer = 0;
                moveSpeed = 0;
                Seta.active = true;
                if (Input.GetButtonUp("Fire1")) {
                    var skill2Color = Skill2.guiTexture.color;
                    skill2Color.a = 0.1f;
                    Skill2.guiTexture.color = skill2Color;
                    StartCoroutine_Auto(Investida());
                }
            } else if (Input.GetButtonUp("Fire1")) { Skill2b = false; skillHoldTimer = 0; }
        }
        if (Input.GetButtonDown("Fire1") && Skill3.HitTest(Input.mousePosition)) {
            tocandoemGUIs = true;
            guiTouchTimer = 0.5f;
            if (folego == 99.9f) Skill3b = true;
        }
        // The third skill uses the same flow but shows no arrow while aiming.
        if (Skill3b) {
            skillHoldTimer += Time.deltaTime;
            if (skillHoldTimer > 0.5f) ModoDeMira = true;
            if (ModoDeMira) {
                skillHoldTimer = 0;
                moveSpeed = 0;
                if (Input.GetButtonUp("Fire1")) {
                    var skill3Color = Skill3.guiTexture.color;
                    skill3Color.a = 0.1f;
                    Skill3.guiTexture.color = skill3Color;
                    // SekiShi costs 100, leaving -0.1 from the cap, so stamina takes 20 seconds to
                    // refill.
                    StartCoroutine_Auto(SekiShi());
                }
            } else if (Input.GetButtonUp("Fire1")) { Skill3b = false; skillHoldTimer = 0; }
        }
        // Health is kept within 0 to MaxVida, and at 0 the character object is destroyed.
        if (vida > MaxVida) vida = MaxVida;
        if (vida < 0) vida = 0;
        if (vida == 0) Destroy(gameObject);
        // Ataque sets attackTimer to cooldown at once, so only one attack starts. After its
        // 1-second wait it zeroes the timer and clears attack. The overlap check below sets attack
        // again if an enemy is still in range, so attacks repeat about once a second.
        if (attack) {
            if (attackTimer == 0) StartCoroutine_Auto(Ataque());
            if (attackTimer > 0) attackTimer -= Time.deltaTime;
            if (attackTimer < 0) attackTimer = 0;
        }
        // The coroutines set and clear these flags. Each frame, a set flag plays or cross-fades
        // its clip at normal speed.
        if (atkanim) {
            animation.Play("SaintAnim4");
            animation["SaintAnim4"].speed = 1;
        }
        if (atkanim2) {
            animation.CrossFade("SaintAnim4");
            animation["SaintAnim4"].speed = 1;
        }
        if (atkanim3) {
            animation.CrossFade("SaintAnim3");
            animation["SaintAnim3"].speed = 1;
        }
        if (atkanim4) {
            animation.Play("SaintAnim6");
            animation["SaintAnim6"].speed = 1;
        }
        // Walking plays at triple speed while moveSpeed exceeds 1. Arriving within 3 units zeroes
        // moveSpeed.
        if (moveSpeed > 1) {
            animation.Play("andar_001");
            animation["andar_001"].speed = 3;
        }
        var hit = new RaycastHit();
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Any collider on the layer mask within attackRange that is tagged "Enemy" sets attack.
        // Leaving range does not clear it; only Ataque does.
        var colliders = Physics.OverlapSphere(transform.position, attackRange, layer);
        for (var i = 0; i < colliders.Length; i++) if (colliders[i].tag == "Enemy") attack = true;
        // Movement stops within 3 units of the target point, and speed is zeroed there too. The
        // distance is measured after the step, so the check uses the previous frame's value.
        if (destinationDistance > 3f) myTransform.position = Vector3.MoveTowards(myTransform.position, destinationPosition, moveSpeed * Time.deltaTime);
        destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
        if (destinationDistance < 3f) moveSpeed = 0;
        // Holding Fire1 outside GUI touches re-aims every frame. The destination is set only when
        // grouded is true and a ray hits a "World"-tagged collider within 200 units. The character
        // then turns toward that point about its own up axis.
        if (Input.GetButton("Fire1") && !tocandoemGUIs) {
            marcado = false;
            if (grouded) {
                moveSpeed = 15;
                Physics.IgnoreLayerCollision(9, 10, false);
                if (Physics.Raycast(ray, out hit, 200) && hit.transform.tag == "World") {
                    destinationPosition = hit.point;
                    myTransform.LookAt(hit.point, transform.up);
                }
            }
        }
    }
    /// <summary>
    /// Draws attackRange in the editor for the selected object, using the same radius as the
    /// overlap check.
    /// </summary>
    public virtual void OnDrawGizmosSelected() {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, attackRange);
    }
    /// <summary>
    /// Spawns the basic attack at atktarget and keeps the attack clip flag on for 1 second.
    /// </summary>
    public virtual IEnumerator Ataque() {
        attackTimer = cooldown;
        atkanim = true;
        Instantiate(atk, atktarget.transform.position, atktarget.transform.rotation);
        yield return new WaitForSeconds(1);
        atkanim = false;
        attack = false;
        attackTimer = 0;
    }
    /// <summary>
    /// Costs 60 stamina. After a 1-second wind-up it spawns Slashobj at Specialatktarget, then
    /// hides the red spirit for another second while the red energy ring stays on.
    /// </summary>
    public virtual IEnumerator Slash() {
        folego -= 60;
        Skill1b = false;
        ModoDeMira = false;
        atkanim = true;
        circularenergiared.active = true;
        Seta.active = false;
        yield return new WaitForSeconds(1);
        espiritoVermelho.active = false;
        Instantiate(Slashobj, Specialatktarget.transform.position, transform.rotation);
        atkanim = false;
        yield return new WaitForSeconds(1);
        espiritoVermelho.active = true;
        circularenergiared.active = false;
    }
    /// <summary>
    /// Costs 80 stamina. After 1 second it spawns SalshAfterRun and swaps the blue spirit for its
    /// special form. invensivel stays set for 8 seconds, the clip flag clears after the first
    /// second, and velocity is zeroed at the end.
    /// </summary>
    public virtual IEnumerator Investida() {
        folego -= 80;
        Skill2b = false;
        ModoDeMira = false;
        yield return new WaitForSeconds(1);
        atkanim4 = true;
        invensivel = true;
        circularenergiblue.active = true;
        espiritoAzulEsp.active = true;
        espiritoAzul.active = false;
        Seta.active = false;
        Instantiate(SalshAfterRun, transform.position, transform.rotation);
        yield return new WaitForSeconds(1);
        atkanim4 = false;
        yield return new WaitForSeconds(7);
        espiritoAzulEsp.active = false;
        espiritoAzul.active = true;
        circularenergiblue.active = false;
        rigidbody.velocity = Vector3.zero;
        invensivel = false;
    }
    /// <summary>
    /// Spawns Sekishik at lasertargert and keeps the shield, the special spirit and invensivel on
    /// for 5 seconds, hiding both normal spirits. It then restores them and zeroes velocity.
    /// </summary>
    public virtual IEnumerator SekiShi() {
        folego -= 100;
        Skill3b = false;
        ModoDeMira = false;
        atkanim3 = true;
        invensivel = true;
        espiritoEspecial.active = true;
        shield.active = true;
        espiritoAzul.active = false;
        espiritoVermelho.active = false;
        Instantiate(Sekishik, lasertargert.transform.position, lasertargert.transform.rotation);
        yield return new WaitForSeconds(1);
        atkanim3 = false;
        yield return new WaitForSeconds(4);
        atkanim3 = false;
        invensivel = false;
        espiritoEspecial.active = false;
        shield.active = false;
        espiritoAzul.active = true;
        espiritoVermelho.active = true;
        rigidbody.velocity = Vector3.zero;
    }
    /// <summary>
    /// Each pickup tag adds one to its own counter, saves it at once and destroys the pickup. Other
    /// tags are ignored.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag == "Diamont") {
            dinheiroDiamont++;
            PlayerPrefs.SetInt("DinheiroDiamont", dinheiroDiamont);
            Destroy(collision.gameObject);
        }
        if (collision.gameObject.tag == "Rupe") {
            dinheiroRupe++;
            PlayerPrefs.SetInt("DinheiroRupe", dinheiroRupe);
            Destroy(collision.gameObject);
        }
        if (collision.gameObject.tag == "Coin") {
            dinheiro++;
            PlayerPrefs.SetInt("Dinheiro", dinheiro);
            Destroy(collision.gameObject);
        }
    }
    /// <summary>
    /// Does not change vida. It only starts the 1.5-second exposed state and spawns the damage
    /// effect at the character.
    /// </summary>
    public virtual void MenosVida() {
        BreakTheDefence = true;
        exposto = 1.5f;
        Instantiate(TomarDano, transform.position, transform.rotation);
    }
}
