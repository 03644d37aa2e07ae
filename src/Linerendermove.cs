/*
 * Draws a LineRenderer from the LaserOrigin object toward destination, advancing the end point
 * along that line each frame so the line appears to grow.
 */
using UnityEngine;
[System.Serializable]
public class Linerendermove : MonoBehaviour {
	public float start;
	public float end;
	private LineRenderer lineRenderer;
	private float counter;
	private float dist;
	
	public  Transform origin;
	public  Transform destination;
	
	public float lineDrawSpeed = 6f;
	
	public virtual void Start ()
	{
		lineRenderer = (LineRenderer)GetComponent(typeof(LineRenderer));
		origin = GameObject.Find("LaserOrigin").transform;
	}
	
	public virtual void Update ()
	{
		lineRenderer.SetPosition(0, origin.position);
		lineRenderer.SetWidth(start,end);
		dist = Vector3.Distance(origin.position, destination.position);
		
		if(counter < dist || counter < 1)
		{
			// counter rises by 0.1 / lineDrawSpeed per frame, 1/60 at the default 6, and Lerp
			// clamps it at 1, so the line reaches destination after about 60 frames. Updates stop
			// once counter passes both dist and 1.
			counter += .1f / lineDrawSpeed;
		
			var x = Mathf.Lerp(0, dist, counter);
			
			Vector3 pointA = origin.position;
			Vector3 pointB = destination.position;
			
			Vector3 pointAlongLine = x * Vector3.Normalize(pointB - pointA) + pointA;
			
			lineRenderer.SetPosition(1, pointAlongLine);
		}
	}
}
