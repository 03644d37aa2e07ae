/*
 * Follows the Player-tagged object. Each frame it eases toward a point toplimitZ behind and
 * toplimitY above the player, measured along the player's own axes, then looks at the player.
 */
using UnityEngine;

[System.Serializable]
public class cameralimits : MonoBehaviour
{
    public float xleftLimit;
    public float xrightLimit;
    public float yleftLimit;
    public float yrightLimit;

    public Transform player;

    public float toplimitY;
    public float toplimitZ;

    public float speed;
    public float rspeed;

    public Quaternion TargetRotation;
    public Vector3 TargetPosition;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Looks the player up while it is missing, and waits while nothing carries the tag.
        if (this.player == null && GameObject.FindGameObjectWithTag("Player"))this.player = GameObject.FindGameObjectWithTag("Player").transform;
        if (this.player == null) return;

        TargetPosition = this.player.position - this.player.forward * toplimitZ + this.player.up * toplimitY;

        // Lerp moves a fraction speed * deltaTime of the remaining gap each frame; speed 5 at 60
        // fps closes about 8% per frame, so the camera trails the player.
        transform.position = Vector3.Lerp(transform.position, TargetPosition, speed * Time.deltaTime);

        // Using the camera's own up keeps its current roll rather than snapping to world up.
        transform.LookAt(this.player.position, transform.up);
    }
}
