/*
 * Shows life as a row of heart GUITextures. Start clones coracaoprefab Quantcoracao times and
 * names the clones coracaoClone0, coracaoClone1 and so on. Each frame Update finds those clones by
 * name, reads life from the VIDA pref, places the clones and gives them all textura1, then gives
 * textura to every heart whose index is at or above the life value. Update therefore depends on
 * Start having created the clones first.
 */
using UnityEngine;
 

[System.Serializable]
public class vida1 : MonoBehaviour
{
    
	public int Quantcoracao;
	public int vida; 
	public Texture textura;
	public Texture textura1;
	public  GUITexture coracaoprefab;
	public GUITexture GUIcoracao0;
	public GUITexture GUIcoracao1;
	public GUITexture GUIcoracao2;
	GUITexture GUIcoracao3;
	GUITexture GUIcoracao4;
	//variavel de verificação p/ saber se sangue n1 esta visivel
	public bool sangueN1;
	public bool sangueN2;
	public bool sangueN3;
	
	/// <summary>
	/// The counter keeps counting across calls, so a later maiscoracao call continues the names
	/// where the last call stopped.
	/// </summary>
	public int nextNameNumber = 0;
	// Use this for initialization
	
	public virtual void  Start (){

maiscoracao(Quantcoracao);

}
	
	// Update is called once per 
	public virtual void  Update (){
		
		vida  = PlayerPrefs.GetInt("VIDA");
	// The first three hearts are looked up whatever Quantcoracao is; Find returns null for a
	// missing name, so fewer than three clones makes these lines throw.
	GUIcoracao0 = GameObject.Find ( "coracaoClone0" ).guiTexture;
	GUIcoracao1 = GameObject.Find ( "coracaoClone1" ).guiTexture;
	GUIcoracao2 = GameObject.Find ( "coracaoClone2" ).guiTexture;
	if(Quantcoracao >=4)
	{
	GUIcoracao3 = GameObject.Find ( "coracaoClone3" ).guiTexture;
	}
	if(Quantcoracao >=5)
	{
	GUIcoracao4 = GameObject.Find ( "coracaoClone4" ).guiTexture;
	}
	GUIcoracao0.transform.position = new Vector3(0.015f, 0.8f, 0.1f);
	GUIcoracao1.transform.position = new Vector3(0.040f, 0.8f, 0.1f);
	GUIcoracao2.transform.position = new Vector3(0.065f, 0.8f, 0.1f);
	GUIcoracao0.guiTexture.texture = textura1;
	GUIcoracao1.guiTexture.texture = textura1;
	GUIcoracao2.guiTexture.texture = textura1;
		if(Quantcoracao >=4)
	{
	// The fourth and fifth hearts are placed higher, at y 0.9 and z 0, apart from the first three.
	GUIcoracao3.transform.position = new Vector3(0.225f,0.9f,0);
	GUIcoracao3.guiTexture.texture = textura1;
	}
	if(Quantcoracao >=5)
	{
	GUIcoracao4.transform.position = new Vector3(0.250f,0.9f,0);
	GUIcoracao4.guiTexture.texture = textura1;
	}
	
	// Example with Quantcoracao 5 and vida 2: hearts 0 and 1 keep textura1, and hearts 2 to 4 get
	// textura; any vida above 4 leaves every heart on textura1.
	if(vida <=0)
	{
	GUIcoracao0.guiTexture.texture = textura;
	GUIcoracao1.guiTexture.texture = textura;
	GUIcoracao2.guiTexture.texture = textura;
	if(Quantcoracao >=4)
	{
	GUIcoracao3.guiTexture.texture = textura;
	}
	if(Quantcoracao >=5)
	{
	GUIcoracao4.guiTexture.texture = textura;
	}
	
	
	}
	
	if(vida==1)
	{
	
	GUIcoracao1.guiTexture.texture = textura;
	GUIcoracao2.guiTexture.texture = textura;
	if(Quantcoracao >=4)
	{
	GUIcoracao3.guiTexture.texture = textura;
	}
	if(Quantcoracao >=5)
	{
	GUIcoracao4.guiTexture.texture = textura;
	}

	}
	
	if(vida==2)
	{
	
	GUIcoracao2.guiTexture.texture = textura;
	if(Quantcoracao >=4)
	{
	GUIcoracao3.guiTexture.texture = textura;
	}
	if(Quantcoracao >=5)
	{
	GUIcoracao4.guiTexture.texture = textura;
	}

	}
	
	if(vida==3)
	{
	
	if(Quantcoracao >=4)
	{
	GUIcoracao3.guiTexture.texture = textura;
	}
	if(Quantcoracao >=5)
	{
	GUIcoracao4.guiTexture.texture = textura;
	}

	}
	
	if(vida==4)
	{
	
	if(Quantcoracao >=5)
	{
	GUIcoracao4.guiTexture.texture = textura;
	}

	}
	
	
		
	}
		public virtual void  maiscoracao (int n){
		
		int i = 0;
		for (i = 0; i < n ; i++) {
		// Every clone is spawned at the same point; Update moves them into place afterwards.
		GUITexture newInstance = (GUITexture)Instantiate (coracaoprefab, 
							new Vector3(0.050f , 0.90f, 0), 
							transform.rotation);										  
		newInstance.name = "coracaoClone" + nextNameNumber;
		   // Making sure our next instance has a new name
		nextNameNumber++;
		
		
		}
		}
}
