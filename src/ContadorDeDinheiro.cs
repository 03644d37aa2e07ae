/*
 * Shows the three balances kept in PlayerPrefs. FixedUpdate reloads them at the physics rate, and
 * Update writes each to its GUIText label as a whole number using format "0".
 */
using System;
using UnityEngine;

[Serializable]
public class ContadorDeDinheiro : MonoBehaviour
{
    public int Coin;
    public int Rupe;
    public int Diamont;
    public GUIText CoinText;
    public GUIText RupeText;
    public GUIText DiamontText;

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        Coin = PlayerPrefs.GetInt("Dinheiro");
        Rupe = PlayerPrefs.GetInt("DinheiroRupe");
        Diamont = PlayerPrefs.GetInt("DinheiroDiamont");
    }

    public virtual void Update()
    {
        CoinText.text = Coin.ToString("0");
        RupeText.text = Rupe.ToString("0");
        DiamontText.text = Diamont.ToString("0");
    }
}
