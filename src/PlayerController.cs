/*
 * Runs a click-to-move player. While grouded, holding Fire1 away from the skill buttons raycasts
 * the cursor onto a World-tagged surface and walks there at speed 15. folego refills over time and
 * gates three skill buttons. Pressing a button and holding past 0.5 s enters aiming, and releasing
 * Fire1 starts Slash, Investida or SekiShi. Enemy-tagged colliders within attackRange trigger
 * Ataque. Collisions collect currency kept in PlayerPrefs, and MenosVida starts a short exposed
 * state.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerController : MonoBehaviour {

	
	public Transform myTransform;
	public float destinationDistance;
	public Vector3 destinationPosition; 
	public float moveSpeed;
	public bool grouded;
	public bool marcado;
	public Transform inimigomarcado;
	public bool tocandoemGUIs;
	/// <summary>
	/// Seconds during which presses count as GUI touches and cannot start walking; starting at 3
	/// blocks walking for the first three seconds.
	/// </summary>
	public float guiTimer = 3;
	public Vector3 dir;
	public bool novocaminho;
	
	public int attackRange;
	public LayerMask layer;
	public float attackTimer;
	public float cooldown = 5.0f;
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
	public GameObject Mcircle;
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
	public float exposto;
	
	public GameObject Star;
	public GameObject Seta;
	public float folego;
	public float espCoolDown;
	
	public GameObject TomarDano;
	
	public virtual void  Awake (){
		// Layer 1 gives the walk clip priority over clips on the default layer 0 when they blend.
		animation["andar_001"].layer = 1;
		
		// MaxVida is taken from vida's Inspector value, so vida is later clamped to that starting
		// value.
		MaxVida = vida;
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts with no currency.
		dinheiro = PlayerPrefs.GetInt("Dinheiro");
		dinheiroRupe = PlayerPrefs.GetInt("DinheiroRupe");
		dinheiroDiamont = PlayerPrefs.GetInt("DinheiroDiamont");
	}
	
	public virtual void  Start (){
		planet = GameObject.FindGameObjectWithTag("World").transform;
		// Layers 8 and 9 are set to ignore each other here, and Investida sets the same pair
		// again, so it stays ignored after that skill finishes.
		Physics.IgnoreLayerCollision(8, 9, true);//para Hand
		Physics.IgnoreLayerCollision(8, 8, true);//para Hand
		Physics.IgnoreLayerCollision(9, 9, true);//para Body
		Physics.IgnoreLayerCollision(8, 10, true);//para Seta mover
		Physics.IgnoreLayerCollision(9, 11, true);//para Seta mira
		
		Skill1 = GameObject.Find("Skill1").guiTexture;
		Skill2 = GameObject.Find("Skill2").guiTexture;
		Skill3 = GameObject.Find("Skill3").guiTexture;
		
		Mcircle.active = false;
		Seta.active = false;
		
		folego = 100;
		
		Instantiate(Star, atktarget.transform.position, transform.rotation);
	}
	
	public virtual void  FixedUpdate (){
		// The current vida is written under the key VIDA on every physics step.
		PlayerPrefs.SetInt("VIDA",vida);
		Physics.IgnoreLayerCollision(1, 3, true);
		Physics.IgnoreLayerCollision(2, 4, true);
	}
	
	public virtual void  Update (){
		Color skillColor;
		
		// guiTimer is clamped to exactly 0, so this equality test is reliable; each skill-button
		// press resets it to 0.5 s.
		if(guiTimer == 0)tocandoemGUIs = false;
		
		if(guiTimer > 0)
		{
		 	tocandoemGUIs = true;
			guiTimer -= Time.deltaTime;
		if(guiTimer < 0)guiTimer = 0;
		}
		
		if(BreakTheDefence)
		{
			ComicHitEffect.active = true;
			if(exposto > 0) exposto -= Time.deltaTime;
			if(exposto < 0) exposto = 0;
			if(exposto == 0) BreakTheDefence = false;
		}
			else
			{
				ComicHitEffect.active = false;
			}
		
		
		// folego refills at 5 per second, and all icons stay at alpha 0.1 until it is full; e.g.
		// after Slash from full, 39.9 takes 12 s to return to 99.9.
		if(folego < 99.9f){
			folego += Time.deltaTime * 5;
			skillColor = Skill1.guiTexture.color;
			skillColor.a = 0.1f;
			Skill1.guiTexture.color = skillColor;
			skillColor = Skill2.guiTexture.color;
			skillColor.a = 0.1f;
			Skill2.guiTexture.color = skillColor;
			skillColor = Skill3.guiTexture.color;
			skillColor.a = 0.1f;
			Skill3.guiTexture.color = skillColor;
			}
		
		// Clamping to exactly 99.9 makes the folego == 99.9f checks below true only when the value
		// is fully refilled.
		if(folego >= 99.9f){
			folego = 99.9f;
			skillColor = Skill1.guiTexture.color;
			skillColor.a = 1;
			Skill1.guiTexture.color = skillColor;
			skillColor = Skill2.guiTexture.color;
			skillColor.a = 1;
			Skill2.guiTexture.color = skillColor;
			skillColor = Skill3.guiTexture.color;
			skillColor.a = 1;
			Skill3.guiTexture.color = skillColor;
			}
		
		// A skill arms only when folego is full; skillHoldTimer and ModoDeMira are shared by all
		// three skills.
		if(Input.GetButtonDown("Fire1") && Skill1.HitTest(Input.mousePosition)){
			tocandoemGUIs = true;
			guiTimer = 0.5f;
			if(folego == 99.9f)
				Skill1b = true;
			}
		
		if(Skill1b)
		{
			skillHoldTimer += Time.deltaTime;
			// Holding past 0.5 s enters aiming, which stops walking and shows Seta; releasing
			// sooner disarms the skill without spending folego.
			if(skillHoldTimer > 0.5f )ModoDeMira = true;
			
			if(ModoDeMira)
			{
				skillHoldTimer = 0;
				moveSpeed = 0;
				Seta.active = true;
			
			if(Input.GetButtonUp("Fire1"))
				{
					skillColor = Skill1.guiTexture.color;
					skillColor.a = 0.1f;
					Skill1.guiTexture.color = skillColor;
					// Slash clears Skill1b and ModoDeMira before its first yield, so aiming ends
					// in this same frame.
					StartCoroutine(Slash());
				}
			}
			else if(Input.GetButtonUp("Fire1")){ Skill1b = false; skillHoldTimer = 0; }
		}
		
		if(Input.GetButtonDown("Fire1") && Skill2.HitTest(Input.mousePosition) ){
			tocandoemGUIs = true;
			guiTimer = 0.5f;
			if(folego == 99.9f)
				Skill2b = true;
			}
		
		if(Skill2b)
		{
			skillHoldTimer += Time.deltaTime;
			if(skillHoldTimer > 0.5f )ModoDeMira = true;
			
			if(ModoDeMira)
			{
				skillHoldTimer = 0;
				moveSpeed = 0;
				Seta.active = true;
			
			if(Input.GetButtonUp("Fire1"))
				{
					skillColor = Skill2.guiTexture.color;
					skillColor.a = 0.1f;
					Skill2.guiTexture.color = skillColor;
					StartCoroutine(Investida());
				}
			}
			else if(Input.GetButtonUp("Fire1")){ Skill2b = false; skillHoldTimer = 0; }
		}
		
		if(Input.GetButtonDown("Fire1") && Skill3.HitTest(Input.mousePosition) ){
			tocandoemGUIs = true;
			guiTimer = 0.5f;
			if(folego == 99.9f)
				Skill3b = true;
			}
		
		if(Skill3b)
		{
			skillHoldTimer += Time.deltaTime;
			if(skillHoldTimer > 0.5f )ModoDeMira = true;
			
			// Unlike the other two skills, aiming here does not show Seta.
			if(ModoDeMira)
			{
				skillHoldTimer = 0;
				moveSpeed = 0;
				
			if(Input.GetButtonUp("Fire1"))
				{
					skillColor = Skill3.guiTexture.color;
					skillColor.a = 0.1f;
					Skill3.guiTexture.color = skillColor;
					StartCoroutine(SekiShi());
				}
			}
			else if(Input.GetButtonUp("Fire1")){ Skill3b = false; skillHoldTimer = 0; }
		}
		
		
		// vida is kept within 0..MaxVida, and the player object is destroyed when it reaches 0.
		if(vida > MaxVida)vida = MaxVida;
		if(vida < 0)vida = 0;
		if(vida == 0)Destroy(gameObject);
		
		
		// The enemy scan below raises attack. Ataque resets attackTimer and attack after one
		// second, so while an enemy stays in range the attack repeats about every second.
		if(attack)
		{
			if(attackTimer == 0)StartCoroutine(Ataque());
			
			if(attackTimer > 0)attackTimer -= Time.deltaTime;
			if(attackTimer < 0)attackTimer = 0;
		}
		
		if(atkanim)
		{
			animation.Play("SaintAnim2");
			animation["SaintAnim2"].speed = 1;
		}
		
		if(atkanim2)
		{
			animation.CrossFade("SaintAnim6");
			animation["SaintAnim6"].speed = 1;
		}
		
		if(atkanim3)
		{
			animation.CrossFade("SaintAnim7");
			animation["SaintAnim7"].speed = 1;
		}
		
		if(atkanim4)
		{
			animation.Play("SaintAnim6");
			animation["SaintAnim6"].speed = 1;
		}
		
		if(moveSpeed > 1)
		{
			animation.Play("andar_001");
			animation["andar_001"].speed = 3;
		}
		
		
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		// Only colliders on the layer mask within attackRange are returned, and any one tagged
		// Enemy arms the attack.
		Collider[] hitColliders =	Physics.OverlapSphere(transform.position, attackRange, layer);
	 					
		for(int i = 0; i < hitColliders.Length; i++)
		{
			if (hitColliders[i].tag == "Enemy"){
				attack = true;
			}
		}
		
		
		// Moves only while more than 3 units away, and speed is zeroed under 3, so the walk stops
		// about 3 units short of the clicked point.
		if(destinationDistance > 3.0f)
		    myTransform.position = Vector3.MoveTowards(
		
		myTransform.position,
		destinationPosition,
		moveSpeed * Time.deltaTime);
		
		// The distance is measured after the step, so the stop check and the next frame's move
		// test use the updated position.
		destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
		
		if(destinationDistance < 3.0f)
		{
			moveSpeed = 0;
		}
		
		
	// Jogador se movendo
		if (Input.GetButton("Fire1") && !tocandoemGUIs){
	    		marcado = false;
			
		if(grouded)
		{
			moveSpeed = 15;
			
	            	Physics.IgnoreLayerCollision(9, 10, false);//para Seta mover
			
		    		// Only hits on World-tagged colliders within 200 units set a destination;
		    		// LookAt keeps the character's current up axis.
		    		if(Physics.Raycast(ray, out hit, 200) && hit.transform.tag == "World"){
	            	 destinationPosition = hit.point;               

					Vector3 target = hit.point;  
					myTransform.LookAt(target, transform.up);
	        	}
	    	}
		}
		   
	}
	
	public virtual  void  OnDrawGizmosSelected (){
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, attackRange);
	}
	
	/// <summary>
	/// Spawns atk at atktarget and sets atkanim for one second, which makes Update play SaintAnim2.
	/// </summary>
	public virtual IEnumerator  Ataque (){
		attackTimer = cooldown;
		atkanim = true;

    var clone = Instantiate(atk, atktarget.transform.position, atktarget.transform.rotation);

		yield return new WaitForSeconds(1);
		atkanim = false;
		attack = false;
		attackTimer = 0;
	}
	
	/// <summary>
	/// Spends 60 folego at once, then after a one-second wind-up with Mcircle shown spawns Slashobj
	/// at Specialatktarget.
	/// </summary>
	public virtual IEnumerator  Slash (){
		folego -= 60;
		Skill1b = false;
		ModoDeMira = false;
		atkanim= true;
		Mcircle.active = true;
		Seta.active = false;
		
		yield return new WaitForSeconds(1);
	
	var clone1 = Instantiate(Slashobj, Specialatktarget.transform.position, transform.rotation);

		
		atkanim= false;
		
		Mcircle.active = false;
	}
	
	/// <summary>
	/// Spends 80 folego. After 1 s it plays SaintAnim6 through atkanim4 and spawns SalshAfterRun at
	/// the player. Two seconds later it hides Mcircle and zeroes the rigidbody velocity.
	/// </summary>
	public virtual IEnumerator  Investida (){
		folego -= 80;
		Skill2b = false;
		ModoDeMira = false;
		Mcircle.active = true;
		Seta.active = false;
		
		yield return new WaitForSeconds(1);
		
		atkanim4 = true;
		Physics.IgnoreLayerCollision(9, 8, true);//para Body não entrar na mão
				
		var clone = Instantiate(SalshAfterRun, transform.position, transform.rotation);
				
		yield return new WaitForSeconds(1);
		
		atkanim4 = false;
		yield return new WaitForSeconds(1);
		Mcircle.active = false;
		rigidbody.velocity = Vector3.zero;
		
		Physics.IgnoreLayerCollision(9, 8, true);//para Body não entrar na mão
	}
	
	/// <summary>
	/// Spends 100 folego, so a full 99.9 drops to -0.1 and needs about 20 s to refill; Sekishik
	/// spawns without a wind-up.
	/// </summary>
	public virtual IEnumerator  SekiShi (){
		folego -= 100;
		Skill3b = false;
		ModoDeMira = false;
		atkanim3 = true;
		
		Mcircle.active = true;
		
		var clone2 = Instantiate(Sekishik, atktarget.transform.position, transform.rotation);
		
		yield return new WaitForSeconds(1);
		atkanim3 = false;
		
		Mcircle.active = false;
		rigidbody.velocity = Vector3.zero;
	}
	
	/// <summary>
	/// Each pickup adds 1 to its counter, saves it under the key read in Awake, and destroys the
	/// pickup.
	/// </summary>
	public virtual  void  OnCollisionEnter ( Collision collision   ){
		
		if(collision.gameObject.tag == "Diamont")
		{
			dinheiroDiamont += 1;
			PlayerPrefs.SetInt("DinheiroDiamont",dinheiroDiamont);
			Destroy(collision.gameObject);
		}
		
		if(collision.gameObject.tag == "Rupe")
		{
			dinheiroRupe += 1;
			PlayerPrefs.SetInt("DinheiroRupe",dinheiroRupe);
			Destroy(collision.gameObject);
		}
		
		if(collision.gameObject.tag == "Coin")
		{
			dinheiro += 1;
			PlayerPrefs.SetInt("Dinheiro",dinheiro);
			Destroy(collision.gameObject);
		}
	}
	
	
	/// <summary>
	/// Update shows ComicHitEffect while exposto counts down from 1.5 s and clears BreakTheDefence
	/// when it reaches 0.
	/// </summary>
	public virtual  void  MenosVida (){
		BreakTheDefence = true;
		exposto = 1.5f;
		Instantiate(TomarDano, transform.position, transform.rotation);
	}
	public virtual void Main (){}
}
