/*
 * On start, fades the guia GUITexture's alpha from 1 to 0 over fadeTim seconds. When FOut is set,
 * it waits InicFadeOut seconds and then raises the alpha from 0 to 1 over the same time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Fade : MonoBehaviour {
	
	public GUITexture guia;
	public float FadeTimer;
	public float fadeTim;
	public float InicFadeOut;
	public bool FOut;

	public bool FadeIn;
	public bool FadeOut;

	public void Start () {
		FadeIn = true;
		FadeOut = false;
		FadeTimer = 0;
		if(FOut){
            StartCoroutine(IniciarFadeOut());
			}
	}
	
	public void Update () {
	if(FadeIn ||FadeOut)
		{
		FadeTimer += Time.deltaTime;
		}
		
		if(FadeIn)
	{
	// With fadeTim 2 and FadeTimer 0.5, alpha is 0.75. Both phases share FadeTimer.
	float fade = 1-(FadeTimer /fadeTim);
	Color col = guia.color;
	col.a = fade;
	guia.color = col;
	
	if(FadeTimer> fadeTim)
	{
	FadeTimer = 0;
	FadeIn = false;
	}
	}
	
	if(FadeOut)
	{
	float fade = (FadeTimer /fadeTim);
	Color col = guia.color;
	col.a = fade;
	guia.color = col;
	
	if(FadeTimer> fadeTim)
	{
	FadeTimer = 0;
	FadeOut = false;
	}
	}
	
	}
    

    IEnumerator IniciarFadeOut()
    {
        yield return new WaitForSeconds(InicFadeOut);
        FadeOut = true;

    }
	
}
