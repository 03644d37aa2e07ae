/*
 * Picks the life-bar head picture from the character index saved under "PlayerSelecionado". The
 * index is read once in Start and applied again every frame.
 */
using UnityEngine;
public class CharacterHeadLife : MonoBehaviour {
    public int PlayerSelecionado;
    public GUITexture Head;
    public Texture2D[] HeadsImage;
    public CharacterHeadLife() => HeadsImage = new Texture2D[16];
    public virtual void Start() => PlayerSelecionado = PlayerPrefs.GetInt("PlayerSelecionado");
    public virtual void Update() {
        // Only indices 1 to 7 map to a picture, each to the same array slot. Any other value,
        // including the 0 returned when nothing was saved, leaves the texture unchanged.
        if (PlayerSelecionado == 1) Head.texture = HeadsImage[1];
        if (PlayerSelecionado == 2) Head.texture = HeadsImage[2];
        if (PlayerSelecionado == 3) Head.texture = HeadsImage[3];
        if (PlayerSelecionado == 4) Head.texture = HeadsImage[4];
        if (PlayerSelecionado == 5) Head.texture = HeadsImage[5];
        if (PlayerSelecionado == 6) Head.texture = HeadsImage[6];
        if (PlayerSelecionado == 7) Head.texture = HeadsImage[7];
    }
}
