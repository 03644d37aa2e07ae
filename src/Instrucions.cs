/*
 * Slides two GUI objects apart toward x = 3 and x = -3 after a delay. Start launches HideB, which
 * waits three seconds and then sets both flags that Update checks each frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Instrucions : MonoBehaviour {
	
	public GameObject MoverGui;
	public GameObject MoverGui1;
	
	public bool Hide;
	public bool Hide1;
	public float Speed;
	
	public virtual void  Start (){
		StartCoroutine(HideB());
		StartCoroutine(audio());
	}
	
	public virtual void  Update (){
		if(Hide)
		{
			// Lerp by Speed * deltaTime covers a fraction of the remaining gap each frame, so the
			// object eases toward the target and slows as it nears it.
			MoverGui.transform.position = Vector3.Lerp(MoverGui.transform.position, new Vector3(3.0f, 0, 0), Speed * Time.deltaTime);
		}
		
		if(Hide1)
		{
			MoverGui1.transform.position = Vector3.Lerp(MoverGui1.transform.position, new Vector3(-3.0f, 0, 0), Speed * Time.deltaTime);
		}
	
	}
	
	public virtual IEnumerator  HideB (){
		yield return new WaitForSeconds(3);
		Hide = true;
		Hide1 = true;
	}
	
	
	public virtual IEnumerator  audio (){
	 yield return new WaitForSeconds(1);
	 }
	 public virtual void Main (){}
}
