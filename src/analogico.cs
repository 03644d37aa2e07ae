/*
 * Resizes a virtual joystick every frame so it follows the screen. The base and the stick
 * Analogico become squares Proporcao percent of the screen width. Only the base is then offset
 * toward the lower left by Margem percent.
 */
using System;
using UnityEngine;

[Serializable]
public class analogico : MonoBehaviour
{
    public Vector2 Dimensoes;
    public Vector2 Posicoes;
    public float Proporcao;
    public float Margem;
    public Transform Analogico;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        Dimensoes.x = Screen.width * (Proporcao / 100);
        Dimensoes.y = Screen.width * (Proporcao / 100);
        var baseInset = guiTexture.pixelInset;
        baseInset.width = Dimensoes.x;
        guiTexture.pixelInset = baseInset;
        baseInset = guiTexture.pixelInset;
        baseInset.height = Dimensoes.y;
        guiTexture.pixelInset = baseInset;
        var stickInset = Analogico.guiTexture.pixelInset;
        stickInset.width = Dimensoes.x;
        Analogico.guiTexture.pixelInset = stickInset;
        stickInset = Analogico.guiTexture.pixelInset;
        stickInset.height = Dimensoes.y;
        Analogico.guiTexture.pixelInset = stickInset;
        // Example: a 1000 by 600 screen with Proporcao 20 and Margem 5 gives sides of 200, x =
        // -500 + 50 + 50 = -400 and y = -300 + 30 + 50 = -220. Screen.width / 2 is integer
        // division, so odd widths truncate.
        Posicoes.x = -Screen.width / 2 + Screen.width * (Margem / 100) + Dimensoes.x / 4;
        Posicoes.y = -Screen.height / 2 + Screen.height * (Margem / 100) + Dimensoes.y / 4;
        baseInset = guiTexture.pixelInset;
        baseInset.x = Posicoes.x;
        guiTexture.pixelInset = baseInset;
        baseInset = guiTexture.pixelInset;
        baseInset.y = Posicoes.y;
        guiTexture.pixelInset = baseInset;
    }
}
