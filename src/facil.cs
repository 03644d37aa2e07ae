/*
 * Follows the Player-tagged object from behind and above, like cameralimits, but eases its
 * rotation toward the player at rspeed instead of snapping. The player is looked up at start.
 * Update retries the search only while searchtoplayer is 0, and it becomes 1 once a player has
 * been seen.
 */
using UnityEngine;

[System.Serializable]
public class facil : MonoBehaviour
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

    public int searchtoplayer;

    public virtual void Start()
    {
        this.player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public virtual void Update()
    {
        if (player) {
            searchtoplayer = 1;
        }

        // Once a player has been seen, searchtoplayer stays 1. If that player is destroyed, the
        // camera stops searching and holds still.
        if (this.player == null && searchtoplayer == 0)this.player = GameObject.FindGameObjectWithTag("Player").transform;

        if (this.player) {

            TargetPosition = this.player.position - this.player.forward * toplimitZ + this.player.up * toplimitY;

            transform.position = Vector3.Lerp(transform.position, TargetPosition, speed * Time.deltaTime);

            // The target faces the player using the camera's current up. Slerp then turns rspeed *
            // deltaTime of the way each frame.
            TargetRotation = Quaternion.LookRotation(this.player.position - transform.position, transform.up);

            transform.rotation = Quaternion.Slerp(transform.rotation, TargetRotation, rspeed * Time.deltaTime);

            TargetRotation.x = transform.rotation.x;
            TargetRotation.y = transform.rotation.y;
            TargetRotation.z = transform.rotation.z;
        }
    }
}
