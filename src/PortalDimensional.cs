using UnityEngine;

/// <summary>
/// Portal that AreaHitPlayer1 damages; it is removed once its health runs out.
/// </summary>
[System.Serializable]
public class PortalDimensional : MonoBehaviour {
	public int vida;

	public virtual void Update () {
		if (vida < 0) vida = 0;
		if (vida == 0) Destroy(gameObject);
	}
}
