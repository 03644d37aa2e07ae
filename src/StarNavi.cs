/*
 * Runs the player: click-to-move on ground tagged World, health limits, money loaded from
 * PlayerPrefs, walk and idle animations, and layer collision rules. A Fire1 click while grounded,
 * once tGUI has run out, casts a ray from the main camera. A hit on World becomes
 * destinationPosition, and the character moves toward it until it is within 3 units.
 */
using UnityEngine;

public class StarNavi : MonoBehaviour { 

	public Transform  myTransform; ////This will hold this gameObject transform data
	public float      destinationDistance; ////This will hold the data about the distance between current position of this gameObject and the destination it need to go
	public Vector3 destinationPosition;
	public float moveSpeed;
	public bool grouded;
	public bool marcado;
	public Transform inimigomarcado;
	public bool tocandoemGUIs;
	public float tGUI = 3;
	public Vector3 dir;
	public  bool novocaminho;
	public int ActionCount;
	public LayerMask layer;
	public float attackTimer;
	public float cooldown = 5;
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
	public float ExtraTimer;
	public int MaxVida;
	public Transform planet;
	public GameObject topray;
	public Camera cam;
	public int dinheiro;
	public int dinheiroRupe;
	public int dinheiroDiamont;
	public GameObject MovTargetEffect;

		void Awake ()
	{
		// MaxVida takes the starting vida set in the Inspector, and Update keeps vida at or below
		// it.
		MaxVida = vida;
		// GetInt returns 0 for a key that was never saved.
		dinheiro = PlayerPrefs.GetInt ("Dinheiro");
		dinheiroRupe = PlayerPrefs.GetInt ("DinheiroRupe");
		dinheiroDiamont = PlayerPrefs.GetInt ("DinheiroDiamont");
	}
	
	void Start ()
	{
	planet = GameObject.FindGameObjectWithTag("World").transform;
	Physics.IgnoreLayerCollision (8,9,true);
	Physics.IgnoreLayerCollision (8,8,true);
	Physics.IgnoreLayerCollision (9,9,true);

	Physics.IgnoreLayerCollision (8,10,true);
	Physics.IgnoreLayerCollision (9,11,true);
	}
	
	void FixedUpdate () 
	{
		Physics.IgnoreLayerCollision (1,3,true);
		Physics.IgnoreLayerCollision (2,4,true);
		// ENEMY BIG DAMAGE
		Physics.IgnoreLayerCollision (12,9,true);
		Physics.IgnoreLayerCollision (12,8,true);
		Physics.IgnoreLayerCollision (12,10,true);
		Physics.IgnoreLayerCollision (12,11,true);
	}

	void Update () 
	{
	if (tGUI == 0)
			tocandoemGUIs = false;

	// tGUI counts down in seconds and blocks clicks until it reaches 0. Starting at 3, it ignores
	// input for the first 3 seconds.
	if (tGUI > 0) {
			tocandoemGUIs = true;
			tGUI -= Time.deltaTime;
			if (tGUI < 0)
					tGUI = 0;
	}

	if (vida > MaxVida)
			vida = MaxVida;

	// Negative health is set to 0 so the check below destroys the object.
	if (vida < 0) {
			vida = 0;
	}
	if (vida == 0) 
		{
		//Vamos fazer o game over
		Destroy (this.gameObject);
		}

	if (attack) 
		{
		if(attackTimer > 0){
			attackTimer -= Time.deltaTime;
		}
			if(attackTimer < 0){
			attackTimer = 0;
			}
		}

	// A speed above 0 but no more than 1 leaves the current animation playing.
	if (moveSpeed > 1) {
			animation.CrossFade ("StarAndando");
		animation ["StarAndando"].speed = 0.5f;
		}
	if (moveSpeed == 0) {
			animation.CrossFade ("StarParada");
		animation ["StarParada"].speed = 0.5f;
		}
 		// Po clique da camera
		Plane plane = new Plane(Vector3.up, myTransform.position);
		float enter = 0;

		RaycastHit hitnoutra;

		Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
		
		Vector3 point = ray.GetPoint(enter);
		Quaternion rot = Quaternion.LookRotation (point - transform.position);
		Vector3 CameraNormal = Vector3.zero;
		Vector3 normal = (planet.transform.position - transform.position).normalized;
		Vector3 tangent = Vector3.Cross(transform.right, normal);
		
			// This uses the distance stored on the previous frame, so a new destination starts the
			// movement one frame after it is measured.
			if (destinationDistance > 3f) 
			this.myTransform.position = Vector3.MoveTowards (this.myTransform.position, destinationPosition, moveSpeed * Time.deltaTime);

			destinationDistance = Vector3.Distance (destinationPosition, myTransform.position);

			if (destinationDistance < 3f)
					moveSpeed = 0;

		if(Input.GetButton("Fire1") && !tocandoemGUIs)
			{

			marcado = false;
			if(grouded == true)
			{
				// Each grounded click sets a speed of 35 units per second and turns collision
				// between layers 9 and 10 back on.
				moveSpeed = 35;
				Physics.IgnoreLayerCollision (9,10,false);
				Vector3 raycasttransform;
				raycasttransform = this.transform.position + new Vector3(0, 10, 0);
			
			// Only hits within 200 units on an object tagged World become the destination. Any
			// other hit keeps the old destination.
			if (Physics.Raycast (ray, out hitnoutra, 200) && hitnoutra.transform.tag == "World") {
					destinationPosition = hitnoutra.point;
						point = hitnoutra.point;
						rot = Quaternion.LookRotation (point - transform.position);
						CameraNormal = hitnoutra.normal;
						myTransform.LookAt (point, transform.up);
			}
			}



		}
	}

}
