/*
 * Lets the player spin a "Player"-tagged object by dragging with the left mouse button while an
 * idle clip loops at double speed. When no drag is active, this object eases back to the rotation
 * it had at Start.
 */
using UnityEngine;
public class AnimationSelectPlayer : MonoBehaviour {
    public GameObject rotatearea;
    public float rot;
    public float originalMouseX;
    public bool connectedToMouse;
    public Transform myTransform;
    public Transform objconected;
    public Quaternion inicrot;
    public float rotTime;
    public virtual void Start() => inicrot = transform.rotation;
    public virtual void Update() {
        var hit = new RaycastHit();
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        animation.CrossFade("Parado");
        animation["Parado"].speed = 2;
        // A drag starts only when the press ray hits a "Player"-tagged collider, and the press x
        // position becomes the reference for the yaw below.
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit) && hit.transform.tag == "Player") {
            originalMouseX = Input.mousePosition.x;
            connectedToMouse = true;
            objconected = hit.transform;
        }
        if (Input.GetMouseButtonUp(0)) {
            connectedToMouse = false;
            objconected = null;
        }
        // Yaw is set from how far the mouse has moved in x since the press, in pixels, negated.
        if (connectedToMouse) objconected.transform.localEulerAngles = -new Vector3(0, Input.mousePosition.x - originalMouseX, 0);
        // The Slerp factor is rotTime × deltaTime. With rotTime 5 at 60 fps, about 8% of the
        // remaining angle closes each frame.
        if (!connectedToMouse) transform.rotation = Quaternion.Slerp(transform.rotation, inicrot, rotTime * Time.deltaTime);
    }
}
