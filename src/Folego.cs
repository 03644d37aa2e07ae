/*
 * Draws a texture through FogMaterial over a screen-relative rectangle and sets the material's
 * _Cutoff from the selected player's folego. PlayerIndex, read from the PlayerSelecionado
 * preference, picks which component on the Player-tagged object supplies folego. That object is
 * looked up by tag each frame until it is found.
 */
using UnityEngine;

[System.Serializable]
public class Folego : MonoBehaviour {
	
	public int guiDepth;
	
	public float folego;
	
	public Texture2D texture;
	
	public Material FogMaterial;
	
	public float ScreenX;
	public float ScreenY;
	public float ScreenWidth;
	public float ScreenHeight;
	public float ScaleFactor;
	
	public GameObject Player;
	public int PlayerIndex;
	
	public float PosXRatio;
	public float PosYRatio;
	public float WidthRatio;
	public float HeightRatio;
	 
	public void Start () {
	folego = 99.9f;
	PlayerIndex = PlayerPrefs.GetInt("PlayerSelecionado");
	}
	
	public void OnGUI () {
	GUI.depth = guiDepth;
	// Drawing only on Repaint avoids drawing once for every GUI event in a frame.
	if(Event.current.type.Equals(EventType.Repaint))
	{
		// On a 1280-wide screen, PosXRatio 0.1 puts the left edge at 128.
		Rect texturerect = new Rect(Screen.width*PosXRatio,Screen.height*PosYRatio,Screen.width*WidthRatio,Screen.height*HeightRatio);
		Graphics.DrawTexture(texturerect,texture,FogMaterial);
	}
	}
	
	public void Update () {
	if(Player == null)
	{
	Player = GameObject.FindGameObjectWithTag("Player");
	}
	
	if(Player)
	{
		// Indices outside 1 to 7 leave folego at its previous value, which is 99.9 at start.
		if(PlayerIndex == 1){Zero play1 = (Zero)Player.GetComponent(typeof(Zero));folego = play1.folego -0.4f;}
		if(PlayerIndex == 2){Oraf play1 = (Oraf)Player.GetComponent(typeof(Oraf));folego = play1.folego -0.4f;}
		if(PlayerIndex == 3){Chloe play1 = (Chloe)Player.GetComponent(typeof(Chloe));folego = play1.folego -0.4f;}
		if(PlayerIndex == 4){Kura play1 = (Kura)Player.GetComponent(typeof(Kura));folego = play1.folego -0.4f;}
		if(PlayerIndex == 5){Koga play1 = (Koga)Player.GetComponent(typeof(Koga));folego = play1.folego -0.4f;}
		if(PlayerIndex == 6){Shaw play1 = (Shaw)Player.GetComponent(typeof(Shaw));folego = play1.folego -0.4f;}
		if(PlayerIndex == 7){PlayerController play1 = (PlayerController)Player.GetComponent(typeof(PlayerController));folego = play1.folego -0.4f;}
	}
	ScaleFactor= Screen.width/12.8f / 100;
	// A folego of 50 gives a cutoff of 0.5, and 99.9 gives 0.001.
	float Cutoff = 1-(folego/100);
	FogMaterial.SetFloat ("_Cutoff", Cutoff);
	
	}
	
	
}
