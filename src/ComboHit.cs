/*
 * Shows combo feedback from a hit count kept in PlayerPrefs under "ComboHit". FixedUpdate copies
 * the saved count, and Update picks the branch for counts 2 to 6, which keeps the matching panel
 * on screen and runs the break countdown. Each panel slides toward the origin while its flag is
 * set and toward x = -2 otherwise. When the countdown runs out, ComboBracker writes 0 back to the
 * key and slides the break panel in for showCombo seconds.
 */
using System.Collections;
using UnityEngine;
public class ComboHit : MonoBehaviour {
    public int comboCount;
    /// <summary>
    /// Each flag sits at the same index as the count it belongs to, from 1 to 6.
    /// </summary>
    public bool[] ShowComboHit;
    public float showCombo;
    /// <summary>
    /// Indices 1 to 6 are the count panels, and index 7 is the break panel.
    /// </summary>
    public GameObject[] ComboHitObj;
    public int Speed;
    public float timetobreak;
    public float comboBreakDuration;
    public bool ShowComboBreak;
    public ComboHit() {
        ShowComboHit = new bool[7];
        ComboHitObj = new GameObject[8];
    }
    /// <summary>
    /// Zeroing the saved count means a value left from an earlier session starts no countdown.
    /// </summary>
    public virtual void Start() => PlayerPrefs.SetInt("ComboHit", 0);
    /// <summary>
    /// Polled every physics step, so this script sees changes written elsewhere; a new count
    /// zeroes the break countdown, which the count's branch in Update then restarts.
    /// </summary>
    public virtual void FixedUpdate() {
        int count = PlayerPrefs.GetInt("ComboHit");
        if (count != comboCount) timetobreak = 0;
        comboCount = count;
    }
    public virtual void Update() {
        // The Lerp factor is Speed × deltaTime. With Speed 10 at 60 fps, each panel closes about a
        // sixth of its remaining distance per frame, so it eases in rather than jumping.
        if (ShowComboHit[1]) ComboHitObj[1].transform.position = Vector3.Lerp(ComboHitObj[1].transform.position, new Vector3(0, 0, 0), Speed * Time.deltaTime);
        if (!ShowComboHit[1]) ComboHitObj[1].transform.position = Vector3.Lerp(ComboHitObj[1].transform.position, new Vector3(-2f, 0, 0), Speed * Time.deltaTime);
        if (ShowComboHit[2]) ComboHitObj[2].transform.position = Vector3.Lerp(ComboHitObj[2].transform.position, new Vector3(0, 0, 0), Speed * Time.deltaTime);
        if (!ShowComboHit[2]) ComboHitObj[2].transform.position = Vector3.Lerp(ComboHitObj[2].transform.position, new Vector3(-2f, 0, 0), Speed * Time.deltaTime);
        if (ShowComboHit[3]) ComboHitObj[3].transform.position = Vector3.Lerp(ComboHitObj[3].transform.position, new Vector3(0, 0, 0), Speed * Time.deltaTime);
        if (!ShowComboHit[3]) ComboHitObj[3].transform.position = Vector3.Lerp(ComboHitObj[3].transform.position, new Vector3(-2f, 0, 0), Speed * Time.deltaTime);
        if (ShowComboHit[4]) ComboHitObj[4].transform.position = Vector3.Lerp(ComboHitObj[4].transform.position, new Vector3(0, 0, 0), Speed * Time.deltaTime);
        if (!ShowComboHit[4]) ComboHitObj[4].transform.position = Vector3.Lerp(ComboHitObj[4].transform.position, new Vector3(-2f, 0, 0), Speed * Time.deltaTime);
        if (ShowComboHit[5]) ComboHitObj[5].transform.position = Vector3.Lerp(ComboHitObj[5].transform.position, new Vector3(0, 0, 0), Speed * Time.deltaTime);
        if (!ShowComboHit[5]) ComboHitObj[5].transform.position = Vector3.Lerp(ComboHitObj[5].transform.position, new Vector3(-2f, 0, 0), Speed * Time.deltaTime);
        if (ShowComboHit[6]) ComboHitObj[6].transform.position = Vector3.Lerp(ComboHitObj[6].transform.position, new Vector3(0, 0, 0), Speed * Time.deltaTime);
        if (!ShowComboHit[6]) ComboHitObj[6].transform.position = Vector3.Lerp(ComboHitObj[6].transform.position, new Vector3(-2f, 0, 0), Speed * Time.deltaTime);
        if (ShowComboBreak) ComboHitObj[7].transform.position = Vector3.Lerp(ComboHitObj[7].transform.position, new Vector3(0, 0, 0), Speed * Time.deltaTime);
        if (!ShowComboBreak) ComboHitObj[7].transform.position = Vector3.Lerp(ComboHitObj[7].transform.position, new Vector3(-2f, 0, 0), Speed * Time.deltaTime);
        // Each new count restarts the break countdown from comboBreakDuration. If no new hit
        // arrives before it runs out, ComboBracker resets the count.
        if (comboCount == 2) {
            if (timetobreak == 0) timetobreak = comboBreakDuration;
            // A new ShowTime2 starts every frame the count stays at 2, and each one sets the flag
            // at once. The panel therefore goes away only once showCombo has passed since the
            // count changed.
            StartCoroutine_Auto(ShowTime2());
            if (timetobreak > 0) timetobreak -= Time.deltaTime;
            // Clamping to exactly 0 lets the next test start ComboBracker in the frame the time
            // runs out.
            if (timetobreak < 0) timetobreak = 0;
            // ComboBracker writes 0 at once, and the next FixedUpdate copies it, so this branch
            // stops running.
            if (timetobreak == 0) StartCoroutine_Auto(ComboBracker());
        }
        // Counts 3 to 6 repeat the same steps with their own panel. Counts of 0, 1 or above 6
        // match no branch, so no countdown runs for them.
        if (comboCount == 3) {
            if (timetobreak == 0) timetobreak = comboBreakDuration;
            StartCoroutine_Auto(ShowTime3());
            if (timetobreak > 0) timetobreak -= Time.deltaTime;
            if (timetobreak < 0) timetobreak = 0;
            if (timetobreak == 0) StartCoroutine_Auto(ComboBracker());
        }
        if (comboCount == 4) {
            if (timetobreak == 0) timetobreak = comboBreakDuration;
            StartCoroutine_Auto(ShowTime4());
            if (timetobreak > 0) timetobreak -= Time.deltaTime;
            if (timetobreak < 0) timetobreak = 0;
            if (timetobreak == 0) StartCoroutine_Auto(ComboBracker());
        }
        if (comboCount == 5) {
            if (timetobreak == 0) timetobreak = comboBreakDuration;
            StartCoroutine_Auto(ShowTime5());
            if (timetobreak > 0) timetobreak -= Time.deltaTime;
            if (timetobreak < 0) timetobreak = 0;
            if (timetobreak == 0) StartCoroutine_Auto(ComboBracker());
        }
        if (comboCount == 6) {
            if (timetobreak == 0) timetobreak = comboBreakDuration;
            StartCoroutine_Auto(ShowTime6());
            if (timetobreak > 0) timetobreak -= Time.deltaTime;
            if (timetobreak < 0) timetobreak = 0;
            if (timetobreak == 0) StartCoroutine_Auto(ComboBracker());
        }
    }
    /// <summary>
    /// Raises the count-1 flag for showCombo seconds. Update starts no coroutine for count 1.
    /// </summary>
    public virtual IEnumerator ShowTime1() {
        ShowComboHit[1] = true;
        yield return new WaitForSeconds(showCombo);
        ShowComboHit[1] = false;
    }
    /// <summary>
    /// Each ShowTime sets its flag, waits showCombo seconds, then clears it, whatever later
    /// coroutines have set.
    /// </summary>
    public virtual IEnumerator ShowTime2() {
        ShowComboHit[2] = true;
        yield return new WaitForSeconds(showCombo);
        ShowComboHit[2] = false;
    }
    public virtual IEnumerator ShowTime3() {
        ShowComboHit[3] = true;
        yield return new WaitForSeconds(showCombo);
        ShowComboHit[3] = false;
    }
    public virtual IEnumerator ShowTime4() {
        ShowComboHit[4] = true;
        yield return new WaitForSeconds(showCombo);
        ShowComboHit[4] = false;
    }
    public virtual IEnumerator ShowTime5() {
        ShowComboHit[5] = true;
        yield return new WaitForSeconds(showCombo);
        ShowComboHit[5] = false;
    }
    public virtual IEnumerator ShowTime6() {
        ShowComboHit[6] = true;
        yield return new WaitForSeconds(showCombo);
        ShowComboHit[6] = false;
    }
    /// <summary>
    /// Resetting the saved count ends the combo for every reader of the key. The break panel is
    /// shown for showCombo seconds.
    /// </summary>
    public virtual IEnumerator ComboBracker() {
        PlayerPrefs.SetInt("ComboHit", 0);
        ShowComboBreak = true;
        yield return new WaitForSeconds(showCombo);
        ShowComboBreak = false;
    }
}
