/*
 * Controls a player character: clicks on ground tagged World set a destination the character walks
 * to, an Enemy-tagged collider inside AttackRadius starts the timed Ataque, and three GUI skill
 * buttons launch the Slash, Investida and SekiShi coroutines. A skill needs full stamina (folego
 * at 99.9), a press held over 0.5 s to enter aim mode, and a release to fire, and all three skills
 * share SkillHoldTimer and ModoDeMira. The coroutines only raise flags such as atkanim, and Update
 * turns those flags into animation calls each frame. Picked-up currency is counted and saved to
 * PlayerPrefs, and when vida reaches zero the object is destroyed.
 */
using UnityEngine;
using System.Collections;
// Procura, movimenta e ataca inimigos.
[System.Serializable]
public class Kura : MonoBehaviour {
	//Movimento Click
	public Transform myTransform;				//this Transform
	/// <summary>
	/// Distance to destinationPosition, measured at the end of the previous Update; the player
	/// moves only while it is above 3 units.
	/// </summary>
	public float destinationDistance;
	public Vector3 destinationPosition;			//The destination Point
	public float moveSpeed;						//Move speed
	/// <summary>
	/// Clicks set a new destination only while this is true; this class only reads it.
	/// </summary>
	public bool grouded;
	public bool marcado = false;
	public  Transform inimigomarcado;
	public  bool tocandoemGUIs = false;
	/// <summary>
	/// Seconds left during which clicks count as GUI touches and don't move the player; the
	/// starting value of 3 blocks click-to-move for the first 3 seconds, and each skill-button
	/// press resets it to 0.5.
	/// </summary>
	public  float GuiTouchTimer = 3;
	public Vector3 dir;
	public bool novocaminho;
	
	//Ataque
	public int AttackRadius;
	public LayerMask layer;						//Affected Layers
	public float attackTimer;
	/// <summary>
	/// Ataque loads attackTimer with this value but clears it after its one-second wait, so with 5
	/// the timer only falls to about 4 before it is forced to 0.
	/// </summary>
	public float cooldown = 5;
	//Alvo
	public GameObject atktarget;
	//Habilidade Especial
	public GameObject Specialatktarget;
	//Objeto
	public GameObject atk;	
	public bool attack;
	//Animação
	public bool atkanim;
	public bool atkanim2;
	public bool atkanim3;
	public bool atkanim4;
	
	//Habilidades especiais
	public int vida;
	
	//Bool
	public bool ModoDeMira = false;
	public GameObject Slashobj, SpiritHand, slashef;
	public GameObject SpiritHandRig;

	public GUITexture Skill1, Skill2, Skill3;
	public bool Skill1b, Skill2b, Skill3b;
	public GameObject SalshAfterRun, Sekishik;

	public float SkillHoldTimer;
	
	/// <summary>
	/// Copied from vida in Awake, so the Inspector value of vida is also the cap that Update
	/// enforces.
	/// </summary>
	public int MaxVida;
	public Transform planet;
	
	
	public GameObject topray;
	public Camera cam;
	public int dinheiro;
	public int dinheiroRupe;
	public int dinheiroDiamont;
	public GameObject ComicHitEffect;
	public bool BreakTheDefence = false;
	public  float exposto;
	public GameObject Star;
	public GameObject Seta;
	/// <summary>
	/// Stamina from 0 to 99.9; it regains 5 per second, and Slash, Investida and SekiShi cost 60,
	/// 80 and 100. Example: a Slash from 99.9 leaves 39.9, which takes 12 s to refill.
	/// </summary>
	public float folego;
	public float espCoolDown;
	public GameObject TomarDano;
	
