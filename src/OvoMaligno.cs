/*
 * Waits Delay seconds after starting, then spawns the inimigo prefab and the effect prefab at its
 * own position and rotation and destroys itself, so each instance spawns one enemy.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class OvoMaligno : MonoBehaviour
{
    public float Delay;
    public GameObject effect;
    public GameObject inimigo;

    public virtual void Start()
    {
        StartCoroutine_Auto(InimigoDomal());
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator InimigoDomal()
    {
        yield return new WaitForSeconds(Delay);
        Instantiate(
            inimigo,
            transform.position,
            transform.rotation
        );
        Instantiate(
            effect,
            transform.position,
            transform.rotation
        );
        Destroy(gameObject);
    }
}
