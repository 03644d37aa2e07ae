/*
 * Controls the player hero. It walks toward taps on World-tagged ground, starts a melee attack
 * when a tagged enemy is within range, and fires three hold-to-aim skills that each spend a
 * regenerating pool called folego. It also counts pickups, saving them to PlayerPrefs. Update is
 * the hub: it ticks the timers, arms skills from GUI taps, starts the Slash, Investida, SekiShi
 * and Ataque coroutines, and moves the hero. The coroutines report back only through shared flags
 * such as atkanim, atkanim4, skill2A and ModoDeMira, which Update reads each frame to choose
 * animations and speed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Koga : MonoBehaviour {
	public Transform myTransform;
	public float destinationDistance;
	public Vector3 destinationPosition;
	public float moveSpeed;
	public bool grouded;
	public bool marcado;
	public Transform inimigomarcado;
	public bool tocandoemGUIs;
	public float tGUI = 3;
	public Vector3 dir;
	public bool novocaminho;
	public int AttackRange;
	public LayerMask layer;
	public float attackTimer;
	public float cooldown = 5f;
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
	public GameObject SpiritHand;
	public GameObject SpiritHandRig;
	public GameObject circularenergi;
	
	public GUITexture Skill1;
	public GUITexture Skill2;
	public GUITexture Skill3;
	public bool Skill1b;
	public bool Skill2b;
	public bool Skill3b;
	public bool skill2A;
	public GameObject SalshAfterRun;
	
	public GameObject Sekishik;
	public float tim3;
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
	public float folego;
	public float espCoolDown;
	public GameObject TomarDano;
	
	public virtual void  Awake (){
		animation["andar_001"].layer = 1;
		// MaxVida takes whatever vida holds before play starts, so the Inspector value of vida is
		// both the starting health and the cap that Update clamps to.
		MaxVida = vida;
		// These keys match the ones OnCollisionEnter writes, so currency carries over between
		// sessions.
		dinheiro = PlayerPrefs.GetInt("Dinheiro");
		dinheiroRupe = PlayerPrefs.GetInt("DinheiroRupe");
		dinheiroDiamont = PlayerPrefs.GetInt("DinheiroDiamont");

	}
	public virtual void  Start (){
		planet = GameObject.FindGameObjectWithTag ("World").transform;
		// Layer pairs ignored for the whole session; Investida sets 9/8 ignored again and tap-walking
		// re-enables 9/10 at runtime.
		Physics.IgnoreLayerCollision (8, 9);
		Physics.IgnoreLayerCollision (8, 8);
		Physics.IgnoreLayerCollision (9, 9);
		Physics.IgnoreLayerCollision (8, 10);
		Physics.IgnoreLayerCollision (9, 11);
		
		Skill1 = GameObject.Find("Skill1").guiTexture;
		Skill2 = GameObject.Find("Skill2").guiTexture;
		Skill3 = GameObject.Find("Skill3").guiTexture;
		
		SpiritHand.active = false;
		circularenergi.active = false;
		Seta.active = false;
		folego = 100;
		// Start sets folego to 100; the first Update clamps it to exactly 99.9, the value the
		// skill taps test for.
		Instantiate (Star, atktarget.transform.position, transform.rotation);
		
	}
	public virtual void  FixedUpdate (){
		// Health is written to PlayerPrefs on every physics step, not only when it changes.
		PlayerPrefs.SetInt("VIDA", vida);
		Physics.IgnoreLayerCollision (1, 3);
		Physics.IgnoreLayerCollision (2, 4);
	}
	
	/// <summary>
	/// Color is a struct, so the copy must be modified and assigned back for the alpha to take
	/// effect.
	/// </summary>
	private void SetAlpha(GUITexture texture, float alpha) {
		Color color = texture.color;
		color.a = alpha;
		texture.color = color;
	}
	
public virtual void Update() {
	
	// tGUI starts at 3, so taps are treated as GUI touches for the first three seconds. Each skill
	// tap sets it to 0.5. Because it is clamped to exactly 0 below, tocandoemGUIs clears on the
	// frame after it runs out.
	if(tGUI == 0) tocandoemGUIs = false;
	if (tGUI > 0){
			tocandoemGUIs = true;
			tGUI -= Time.deltaTime;
			if(tGUI < 0) tGUI = 0;
	}
	
	
	
	// MenosVida sets exposto to 1.5, so the hit effect stays visible for about 1.5 seconds after
	// each hit.
	if (BreakTheDefence){
		ComicHitEffect.active = true;
		if(exposto > 0) exposto -= Time.deltaTime;
		if(exposto < 0) exposto = 0;
		if(exposto == 0) BreakTheDefence = false;
	}else ComicHitEffect.active = false;
	
	// folego regains 5 per second and the icons stay dimmed until it is full. For example, Slash
	// leaves 39.9, which takes about 12 seconds to refill.
	if(folego < 99.9f){
		folego += Time.deltaTime*5;
		SetAlpha(Skill1, 0.1f);
		SetAlpha(Skill2, 0.1f);
		SetAlpha(Skill3, 0.1f);
	}
	if(folego >= 99.9f){
		folego = 99.9f;
		SetAlpha(Skill1, 1);
		SetAlpha(Skill2, 1);
		SetAlpha(Skill3, 1);
	}
	
#region Skill 1
	if (Input.GetButtonDown ("Fire1")&& Skill1.HitTest (Input.mousePosition)) {
				tocandoemGUIs = true;
				tGUI = 0.5f;
				// A skill arms only at exactly 99.9, which the clamp above guarantees once folego
				// has refilled.
				if (folego == 99.9f) {
					Skill1b = true;
				}
		}
	// Holding for more than 0.5 seconds enters aim mode, and releasing then fires the skill.
	// Releasing earlier disarms it. tim3 is shared by all three skills.
	if (Skill1b == true) {
			tim3 += Time.deltaTime;
			if (tim3 > 0.5f)
			ModoDeMira = true;
			if (ModoDeMira == true) {
					tim3 = 0;
					// moveSpeed is zeroed here, before MoveTowards runs further down, so the hero
					// stays in place while aiming even if the tap-walk branch sets a speed later
					// in the frame.
					moveSpeed = 0;
					Seta.active = true;
					if (Input.GetButtonUp ("Fire1")) {
				
						SetAlpha(Skill1, 0.1f);
						// The coroutine clears Skill1b and ModoDeMira before its first yield, so a
						// single release launches the skill only once.
						StartCoroutine (Slash ());
				}
			} else if (Input.GetButtonUp ("Fire1")) { Skill1b = false; tim3 = 0; }
	}
#endregion
#region skill2
	if (Input.GetButtonDown ("Fire1")&& Skill2.HitTest (Input.mousePosition)) {
			
				tocandoemGUIs = true;
				tGUI = 0.5f;
				if (folego == 99.9f) {
					Skill2b = true;
				}
	}
	if (Skill2b == true){
			tim3 += Time.deltaTime;
			if (tim3 > 0.5f)
			ModoDeMira = true;
			if (ModoDeMira == true){
					tim3 = 0;
					moveSpeed = 0;
					Seta.active = true;
					if (Input.GetButtonUp ("Fire1")){
				
						SetAlpha(Skill2, 0.1f);
						StartCoroutine (Investida ());
					}
			} else if (Input.GetButtonUp ("Fire1")) { Skill2b = false; tim3 = 0; }
	}
#endregion
#region skill3
	if (Input.GetButtonDown ("Fire1")&& Skill3.HitTest (Input.mousePosition)) {
			
				tocandoemGUIs = true;
				tGUI = 0.5f;
				if (folego == 99.9f) {
					Skill3b = true;
				}
	}
	if (Skill3b == true) {
			tim3 += Time.deltaTime;
			if (tim3 > 0.5f)
			ModoDeMira = true;
			// Unlike the other two skills, this one never shows the Seta arrow.
			if (ModoDeMira == true) {
					tim3 = 0;
					moveSpeed = 0;
					if (Input.GetButtonUp ("Fire1")) {
				
						SetAlpha(Skill3, 0.1f);
						StartCoroutine (SekiShi ());
				}
			} else if (Input.GetButtonUp ("Fire1")) { Skill3b = false; tim3 = 0; }
	}
#endregion
	if (vida > MaxVida)vida = MaxVida;
	if(vida < 0)vida = 0;
	// Health is clamped into 0..MaxVida first, so the hero is destroyed only when health reaches
	// exactly 0 after clamping.
	if (vida == 0)Destroy (gameObject);
	
	
	if (attack) {
		// Ataque sets attackTimer to cooldown before its first yield, so it is not started again
		// while it waits. When it finishes, it resets the timer to 0 and clears attack.
		if (attackTimer == 0)StartCoroutine (Ataque());
		
		if (attackTimer > 0)attackTimer -= Time.deltaTime;
		if (attackTimer < 0) attackTimer = 0;
	}
	
	if (atkanim){
		animation.Play("SaintAnim1");
		animation["SaintAnim1"].speed = 1;

	}
	
	if (atkanim4) {
		animation.CrossFade("SpiritHandKogaSlash");
		animation["SpiritHandKogaSlash"].speed = 1;
	}
	
	if (moveSpeed > 1){
		animation.Play("andar_001");
		animation["andar_001"].speed = 3;
	}
	
	
	float dist = 0;
	RaycastHit hit = new RaycastHit ();
	var ray = Camera.main.ScreenPointToRay (Input.mousePosition);


	// GetPoint(0) is the ray origin; target only becomes meaningful when the raycast below hits
	// World.
	var target = ray.GetPoint (dist);
	
	// attack is only set here, never cleared here; Ataque clears it once it ends.
	Collider[] hitColliders = Physics.OverlapSphere (transform.position, AttackRange, layer.value);
	for (var i=0; i<hitColliders.Length; i++) {
		
		if (hitColliders [i].tag == "Enemy") {
			attack = true;
		}
	}
	
	// Moves only while more than 3 units away, and speed is zeroed under 3, so the hero stops
	// about 3 units short of the tapped point.
	if(destinationDistance > 3)
	myTransform.position = Vector3.MoveTowards (myTransform.position, destinationPosition, moveSpeed * Time.deltaTime);
	// The distance is measured after the move, so the next frame's check uses it.
	destinationDistance = Vector3.Distance (destinationPosition, myTransform.position);
	if (destinationDistance < 3)
		moveSpeed = 0;
	if (Input.GetButton ("Fire1") && !tocandoemGUIs) {
		marcado = false;
	
			if (grouded == true) {
			// While SekiShi runs, skill2A is true and tap-walking uses speed 25 instead of 15.
			if(!skill2A)moveSpeed = 15;
			else moveSpeed = 25;
			Physics.IgnoreLayerCollision (9, 10, false);
					
			// Only hits on World-tagged colliders within 200 units set a destination. LookAt
			// passes the hero's own up vector, so the hero turns around its current up direction.
			if (Physics.Raycast (ray, out hit, 200)){
		if (hit.transform.tag == "World") {
			destinationPosition = hit.point;
			target = hit.point;
				myTransform.LookAt (target,transform.up);
		}
			}
			}
		
		}
		
}

	/// <summary>
	/// The red sphere has the same radius as the OverlapSphere enemy check in Update.
	/// </summary>
	public virtual void OnDrawGizmosSelected() {
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (transform.position, AttackRange);
	}
	public virtual IEnumerator Ataque() {
		attackTimer = cooldown;

		atkanim = true;
		Instantiate(atk, atktarget.transform.position, atktarget.transform.rotation);
		// The attack animation runs for one second while the atk object spawns at once.
		yield return new WaitForSeconds(1);
		atkanim = false;
		attack = false;
		attackTimer = 0;

	}
	
	public virtual IEnumerator Slash() {
		folego -= 60;
		Skill1b = false;
		ModoDeMira = false;
		atkanim = true;
		Seta.active = false;
		yield return new WaitForSeconds(1);
		// The slash object appears only after the one-second wind-up.
		Instantiate(Slashobj, Specialatktarget.transform.position, transform.rotation);
		atkanim = false;
	}

	public virtual IEnumerator Investida() {
		folego -= 80;
		Skill2b = false;
		ModoDeMira = false;
		Seta.active = false;
		yield return new WaitForSeconds(1);
		
		atkanim4 = true;
		// Ignores collisions between layers 9 and 8 during the dash and leaves them ignored after
		// it, as Start set them.
		Physics.IgnoreLayerCollision (9, 8, true);
		SpiritHand.active = true;
		
		yield return new WaitForSeconds(0.5f);
		GameObject clone = (GameObject)Instantiate(SalshAfterRun, transform.position, transform.rotation);
			// The spawned SalshAfterRun must have a rigidbody, because it is pushed forward with a
			// force of 1500.
			clone.rigidbody.AddForce (clone.transform.forward * 1500);
		yield return new WaitForSeconds(1);
		atkanim4 = false;
		SpiritHand.active = false;
		// Clears any velocity the hero built up during the dash.
		rigidbody.velocity = Vector3.zero;
		Physics.IgnoreLayerCollision (9, 8, true);
		
	}
	public virtual IEnumerator SekiShi() {
		folego -= 100;
		skill2A = true;
		moveSpeed = 25;
		Skill3b = false;
		ModoDeMira = false;
		atkanim3 = true;
		circularenergi.active = true;
		// skill2A and the energy ring last five seconds. Costing 100, the skill leaves folego at
		// -0.1, so it takes about 20 seconds to refill.
		Instantiate(Sekishik, atktarget.transform.position, transform.rotation);
		yield return new WaitForSeconds(5);
		skill2A = false;
		atkanim3 = false;
		circularenergi.active = false;

	}
	public virtual void  OnCollisionEnter ( Collision collision  ){
		// Each pickup adds one to its own counter, saves it at once under the key Awake reads, and
		// destroys the pickup object.
		if(collision.gameObject.tag == "Diamont"){
			dinheiroDiamont +=1;
			PlayerPrefs.SetInt("DinheiroDiamont", dinheiroDiamont);
			Destroy (collision.gameObject);
		}
		if(collision.gameObject.tag == "Rupe"){
			dinheiroRupe +=1;
			PlayerPrefs.SetInt("DinheiroRupe", dinheiroRupe);
			Destroy (collision.gameObject);
		}
		if(collision.gameObject.tag == "Coin"){
			dinheiro +=1;
			PlayerPrefs.SetInt("Dinheiro", dinheiro);
			Destroy (collision.gameObject);
		}	
		
	}
	/// <summary>
	/// vida is not changed here. The call shows the hit effect for 1.5 seconds and spawns TomarDano
	/// at the hero.
	/// </summary>
	public virtual void MenosVida() {
		BreakTheDefence = true;
		exposto = 1.5f;
		Instantiate(TomarDano, transform.position, transform.rotation);
	}
	public virtual void  Main (){}
}
