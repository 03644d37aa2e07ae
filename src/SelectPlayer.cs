/*
 * Runs a character selection screen with seven slots. Every frame it reloads each slot's unlock
 * flag from PlayerPrefs into PlayerAberto and swaps the slot's texture between locked and
 * unlocked. A left click on a slot makes it current, but the choice is written to the
 * PlayerSelecionado pref only when the slot is unlocked; slot 1 is always written. The current
 * slot then moves this object's y to mark its row and shows only that slot's name label, plus its
 * price label while it is locked.
 */
using UnityEngine;

[System.Serializable]
public class SelectPlayer : MonoBehaviour
{

	/// <summary>
	/// Each array has 16 entries, but only indices 1 to 7 are read; index 0 is unused.
	/// </summary>
	public GUITexture[] Player = new GUITexture[16];
	public int[] PlayerAberto = new int[16] ;
	public Texture2D[] Texturafechado = new Texture2D[16];
	public Texture2D[] TexturaAberto = new Texture2D[16];
	public GUITexture[] PlayerName = new GUITexture[16];
	public GUIText[] PlayerPrice = new GUIText[16];
	public int PlayerSelecionado;
	
	public AudioSource Sound;
	
	public virtual void  Awake (){
	// Each time the scene loads, slot 1 becomes the selection and is saved.
	PlayerSelecionado = 1;
	// Slot 1 is marked unlocked here and is never read from PlayerPrefs.
	PlayerAberto[1] = 1;
	PlayerPrefs.SetInt("PlayerSelecionado", PlayerSelecionado);       
      
//carregar outro script	  
PlayerAberto[2] = PlayerPrefs.GetInt ("PlayerLocked2");
PlayerAberto[3] = PlayerPrefs.GetInt ("PlayerLocked3");
PlayerAberto[4] = PlayerPrefs.GetInt ("PlayerLocked4");
PlayerAberto[5] = PlayerPrefs.GetInt ("PlayerLocked5");
PlayerAberto[6] = PlayerPrefs.GetInt ("PlayerLocked6");
PlayerAberto[7] = PlayerPrefs.GetInt ("PlayerLocked7");
	}
	// Use this for initialization
	public virtual void  Start (){
	
	}
	
