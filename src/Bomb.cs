/*
 * Counts a fuse down from MaxTimerB and shows it on a text mesh. At zero it spawns the explosion
 * and hit prefabs at its pose and destroys itself.
 */
using UnityEngine;
public class Bomb : MonoBehaviour {
    public TextMesh timerBomb;
    public float TimerB;
    public float MaxTimerB;
    public GameObject ExplodeEffect;
    public GameObject Hit;
    public virtual void Start() => TimerB = MaxTimerB;
    public virtual void Update() {
        TimerB -= Time.deltaTime;
        // Format "0" rounds, so 2.6 seconds left shows as 3.
        timerBomb.text = TimerB.ToString("0");
        // Clamping to exactly 0 lets the equality test below fire.
        if (TimerB < 0) TimerB = 0;
        if (TimerB == 0) Explode();
    }
    public virtual void Explode() {
        Instantiate(ExplodeEffect, transform.position, transform.rotation);
        Instantiate(Hit, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