	public virtual void Awake(){
		// Play stops only clips on the same layer by default, so the walk clip on layer 1 doesn't
		// stop attack clips on the default layer, and layer 1 takes weight first while both play.
		animation["andar_001"].layer = 1;
		//Valor Vida Max - começa com o valor da vida
		MaxVida = vida;
		// GetInt returns 0 for a key that was never saved, so a first run starts with no money;
		// OnCollisionEnter writes the same keys back.
		dinheiro = PlayerPrefs.GetInt("Dinheiro");
		dinheiroRupe = PlayerPrefs.GetInt("DinheiroRupe");
		dinheiroDiamont = PlayerPrefs.GetInt("DinheiroDiamont");
				
		
	}
	public virtual void Start () {
		
		// An object tagged World must exist in the scene when Start runs.
		planet = GameObject.FindGameObjectWithTag("World").transform;
		// Layers 8 to 11 stop colliding with these pairs for the whole session. Investida sets 9
		// against 8 ignored again for its dash and after it.
		Physics.IgnoreLayerCollision(8, 9, true);//selecao
		Physics.IgnoreLayerCollision(8, 8, true);//salva objeto
		Physics.IgnoreLayerCollision(9, 9, true);//chao
		Physics.IgnoreLayerCollision(8, 10, true);//coleta
		Physics.IgnoreLayerCollision(9, 11, true);//inimigo

		// GameObject.Find only finds active objects, so Skill1 to Skill3 must be active in the
		// scene.
		Skill1 = GameObject.Find("Skill1").guiTexture;
		Skill2 = GameObject.Find("Skill2").guiTexture;
		Skill3 = GameObject.Find("Skill3").guiTexture;
		
		SpiritHand.active = false;
		slashef.active = false;
		
		Seta.active = false;
		
		folego = 100;
		
		// Spawns one Star at atktarget's position, so atktarget must be assigned before Start.
		Instantiate(Star, atktarget.transform.position, transform.rotation);
	}
	/// <summary>
	/// Writes vida to the VIDA key on every physics step and repeats the two layer ignores on each
	/// step.
	/// </summary>
	public virtual void FixedUpdate(){
		
		//Salvar Vida
		PlayerPrefs.SetInt("VIDA", vida);
		
		Physics.IgnoreLayerCollision(1, 3, true);//Player com inimigos
		Physics.IgnoreLayerCollision(2, 4, true);//Ignorar colisao dos raios	
	}
	public virtual void Update () {
		
		// The clamp below sets the timer to exactly 0, and that is what lets this equality test
		// end the GUI-touch state. For example, the 0.5 set by a button press blocks movement for
		// about half a second.
		if(GuiTouchTimer == 0){
			
			tocandoemGUIs = false;
		}
		if(GuiTouchTimer > 0){
			tocandoemGUIs = true;
			GuiTouchTimer -= Time.deltaTime;	
			if(GuiTouchTimer < 0){
				GuiTouchTimer = 0;	
			}
		}
		
		// While exposed, ComicHitEffect stays active until exposto counts down and is clamped to
		// 0; MenosVida sets exposto to 1.5 s.
		if(BreakTheDefence){	
			ComicHitEffect.active = true;
			if(exposto > 0){
				exposto -= Time.deltaTime;
			
			}
			if(exposto < 0){
				exposto = 0;

			}
			if(exposto == 0){
				BreakTheDefence = false;

			}
		}else{
			ComicHitEffect.active = false;

		}
		
		// The skill buttons are dimmed to alpha 0.1 while stamina refills.
		if(folego < 99.9f){
			folego += Time.deltaTime * 5;
			#region BackRecovery
			
			SetSkillAlpha(Skill1, 0.1f);
			SetSkillAlpha(Skill2, 0.1f);
			SetSkillAlpha(Skill3, 0.1f);
			#endregion
		}
		
		// Regeneration overshoots 99.9, so this clamp is what lets the exact folego == 99.9f tests
		// below pass.
		if(folego >= 99.9f){
				folego = 99.9f;
				
				#region BackRecovery
				SetSkillAlpha(Skill1, 1);
				SetSkillAlpha(Skill2, 1);
				SetSkillAlpha(Skill3, 1);
				#endregion
		}
		
		
		// A press on the button always blocks movement for 0.5 s, but it arms the skill only when
		// stamina is full.
		if(Input.GetButtonDown("Fire1") && Skill1.HitTest(Input.mousePosition)){
			tocandoemGUIs = true;
			GuiTouchTimer = 0.5f;
			if(folego == 99.9f){
				Skill1b = true;
			}
			
		}
		//Pull
		if(Skill1b){
			// Holding past 0.5 s enters aim mode, which stops the player and shows the Seta arrow
			// until the release fires the skill; releasing earlier cancels the hold and resets the
			// timer.
			SkillHoldTimer += Time.deltaTime;
			if(SkillHoldTimer > 0.5f){
				ModoDeMira = true;
			}
			if(ModoDeMira == true){
				SkillHoldTimer = 0;
				moveSpeed = 0;
				Seta.active = true;
				if(Input.GetButtonUp("Fire1")){
					
					SetSkillAlpha(Skill1, 0.1f);
					
					// StartCoroutine runs Slash at once up to its first yield, and Slash clears
					// Skill1b and ModoDeMira there, so only one Slash starts per release.
					StartCoroutine(Slash());
				}
			} else if(Input.GetButtonUp("Fire1")){ Skill1b = false; SkillHoldTimer = 0; }
		}
		
		if(Input.GetButtonDown("Fire1") && Skill2.HitTest(Input.mousePosition)){
			tocandoemGUIs = true;
			GuiTouchTimer = 0.5f;
			if(folego == 99.9f){
				Skill2b = true;
			}
			
		}
		//Investida
		if(Skill2b){
			SkillHoldTimer += Time.deltaTime;
			if(SkillHoldTimer > 0.5f){
				ModoDeMira = true;
			}
			if(ModoDeMira == true){
				SkillHoldTimer = 0;
				moveSpeed = 0;
				Seta.active = true;
				if(Input.GetButtonUp("Fire1")){
					
					SetSkillAlpha(Skill2, 0.1f);
					
					StartCoroutine(Investida());
				}
			} else if(Input.GetButtonUp("Fire1")){ Skill2b = false; SkillHoldTimer = 0; }
		}
		
		if(Input.GetButtonDown("Fire1") && Skill3.HitTest(Input.mousePosition)){
			tocandoemGUIs = true;
			GuiTouchTimer = 0.5f;
			if(folego == 99.9f){
				Skill3b = true;
			}
			
		}
		//Sekishik
		if(Skill3b){
			SkillHoldTimer += Time.deltaTime;
			if(SkillHoldTimer > 0.5f){
				ModoDeMira = true;
			}
			if(ModoDeMira == true){
				SkillHoldTimer = 0;
				moveSpeed = 0;
				Seta.active = true;
				if(Input.GetButtonUp("Fire1")){
					
					SetSkillAlpha(Skill3, 0.1f);
					
					StartCoroutine(SekiShi());
				}
			} else if(Input.GetButtonUp("Fire1")){ Skill3b = false; SkillHoldTimer = 0; }
		}
			

		//Limitar Vida.
		if(vida > MaxVida){
			
			vida = MaxVida;
		}
		if(vida < 0){
			vida = 0;
		}
		
		//Morrer
		if(vida == 0){
			// Destroying the object removes this component too, which ends its Update calls and
			// its running coroutines.
			Destroy(gameObject);	
		}
		
		//falar qual o objeto está atacando
		if(attack){
			// The overlap check set attack in an earlier frame; a new Ataque starts only once
			// attackTimer is back at 0.
			if(attackTimer == 0){
				StartCoroutine(Ataque());
					
			}
			
			if(attackTimer > 0){
				attackTimer -= Time.deltaTime;		
			}
			
			if(attackTimer < 0){
				attackTimer = 0;
			}
				
		}

		// The coroutines raise and lower these flags; Update re-issues the clip every frame while
		// a flag is set.
		if(atkanim){
			animation.Play("SaintAnim4");
			animation["SaintAnim4"].speed = 1;
			
		}
		if(atkanim2){
			animation.CrossFade("SkillKura2");
			animation["SkillKura2"].speed = 1;
			
		}
		
		if(atkanim3){
			animation.CrossFade("SkillKura1");
			animation["SkillKura1"].speed = 1;
			
		}
		if(atkanim4){
			animation.Play("SkillKura2");
			animation["SkillKura2"].speed = 1;
			
		}
		
		// moveSpeed is 15 while click-moving, and 0 once the player is within 3 units of the
		// destination or in aim mode.
		if(moveSpeed > 1){
			
			animation.Play("andar_001");
			animation["andar_001"].speed = 3;
		}
	
		

		//Colisão Inimigo
		RaycastHit hit;
		// Camera.main requires a camera tagged MainCamera.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		Vector3 target;
		
		//Colisor do ataque
		Collider[] hitColliders = Physics.OverlapSphere( transform.position, AttackRadius, layer);
		// Any collider that is on the layer mask, within AttackRadius and tagged Enemy sets
		// attack; nothing here clears the flag, only Ataque does.
		for(int i = 0; i < hitColliders.Length; i ++)
       	if(hitColliders[i].tag == "Enemy"){
       		
       		attack = true;	
       	}
		
		//Movimentação em posição de interação
		if(destinationDistance > 3f){
			
			// Uses the distance from an earlier frame, so a destination set by a click below
			// starts moving the player on a later frame; MoveTowards never passes the target.
			myTransform.position = Vector3.MoveTowards(myTransform.position, destinationPosition, moveSpeed * Time.deltaTime);
		}
		//Calcula Distancia de interação
		destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
		//Controlador de Velocidade
		if(destinationDistance < 3){	
			// Within 3 units the player stops, so it halts up to 3 units short of the clicked
			// point.
			moveSpeed = 0;
		}
		
		//Movimento por click e rotação
		if (Input.GetButton ("Fire1")) {
			
			// A ray hit within 200 units on a collider tagged World becomes the new destination,
			// and LookAt with transform.up turns the player toward it around its current up axis.
			if(!tocandoemGUIs){
				marcado = false;
				if(grouded ==true){
					
					Physics.IgnoreLayerCollision(9, 10, false);//chao coleta
					
					//Velocidade normal de movimento
					moveSpeed = 15;
					if (Physics.Raycast(ray, out hit, 200) && hit.transform.tag == "World") {
						
						destinationPosition = hit.point;
						target = hit.point;
						myTransform.LookAt(target, transform.up);
						
					}
					
				}
				
			}
			
		}
		
	}