	// Update is called once per frame
	public virtual void  Update (){

//carregar outro script	  
PlayerAberto[2] = PlayerPrefs.GetInt ("PlayerLocked2");
// The flags are reread every frame, so changes written to these keys while the scene runs appear
// without a reload.
PlayerAberto[3] = PlayerPrefs.GetInt ("PlayerLocked3");
PlayerAberto[4] = PlayerPrefs.GetInt ("PlayerLocked4");
PlayerAberto[5] = PlayerPrefs.GetInt ("PlayerLocked5");
PlayerAberto[6] = PlayerPrefs.GetInt ("PlayerLocked6");
PlayerAberto[7] = PlayerPrefs.GetInt ("PlayerLocked7");

	
	// Any nonzero flag shows the unlocked texture, but a slot can be saved only when its flag is
	// exactly 1.
	if(PlayerAberto[2]==0)
	{
	Player[2].guiTexture.texture = Texturafechado[2];
	}
	else
	{
	Player[2].guiTexture.texture = TexturaAberto[2];
	}
	if(PlayerAberto[3]==0)
	{
	Player[3].guiTexture.texture = Texturafechado[3];
	}
	else
	{
	Player[3].guiTexture.texture = TexturaAberto[3];
	}
	if(PlayerAberto[4]==0)
	{
	Player[4].guiTexture.texture = Texturafechado[4];
	}
	else
	{
	Player[4].guiTexture.texture = TexturaAberto[4];
	}
	if(PlayerAberto[5]==0)
	{
	Player[5].guiTexture.texture = Texturafechado[5];
	}
	else
	{
	Player[5].guiTexture.texture = TexturaAberto[5];
	}
	if(PlayerAberto[6]==0)
	{
	Player[6].guiTexture.texture = Texturafechado[6];
	}
	else
	{
	Player[6].guiTexture.texture = TexturaAberto[6];
	}
	if(PlayerAberto[7]==0)
	{
	Player[7].guiTexture.texture = Texturafechado[7];
	}
	else
	{
	Player[7].guiTexture.texture = TexturaAberto[7];
	}

	  // Slot 1 is saved without checking its flag.
	  if( Input.GetMouseButtonDown(0) && Player[1].HitTest(Input.mousePosition) ) {
     PlayerSelecionado = 1;
	 PlayerPrefs.SetInt("PlayerSelecionado", PlayerSelecionado);      
      Debug.Log("Personagem Selecionado Zero");
      Sound.Play();
    }
	
	  if( Input.GetMouseButtonDown(0) && Player[2].HitTest(Input.mousePosition) ) {
     // The marker moves and the price shows even for a locked slot; only the SetInt line below
     // depends on the flag, and the log and sound always run.
     PlayerSelecionado = 2;
	 if(PlayerAberto[2]==1)
      PlayerPrefs.SetInt("PlayerSelecionado", PlayerSelecionado);      
      Debug.Log("Personagem Selecionado Oraf");
	  Sound.Play();
    }
	
	  if( Input.GetMouseButtonDown(0) && Player[3].HitTest(Input.mousePosition) ) {
     PlayerSelecionado = 3;
	 if(PlayerAberto[3]==1)
      PlayerPrefs.SetInt("PlayerSelecionado", PlayerSelecionado);      
      Debug.Log("Personagem Selecionado Chloe");
	  	  Sound.Play();
    }
	
	  if( Input.GetMouseButtonDown(0) && Player[4].HitTest(Input.mousePosition) ) {
     PlayerSelecionado = 4;
	 if(PlayerAberto[4]==1)
      PlayerPrefs.SetInt("PlayerSelecionado", PlayerSelecionado);      
      Debug.Log("Personagem Selecionado Kura");
   	  Sound.Play();
    }
	  if( Input.GetMouseButtonDown(0) && Player[5].HitTest(Input.mousePosition) ) {
     PlayerSelecionado = 5;
	 if(PlayerAberto[5]==1)
      PlayerPrefs.SetInt("PlayerSelecionado", PlayerSelecionado);      
      Debug.Log("Personagem Selecionado Koga");
   	  Sound.Play();
    }
	if( Input.GetMouseButtonDown(0) && Player[6].HitTest(Input.mousePosition) ) {
     PlayerSelecionado = 6;
	 if(PlayerAberto[6]==1)
      PlayerPrefs.SetInt("PlayerSelecionado", PlayerSelecionado);      
      Debug.Log("Personagem Selecionado Shaw");
      Sound.Play();
    }
	
	if( Input.GetMouseButtonDown(0) && Player[7].HitTest(Input.mousePosition) ) {
     PlayerSelecionado = 7;
	 if(PlayerAberto[7]==1)
      PlayerPrefs.SetInt("PlayerSelecionado", PlayerSelecionado);      
      Debug.Log("Personagem Selecionado Gio");
   	  Sound.Play();
    }
	
	// Each slot lowers the marker by 3: slot n goes to y = 1 - 3(n - 1), so slot 4 gives 1 - 9 =
	// -8.
	if(PlayerSelecionado==1)
	{
	Vector3 position = transform.position;
	position.y = 1;
	transform.position = position;
	PlayerName[1].active = true;
	
	
	// PlayerAberto[1] is set to 1 in Awake and never reread, so this price label stays hidden.
	if(PlayerAberto[1]==0)
	PlayerPrice[1].active = true;
	
	
	}
	else
	{
	
	// Every slot that is not selected hides both its name and its price label on each frame.
	PlayerName[1].active = false;	
    PlayerPrice[1].active = false;
	}
	
if(PlayerSelecionado==2)
	{
	Vector3 position = transform.position;
	position.y = -2;
	transform.position = position;
	PlayerName[2].active = true;
	
	// The price label appears only while the selected slot's flag is 0.
	if(PlayerAberto[2]==0)
	PlayerPrice[2].active = true;
	
	}
	else
	{
	
	PlayerName[2].active = false;	
    PlayerPrice[2].active = false;
	}	

if(PlayerSelecionado==3)
	{
	Vector3 position = transform.position;
	position.y = -5;
	transform.position = position;
	PlayerName[3].active = true;
	
	if(PlayerAberto[3]==0)
	PlayerPrice[3].active = true;
	
	
	}
	else
	{
	
	PlayerName[3].active = false;	
    PlayerPrice[3].active = false;
	}	

if(PlayerSelecionado==4)
	{
	Vector3 position = transform.position;
	position.y = -8;
	transform.position = position;
	PlayerName[4].active = true;
	
	if(PlayerAberto[4]==0)
	PlayerPrice[4].active = true;
	
	}
	else
	{
	
	PlayerName[4].active = false;
	PlayerPrice[4].active = false;
	}	

if(PlayerSelecionado==5)
	{
	Vector3 position = transform.position;
	position.y = -11;
	transform.position = position;
	PlayerName[5].active = true;
	
	if(PlayerAberto[5]==0)
	PlayerPrice[5].active = true;
	
	}
	else
	{
	
	PlayerName[5].active = false;	
    PlayerPrice[5].active = false;
	}	

if(PlayerSelecionado==6)
	{
	Vector3 position = transform.position;
	position.y = -14;
	transform.position = position;
	PlayerName[6].active = true;
	
	if(PlayerAberto[6]==0)
	PlayerPrice[6].active = true;
	
	}
	else
	{
	
	PlayerName[6].active = false;	
    PlayerPrice[6].active  = false;
	}	

// Slot 7 is the lowest row, at y = 1 - 3 * 6 = -17.
if(PlayerSelecionado==7)
	{
	Vector3 position = transform.position;
	position.y = -17;
	transform.position = position;
	PlayerName[7].active = true;
	
	if(PlayerAberto[7]==0)
	PlayerPrice[7].active = true;
	
	}
	else
	{
	
	PlayerName[7].active = false;	
    PlayerPrice[7].active = false;
	}	

	}
}
