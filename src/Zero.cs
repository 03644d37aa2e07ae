using UnityEngine;

/// <summary>
/// The first hero, slot 1 of the selection screen; it walks, attacks and uses its skills as the
/// PlayerController does.
/// </summary>
[System.Serializable]
public class Zero : PlayerController {}
