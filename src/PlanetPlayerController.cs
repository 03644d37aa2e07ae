// MOVEMENT SCRIPT

using UnityEngine;




[System.Serializable]
	public class PlanetPlayerController : MonoBehaviour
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
	/// <summary>
	/// Cleared on every frame that Fire1 is held while tocandoemGUIs is false.
	/// </summary>
	public bool marcado;
	public Transform inimigomarcado;
	
	/// <summary>
	/// While true, Fire1 input is ignored, so no new destination is set and marcado is left as it
	/// is.
	/// </summary>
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
	public float skillTimer;
	
	public int MaxVida;
    public Transform planet;	
	public GameObject topray;
	public Camera cam;
    public float pitch_smooth;
    public float smooth_y;  
    public float height_smooth;
    public float hover_height;
	
	//  initialization
        public PlanetPlayerController() {
    // The default of 5 can be overwritten by the value serialized in the Inspector when Unity
    // loads the component.
    cooldown = 5f;
}
	public virtual void  Awake (){
		// MaxVida takes the starting vida, so the clamp in Update caps health at that initial
		// amount.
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
// These layer pairs are set again every frame.
Physics.IgnoreLayerCollision (1,3, true);
Physics.IgnoreLayerCollision (2,4, true);

			
			if(vida>MaxVida)
			{
				vida=MaxVida;
			}
			
			// Negative health is clamped to 0 first, so it reaches the destroy check in the same
			// frame.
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
		// The timer counts down only while attack is true, and it stops at zero.
		if(attackTimer > 0)       
		attackTimer -= Time.deltaTime;
      
	   if(attackTimer < 0)
           attackTimer = 0; 
	}
	
			// The click plane is horizontal, with a world-up normal, and passes through the
			// player's current position, so targets lie at the player's height rather than on the
			// planet surface.
			Plane playerPlane = new Plane(Vector3.up, myTransform.position);
			float hitdist = 0.0f ;
        RaycastHit hit = new RaycastHit();
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		
		 // With hitdist still 0, this point is just the ray origin; it is replaced if the plane
		 // raycast hits.
		 Vector3 targetPoint = ray.GetPoint(hitdist);
	   Quaternion targetRotation = Quaternion.LookRotation(targetPoint - transform.position);
	Vector3 groundnormal;
	 
	 var normal = (planet.transform.position - transform.position).normalized;
                        var tangent = Vector3.Cross(transform.right, normal);

	// This uses the distance from the previous frame, because the distance is recomputed only
	// after the move.
	if(destinationDistance > 3)	
		{
	
		
		transform.position = transform.position + transform.forward * (moveSpeed*Time.deltaTime);	
		
		// Matching y means that height differences do not count toward the distance below.
		destinationPosition.y = transform.position.y;
		
		
		}
		 destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
		 // Speed is zeroed under 3 units, where forward motion stops.
		 if(destinationDistance < 3)
		 {
		 moveSpeed = 0;
		 }
		
       if(Input.GetButton ("Fire1")&& !tocandoemGUIs)
	   {
	   marcado = false;
	   
	   if(grouded==true)
	   {
	   
		// Speed is set to 15 on each frame the button is held while grounded.
		moveSpeed = 15;
		
		
		
		// This turns collision between layers 9 and 10 back on.
		Physics.IgnoreLayerCollision (9,10,false);
		
		
		Vector3 other = transform.position +  new Vector3(0, 10,0);
		
		
		
		// Plane.Raycast returns false when the ray is parallel to the plane or meets it behind the
		// camera, and then the destination stays unchanged.
		if (playerPlane.Raycast (ray, out hitdist))
			{
		 		
        Debug.DrawLine(hit.point, hit.point + hit.normal,Color.green, 10,false);
			
            targetPoint = ray.GetPoint(hitdist);
		    targetRotation = Quaternion.LookRotation(targetPoint - transform.position);
		    destinationPosition = targetPoint;
		    // The target lies on the plane at player height, so this look rotation has no pitch or
		    // roll.
		    transform.rotation = targetRotation;

		
		
				groundnormal = hit.normal;
		}
	    }
	   
	   }
		
		}
// FIM DO UPDATE

  // function to draw a gizmo to see our spheric aggro area around the player gameobject
  public virtual void OnDrawGizmosSelected () {
    Gizmos.color = Color.red;
    // The radius comes from gizmoRadius and is drawn only in the editor while the object is
    // selected.
    Gizmos.DrawWireSphere (this.transform.position, gizmoRadius);
  }

}
