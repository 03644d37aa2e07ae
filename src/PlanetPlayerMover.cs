using UnityEngine;

/// <summary>
/// Click-to-move mover that turns toward the clicked point on a horizontal plane through the
/// object.
/// </summary>
[System.Serializable]
public class PlanetPlayerMover : MonoBehaviour
{
	//object transforms
	public Transform myTransform;
	//destination variables
	public float destinationDistance;
	public Vector3 destinationPosition;
	//speed variable
	public float moveSpeed;
	//  movement skill variable
	//garante que o player esteja em contato com o chao, caso contrario nao ha ações bonus
	public bool grouded;
	public bool marcado;
	public Transform inimigomarcado;
	
	public bool tocandoemGUIs;
    public Vector3 dir;
	public bool novocaminho;
//GIZMOS VARIAVEIS ESFERA DE COMABATE
	public int gizmoRadius;
	public LayerMask layer ;
// cooldowns and ataques
	public float attackTimer ; 
    public float cooldown ;
    public GameObject atktarget;
    public bool attack ;
	public bool atkanim;
	public bool atkanim2;
	public bool atkanim3;
	public bool atkanim4;
// VARIAVEIS PARA ATAQUES 
	
	public int vida;
	public bool ModoDeMira;
	
	public GameObject Slashobj;
	public bool Skill1b;
	public bool Skill2b;
	public bool Skill3b;
	public float tim3;
	
	public int MaxVida;
    public Transform planet;	
    


	public PlanetPlayerMover()
	{
    cooldown = 5f;
   
	}
	
	//  initialization
	public virtual void  Awake (){
		// The starting vida becomes the maximum health.
		MaxVida = vida;
	}
	public virtual void  Start (){
//IGNORANCIA DE COLISOES
	Physics.IgnoreLayerCollision (8,9,true);
	Physics.IgnoreLayerCollision (8,8,true);
	Physics.IgnoreLayerCollision (9,9,true);
	Physics.IgnoreLayerCollision (8,10,true);
	Physics.IgnoreLayerCollision (9,11,true);
		}
		
		
//UPDATEEEEEEEEEEEEEEEEEEE
		public virtual void  Update (){
Physics.IgnoreLayerCollision (1,3, true);
Physics.IgnoreLayerCollision (2,4, true);

			
			// Clamp health to 0..MaxVida, then destroy at zero.
			if(vida>MaxVida)
			{
				vida=MaxVida;
			}
			
			if(vida<0)
			{
				vida=0;
			}
			
			if(vida==0)
			{
			Destroy(this.gameObject);
			}
			
     if (attack)
	{
		// Counts down only while attacking, never below 0.
		if(attackTimer > 0)       
		attackTimer -= Time.deltaTime;
      
	   if(attackTimer < 0)
           attackTimer = 0; 
	}
	
	
	Plane playerPlane = new Plane(Vector3.up, myTransform.position);
	
	float hitdist = 0.0f ;
        RaycastHit hit;
	Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	
	 Vector3 targetPoint = ray.GetPoint(hitdist);
	 
	 
	 Quaternion targetRotation = Quaternion.LookRotation(targetPoint - transform.position);
	 
	 
	 var normal = (planet.transform.position - transform.position).normalized;
	 
	  
		// Uses last frame's distance, so one extra step can happen after arrival.
		if(destinationDistance > 3)	
		{
	
		transform.position = transform.position + transform.forward * (moveSpeed*Time.deltaTime);	


		}// FECHA DESTINATION DISTANCE
		
		
		
		destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
		 // Speed drops to zero under 3 units, where motion stops.
		 if(destinationDistance < 3)
		 {
		 moveSpeed = 0;
		 }
		
       if(Input.GetButton ("Fire1")&& !tocandoemGUIs)
	   {
	   marcado = false;
	   
	   if(grouded==true)
	   {
	   
		moveSpeed = 15;
		
		
		
		Physics.IgnoreLayerCollision (9,10,false);
		
		
		Vector3 other = transform.position +  new Vector3(0, 10,0);
		
		// Clicks that miss the plane, such as rays parallel to it, leave the destination
		// unchanged.
		if (playerPlane.Raycast (ray, out hitdist))
			{//inicioraypos
			
				destinationPosition =  ray.GetPoint(hitdist);
				
				
                 targetPoint = ray.GetPoint(hitdist);
	  
	//just for player
	 //rotation effect
	   targetRotation = Quaternion.LookRotation(targetPoint - transform.position);
	
	 // Only the yaw of the look rotation is copied onto the current rotation, leaving its pitch
	 // and roll as they were.
	 float yaw = targetRotation.eulerAngles.y;
	 
	 Vector3 angles = myTransform.rotation.eulerAngles;
	 angles.y = yaw;
	 myTransform.rotation = Quaternion.Euler(angles);			
			}
		}
	   
	   }
   
   	
   }
   // FIM DO UPDATE

  // function to draw a gizmo to see our spheric aggro area around the player gameobject
  public virtual void OnDrawGizmosSelected () {
    Gizmos.color = Color.red;
    Gizmos.DrawWireSphere (this.transform.position, gizmoRadius);
  }

}
