/*
 * Rolls a ball using device tilt. Update pushes the Rigidbody with the accelerometer, and
 * LateUpdate turns the distance moved each frame into a matching spin.
 */
using UnityEngine;
//roll a ball

[RequireComponent(typeof(Rigidbody))]

public class RollABall : MonoBehaviour {
	public Vector3 tilt = Vector3.zero;
	public float speed;
	private float circ;
	private Vector3 previousPosition; 

	// Use this for initialization
	public void Start () {
		circ = Mathf.PI * 2f * collider.bounds.extents.x;
		previousPosition = transform.position;
	}

	// Update is called once per frame
	public void Update () {
		tilt.x = -(Input.acceleration.y);
		tilt.z = Input.acceleration.x;
		rigidbody.AddForce(tilt * speed * Time.deltaTime);
	}

	public void LateUpdate () {
		Vector3 moveVector = transform.position - previousPosition;
		moveVector = new Vector3(moveVector.z, 0f, -(moveVector.x));
		
		// Moving one circumference (2π times the x extent) turns the ball 360 degrees about a
		// horizontal axis perpendicular to the motion.
		transform.Rotate(moveVector/circ * 360, Space.World);
		previousPosition = transform.position;
	}
}
