/*
 * Makes this object trail a target in x and y with Mathf.SmoothDamp and keeps its own z. Each axis
 * stores its velocity between frames, so the easing stays smooth.
 */
using UnityEngine;

public class SmoothFollow2D : MonoBehaviour {

	public Transform target;
	public float smoothTime = .3f;
	private Transform thisTransform;
	private Vector2 velocity;
	
	public void Start () {
		thisTransform = transform;
	}

	public void Update () {
		float newX = Mathf.SmoothDamp(thisTransform.position.x, target.position.x, ref velocity.x, smoothTime);
		Vector3 newPos = thisTransform.position;
		newPos.x = newX;
		thisTransform.position = newPos;
		float newY = Mathf.SmoothDamp(thisTransform.position.y, target.position.y, ref velocity.y, smoothTime);
		newPos = thisTransform.position;
		newPos.y = newY;
		thisTransform.position = newPos;
	}
}