	/// <summary>
	/// Color is a struct, so the alpha is changed on a copy and the copy is assigned back.
	/// </summary>
	void SetSkillAlpha(GUITexture skill, float alpha){
		Color color = skill.guiTexture.color;
		color.a = alpha;
		skill.guiTexture.color = color;
	}

	public virtual void OnDrawGizmosSelected () {
		
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (transform.position, AttackRadius);
	}
	
	//Ataque
	public virtual IEnumerator Ataque(){
		// Spawns the atk object at atktarget and shows the attack animation for one second, then
		// clears attack so the overlap check must find an enemy again.
		attackTimer = cooldown;
		atkanim = true;
		var clone = Instantiate (atk,atktarget.transform.position, atktarget.transform.rotation);
		
		yield return new WaitForSeconds(1);
		atkanim = false;
		attack = false;
		attackTimer = 0;
		
	}
	//Ataque
	public virtual IEnumerator Slash(){
		// Spends 60 stamina and leaves aim mode at once, then after one second spawns Slashobj at
		// Specialatktarget, facing the player's direction.
		folego -= 60;
		Skill1b = false;
		 ModoDeMira = false;
		atkanim = true;
		Seta.active = false;
		
		yield return new WaitForSeconds(1);
		
		
		var clone1 = Instantiate (Slashobj,Specialatktarget.transform.position, transform.rotation);
		

		
		atkanim = false;
		
	}
	
