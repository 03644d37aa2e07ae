/*
 * Controls the player character: a held tap on a surface tagged "World" walks it there, enemies
 * inside DetectionRadius trigger a timed basic attack, and three on-screen skills spend a
 * regenerating stamina value, folego. Update drives all of this each frame and starts coroutines
 * for attacks and skills. These coroutines set and later clear flags such as atkanim, which Update
 * turns into animations. tGUI and tocandoemGUIs stop a tap on a skill button from also being read
 * as a move order, and all three skills share tim3 and ModoDeMira. Health and picked-up currency
 * are written to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class Shaw : MonoBehaviour {
	public Transform myTransform;
	public float destinationDistance;
	public Vector3 destinationPosition;
	public float moveSpeed;
	/// <summary>
	/// Move orders are accepted only while this is true.
	/// </summary>
	public bool grouded;
	public bool marcado;
	public Transform inimigomarcado;
	public bool tocandoemGUIs;
	/// <summary>
	/// Starts at 3, so taps do not move the player during the first three seconds. A skill button
	/// press resets it to 0.5.
	/// </summary>
	public float tGUI = 3;
	public void Start () {
		// Start needs an object tagged "World" and objects named "Skill1" to "Skill3" in the
		// scene.
		planet = GameObject.FindGameObjectWithTag ("World").transform;
		Physics.IgnoreLayerCollision (8, 9);
		Physics.IgnoreLayerCollision (8, 8);
		Physics.IgnoreLayerCollision (9, 9);
		Physics.IgnoreLayerCollision (8, 10);
		Physics.IgnoreLayerCollision (9, 11);
		Skill1 = GameObject.Find ("Skill1").guiTexture;
		Skill2 = GameObject.Find ("Skill2").guiTexture;
		Skill3 = GameObject.Find ("Skill3").guiTexture;
		// folego starts at 100, above the 99.9 cap, so the first Update clamps it to exactly 99.9
		// and the skills are usable at once.
		Seta.active = false;
		folego = 100;
		Instantiate (Star, atktarget.transform.position, transform.rotation);
	}
	public void Awake () {
		animation ["andar_001"].layer = 1;
		// Awake runs before Start, so MaxVida captures the health set on the component as the
		// upper bound that Update clamps to.
		MaxVida = vida;
		dinheiro = PlayerPrefs.GetInt ("Dinheiro");
		dinheiroRupe = PlayerPrefs.GetInt ("DinheiroRupe");
		dinheiroDiamont = PlayerPrefs.GetInt ("DinheiroDiamont");

	}
	public void FixedUpdate () {
		// Health is saved under "VIDA" on every physics step, so the stored value follows vida.
		PlayerPrefs.SetInt ("VIDA", vida);
		Physics.IgnoreLayerCollision (1, 3);
		Physics.IgnoreLayerCollision (2, 4);
	}
	public float tim3;
	public int vida;
	public float cooldown = 5f;
	public GameObject atktarget;
	public GameObject atk;
	public bool attack;
	public bool atkanim;
	public bool atkanim2;
	public bool atkanim3;
	public bool atkanim4;
	/// <summary>
	/// Sets the radius of the enemy search sphere, which OnDrawGizmosSelected also draws in the
	/// editor.
	/// </summary>
	public int DetectionRadius;
	public LayerMask layer;
	public float attackTimer;
	public Vector3 dir;
	public bool novocaminho;
	public bool ModoDeMira;
	public GameObject Slashobj;
	public GUITexture Skill1;
	public GUITexture Skill2;
	public GUITexture Skill3;
	public bool Skill1b;
	public bool Skill2b;
	public bool Skill3b;
	public GameObject SalshAfterRun;
	public GameObject Sekishik;
	public bool invensivel;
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
	/// Stamina for the skills: it refills at 5 per second up to 99.9, and a skill can only be armed
	/// at exactly 99.9.
	/// </summary>
	public float folego;
	public float espCoolDown;
	public GameObject TomarDano;
	public void Update () {
		// tocandoemGUIs stays true while tGUI counts down and turns false once tGUI reaches 0.
		// Movement ignores presses while it is true.
		if (tGUI == 0)			
			tocandoemGUIs = false;
		if(tGUI >0){
			tocandoemGUIs = true;
			tGUI -= Time.deltaTime;
			if(tGUI < 0)
			tGUI = 0;
		}
		// MenosVida starts this state, and ComicHitEffect stays visible while exposto counts down
		// from 1.5 s.
		if (BreakTheDefence == true) {
			ComicHitEffect.active = true;
			if(exposto> 0)
				exposto -= Time.deltaTime;
			if(exposto < 0)
				exposto = 0;
			if(exposto == 0)
				BreakTheDefence = false;
		}else
			ComicHitEffect.active = false;

		// Skill icons dim to alpha 0.1 while stamina refills and return to full alpha at the cap.
		// For example, Slash takes folego from 99.9 to 39.9, which needs 60 / 5 = 12 seconds to
		// refill.
		if (folego < 99.9f) {
						folego += Time.deltaTime * 5;
						Color skillColor = Skill1.guiTexture.color;
						skillColor.a = 0.1f;
						Skill1.guiTexture.color = skillColor;
						skillColor = Skill2.guiTexture.color;
						skillColor.a = 0.1f;
						Skill2.guiTexture.color = skillColor;
						skillColor = Skill3.guiTexture.color;
						skillColor.a = 0.1f;
						Skill3.guiTexture.color = skillColor;
				}
		if (folego >= 99.9f) {
						// Clamping assigns exactly 99.9f, which is what lets the equality checks
						// below succeed.
						folego = 99.9f;
			Color skillColor = Skill1.guiTexture.color;
			skillColor.a = 1;
			Skill1.guiTexture.color = skillColor;
			skillColor = Skill2.guiTexture.color;
			skillColor.a = 1;
			Skill2.guiTexture.color = skillColor;
			skillColor = Skill3.guiTexture.color;
			skillColor.a = 1;
			Skill3.guiTexture.color = skillColor;
				}
	// The press marks the GUI as touched for 0.5 s so it is not also read as a move order. The
	// skill is armed only when stamina is full.
	if(Input.GetButtonDown("Fire1") && Skill1.HitTest(Input .mousePosition)){
			tocandoemGUIs = true;
			tGUI = 0.5f;
			if(folego == 99.9f)
				Skill1b = true;
		}
		
		// Holding longer than 0.5 s enters aiming: the player stops and the arrow Seta shows.
		// Releasing before that cancels the skill. Releasing while aiming starts Slash, which
		// clears Skill1b and ModoDeMira before its first wait, so it starts only once.
		if(Skill1b == true){
			tim3 += Time.deltaTime;
			if(tim3 > 0.5f)
				ModoDeMira = true;
			
			if(ModoDeMira){
				tim3 = 0;
				moveSpeed = 0; 
				Seta.active = true;
				
				if(Input.GetButtonUp("Fire1")){
					Color skillColor = Skill1.guiTexture.color;
					skillColor.a = 0.1f;
					Skill1.guiTexture.color = skillColor;
					StartCoroutine (Slash());	
				}
			} else if(Input.GetButtonUp("Fire1")){ Skill1b = false; tim3 = 0; }
		}
		
		if(Input.GetButtonDown("Fire1") && Skill2.HitTest(Input .mousePosition)){
			tocandoemGUIs = true;
			tGUI = 0.5f;
			if(folego == 99.9f)
				Skill2b = true;
		}
		
		// Follows the same hold-and-release flow as Skill1 and ends in Investida.
		if(Skill2b == true){
			tim3 += Time.deltaTime;
			if(tim3 > 0.5f)
				ModoDeMira = true;
			if(ModoDeMira){
				tim3 = 0;
				moveSpeed = 0; 
				Seta.active = true;
				
				if(Input.GetButtonUp("Fire1")){
						Color skillColor = Skill2.guiTexture.color;
						skillColor.a = 0.1f;
						Skill2.guiTexture.color = skillColor;
						StartCoroutine (Investida());								
				}
			} else if(Input.GetButtonUp("Fire1")){ Skill2b = false; tim3 = 0; }
		}
		if(Input.GetButtonDown("Fire1") && Skill3.HitTest(Input .mousePosition)){
			tocandoemGUIs = true;
			tGUI = 0.5f;
			if(folego == 99.9f)
				Skill3b = true;
		}
		// Follows the same flow again but does not show Seta. SekiShi costs 100, which leaves
		// folego at -0.1, so the refill takes about 20 seconds.
		if(Skill3b == true){
			tim3 += Time.deltaTime;
			if(tim3 > 0.5f)
				ModoDeMira = true;
			
			if(ModoDeMira){
				tim3 = 0;
				moveSpeed = 0; 
				if(Input.GetButtonUp("Fire1")){
					Color skillColor = Skill3.guiTexture.color;
					skillColor.a = 0.1f;
					Skill3.guiTexture.color = skillColor;
						StartCoroutine (SekiShi());
				}
			} else if(Input.GetButtonUp("Fire1")){ Skill3b = false; tim3 = 0; }
		}
		if (vida > MaxVida)
			vida = MaxVida;
		if (vida < 0)
			vida = 0;
		// At zero health the player object is destroyed.
		if (vida == 0)
			Destroy (gameObject);
		if (attack == true) {
			// Ataque sets attackTimer to cooldown at once, so it is not restarted on the next
			// frame. After one second it clears the timer and attack, and if an enemy is still in
			// range the next attack follows.
			if(attackTimer == 0){
				StartCoroutine (Ataque());

			}
			if(attackTimer > 0)
				attackTimer -= Time.deltaTime;
			if(attackTimer < 0)
				attackTimer = 0;
		}
		
		///////////// ANIM /////////////////
		if (atkanim  == true) {
			
			// Each flag plays its clip for as long as the coroutine that set it keeps it true.
			animation.Play ("SaintAnim4");
			animation["SaintAnim4"].speed = 1;

		}
		if (atkanim2 == true) {

			animation.CrossFade ("SaintAnim3");
			animation["SaintAnim3"].speed = 1;
		}
		if (atkanim3 ==true) {

			animation.CrossFade ("SaintAnim7");
			animation["SaintAnim7"].speed = 1;
		}		
		if (atkanim4 ==true) {

			animation.CrossFade ("SaintAnim3");
			animation["SaintAnim3"].speed = 1;
		}
		
		
		// The walk clip plays only while speed is above 1, which means 15 while walking and 0 once
		// stopped.
		if(moveSpeed>1){
			animation.Play("andar_001");
			animation["andar_001"].speed = 3;}
		

///////////////////////////////////////////////////////////
		var plane = new Plane(Vector3.up, myTransform.position);  
		var dist = 0;
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		var hitpoint = ray.GetPoint(dist);
		var targetRotation = Quaternion.LookRotation(hitpoint - transform.position); 
		// Any collider on the chosen layers that has tag "Enemy" and lies inside DetectionRadius
		// switches attack on. Only Ataque switches it off.
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, DetectionRadius , layer);        
		for(int i =0; i < hitColliders.Length; i++){       
			if(hitColliders[i].tag == "Enemy")      
				attack = true; 	
		}   
		Vector3 normalR = Vector3.zero;
		var normal = (planet.transform.position - transform.position).normalized;
		var tangent = Vector3.Cross (transform.right, normal);
		// Uses the distance from the previous frame, since it is recomputed below. Within 3 units
		// the speed drops to 0, so the player stops about 3 units from the tapped point.
		if(destinationDistance > 3){
			myTransform.position = Vector3.MoveTowards(myTransform.position, destinationPosition, moveSpeed * Time.deltaTime);}
		destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
		if(destinationDistance < 3)
			moveSpeed = 0;
		// Holding the button updates the destination every frame, but the press is ignored right
		// after a skill button was touched.
		if(Input.GetButton("Fire1") && tocandoemGUIs == false){
			marcado = false;
			
			if(grouded == true){
				// Walking speed is 15, which at 60 frames per second is 0.25 units per frame
				// toward the point.
				moveSpeed = 15;
				// Restores collisions between layers 9 and 10, which Start turned off.
				Physics.IgnoreLayerCollision (9, 10, false);
				var top = transform.position + new Vector3(0,10,0);
				// The ray reaches 200 units, and only hits on objects tagged "World" become a
				// destination. The player then turns to face that point.
				if(Physics.Raycast(ray, out hit, 200) && hit.transform.tag == "World"){
					destinationPosition = hit.point; 
					hitpoint = hit.point; 												
					targetRotation = Quaternion.LookRotation(hitpoint - transform.position);  
					normalR = hit.normal;
					myTransform.LookAt(hitpoint, transform.up);
				}
			}
		}	
	}
	public void OnDrawGizmosSelected() {		
		Gizmos.color = Color.red;      
		Gizmos.DrawWireSphere(transform.position, DetectionRadius); 
	}
	public IEnumerator Ataque () {
		// Set before the first wait, so Update does not start a second attack while this one runs.
		attackTimer = cooldown;
		atkanim = true;
		GameObject clone;
		// Spawns the attack object at atktarget's position and rotation.
		clone = Instantiate(atk, atktarget.transform.position, atktarget.transform.rotation) as GameObject;
		yield return new WaitForSeconds(1);
		atkanim = false;
		attack = false;
		attackTimer = 0;
	}
	/// <summary>
	/// Costs 60 stamina. After the one-second animation it spawns Slashobj at atktarget, facing the
	/// player's direction, and pushes it forward with a force of 1000.
	/// </summary>
	public IEnumerator Slash () {
		folego -= 60;
		Skill1b = false;
		ModoDeMira = false;
		atkanim = true;
		Seta.active = false;
		yield return new WaitForSeconds(1);
		GameObject clone;
		clone = Instantiate(Slashobj, atktarget.transform.position, transform.rotation) as GameObject;
		clone.rigidbody.AddForce(clone.transform.forward * 1000);
		atkanim = false;
	}
	public IEnumerator Investida () {
		// Costs 80. The dash effect SalshAfterRun is spawned at the player's own position after
		// the one-second wait.
		folego -= 80;
		Skill2b = false;
		ModoDeMira = false;
		Seta.active = false;

		
		yield return new WaitForSeconds(1);
		atkanim4 = true;
		// Layers 9 and 8 pass through each other for the 0.2 s dash. Afterwards they stay ignored,
		// as Start set them, and the velocity is zeroed.
		Physics.IgnoreLayerCollision (9, 8);
		GameObject clone;
		clone = Instantiate(SalshAfterRun, this.transform.position, transform.rotation) as GameObject;
		yield return new WaitForSeconds(0.2f);
		atkanim4 = false;
		this.rigidbody.velocity = Vector3.zero;
		Physics.IgnoreLayerCollision (9, 8, true);
		
	}
	public IEnumerator SekiShi (){
		// Costs 100. invensivel stays true for 8 seconds in all: 1 before the effect spawns and 7
		// after.
		folego -= 100;
		Skill3b = false;
		ModoDeMira = false;
		
		atkanim3 = true;
		invensivel = true;
		yield return new WaitForSeconds(1);
		GameObject clone;
		clone = Instantiate(Sekishik, atktarget.transform.position, transform.rotation) as GameObject;
		atkanim3 = false;
		yield return new WaitForSeconds(7);
		invensivel = false;
		
	}
	
	/// <summary>
	/// Each pickup raises its counter by one, saves it at once under the same key that Awake reads,
	/// and destroys the pickup.
	/// </summary>
	public void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Diamont"){
			dinheiroDiamont++;
			PlayerPrefs.SetInt("DinheiroDiamont", dinheiroDiamont);
			Destroy(collision.gameObject);
		}
		if(collision.gameObject.tag == "Rupe"){
			dinheiroRupe++;
			PlayerPrefs.SetInt("DinheiroRupe", dinheiroRupe);
			Destroy(collision.gameObject);
		}
		if(collision.gameObject.tag == "Coin"){
			dinheiro++;
			PlayerPrefs.SetInt("Dinheiro", dinheiro);
			Destroy(collision.gameObject);
		}
	}
	/// <summary>
	/// Leaves vida unchanged. It opens a 1.5 s exposed window shown by ComicHitEffect and spawns
	/// the TomarDano effect.
	/// </summary>
	public void MenosVida() {
		BreakTheDefence = true;
		exposto = 1.5f;
		Instantiate(TomarDano, transform.position, transform.rotation);
	}
}