	/// <summary>
	/// Costs 80 stamina. After a one-second wait it drives the rigidbody forward at 15 units per
	/// second for two seconds with SpiritHand and slashef shown, spawns SalshAfterRun at the start,
	/// then stops the rigidbody.
	/// </summary>
	public virtual IEnumerator Investida(){
		folego -= 80;
		Skill2b = false;
		ModoDeMira = false;
		Seta.active = false;
			
		yield return new WaitForSeconds(1);
		
		atkanim4 = true;
		
		
		Physics.IgnoreLayerCollision(9, 8, true);//chao salva objeto
		
		rigidbody.velocity =  transform.forward * 15;
		SpiritHand.active = true;
		slashef.active = true;
		var clone2 = Instantiate (SalshAfterRun,transform.position, transform.rotation);
		yield return new WaitForSeconds(2);
		
		
		
		atkanim4 = false;
		SpiritHand.active = false;
		slashef.active = false;
		rigidbody.velocity = Vector3.zero;
		Physics.IgnoreLayerCollision(9, 8, true);
		
		
		
	}
	
	/// <summary>
	/// Costs 100, so from 99.9 stamina drops to -0.1 and needs 20 s to refill. Unlike the other
	/// skills it dashes at once, for one second, and spawns Sekishik at atktarget.
	/// </summary>
	public virtual IEnumerator SekiShi(){
		folego -= 100;
		Skill3b = false;
		ModoDeMira = false;
		atkanim3 = true;
		
		rigidbody.velocity =  transform.forward * 15;

		SpiritHand.active = true;
		slashef.active = true;
		
		var clone3 = Instantiate (Sekishik,atktarget.transform.position, transform.rotation);
		Seta.active = false;
		yield return new WaitForSeconds(1);

		atkanim3 = false;
		SpiritHand.active = false;
		slashef.active = false;
		rigidbody.velocity = Vector3.zero;

		
		
	}
	/// <summary>
	/// A collider tagged Diamont, Rupe or Coin adds one to its own counter, which is saved right
	/// away, and the pickup is destroyed.
	/// </summary>
	public virtual void OnCollisionEnter (Collision collision) {
		if(collision.gameObject.tag == "Diamont"){			
			dinheiroDiamont += 1;
			PlayerPrefs.SetInt("DinheiroDiamont", dinheiroDiamont);
			Destroy(collision.gameObject);
		}
		if(collision.gameObject.tag == "Rupe"){			
			dinheiroRupe += 1;
			PlayerPrefs.SetInt("DinheiroRupe", dinheiroRupe);
			Destroy(collision.gameObject);
		}
		if(collision.gameObject.tag == "Coin"){			
			dinheiro += 1;
			PlayerPrefs.SetInt("Dinheiro", dinheiro);
			Destroy(collision.gameObject);
		}
	}


	/// <summary>
	/// Leaves vida unchanged; it starts 1.5 s of the exposed state shown by ComicHitEffect and
	/// spawns TomarDano.
	/// </summary>
	public virtual void MenosVida(){
		BreakTheDefence = true;
		exposto = 1.5f;
		Instantiate(TomarDano, transform.position, transform.rotation);
	}
}
