/*
 * Lets the player unlock worlds 2 to 7 by clicking their GUIText labels, paying from one of three
 * balances kept in PlayerPrefs. Awake and Update read the "WorldLocked" keys into MundoAberto, and
 * Update hides the label of any world whose key is 1. Because a click only counts while its label
 * is active, hiding the label is what stops a world from being bought twice. Start loads the three
 * balances once. Each purchase subtracts the price, saves the new balance and the world's key, and
 * plays SoundUnlock.
 */
using System;
using UnityEngine;

[Serializable]
public class ComprarWorlds : MonoBehaviour
{
    /// <summary>
    /// Price per world index, checked against the balance that Update pairs with that world.
    /// </summary>
    public int[] worldPrice = new int[8];
    public GUIText[] Worlds = new GUIText[8];
    /// <summary>
    /// Holds the lock keys: 1 means bought, and 0 (what GetInt returns for a missing key) means
    /// still for sale.
    /// </summary>
    public int[] MundoAberto = new int[8];
    /// <summary>
    /// Loaded only in Start, then used as the working balance. Each purchase writes it back to
    /// PlayerPrefs, but it is not reread.
    /// </summary>
    public int dinheiro;
    public int dinheiroRupe;
    public int dinheiroDiamont;
    public AudioSource SoundUnlock;

    public virtual void Awake()
    {
        MundoAberto[2] = PlayerPrefs.GetInt("WorldLocked2");
        MundoAberto[3] = PlayerPrefs.GetInt("WorldLocked3");
        MundoAberto[4] = PlayerPrefs.GetInt("WorldLocked4");
        MundoAberto[5] = PlayerPrefs.GetInt("WorldLocked5");
        MundoAberto[6] = PlayerPrefs.GetInt("WorldLocked6");
        MundoAberto[7] = PlayerPrefs.GetInt("WorldLocked7");
    }

    public virtual void Start()
    {
        dinheiro = PlayerPrefs.GetInt("Dinheiro");
        dinheiroRupe = PlayerPrefs.GetInt("DinheiroRupe");
        dinheiroDiamont = PlayerPrefs.GetInt("DinheiroDiamont");
    }

    public virtual void Update()
    {
        bool flag = true;
        // These keys are reread every frame, so a purchase saved further down hides its label on
        // the next frame.
        MundoAberto[2] = PlayerPrefs.GetInt("WorldLocked2");
        MundoAberto[3] = PlayerPrefs.GetInt("WorldLocked3");
        MundoAberto[4] = PlayerPrefs.GetInt("WorldLocked4");
        MundoAberto[5] = PlayerPrefs.GetInt("WorldLocked5");
        MundoAberto[6] = PlayerPrefs.GetInt("WorldLocked6");
        MundoAberto[7] = PlayerPrefs.GetInt("WorldLocked7");
        if (MundoAberto[2] == 1) Worlds[2].active = false;
        if (MundoAberto[3] == 1) Worlds[3].active = false;
        if (MundoAberto[4] == 1) Worlds[4].active = false;
        if (MundoAberto[5] == 1) Worlds[5].active = false;
        if (MundoAberto[6] == 1) Worlds[6].active = false;
        if (MundoAberto[7] == 1) Worlds[7].active = false;
        // A click buys world 2 only if it lands on the label, the label is still shown and
        // dinheiro covers the price. For example, dinheiro 500 and worldPrice[2] 300 leave 200,
        // which is saved along with WorldLocked2 = 1. An exact balance is enough, because the test
        // is >=.
        if (Input.GetMouseButtonDown(0) && Worlds[2].HitTest(Input.mousePosition) && Worlds[2].active == flag && dinheiro >= worldPrice[2])
        {
            Debug.Log("Planeta 2 Comprado");
            PlayerPrefs.SetInt("WorldLocked2", 1);
            dinheiro = dinheiro - worldPrice[2];
            PlayerPrefs.SetInt("Dinheiro", dinheiro);
            SoundUnlock.Play();
        }

        if (Input.GetMouseButtonDown(0) && Worlds[3].HitTest(Input.mousePosition) && Worlds[3].active == flag && dinheiro >= worldPrice[3])
        {
            Debug.Log("Planeta 3 Comprado");
            PlayerPrefs.SetInt("WorldLocked3", 1);
            dinheiro = dinheiro - worldPrice[3];
            PlayerPrefs.SetInt("Dinheiro", dinheiro);
            SoundUnlock.Play();
        }

        if (Input.GetMouseButtonDown(0) && Worlds[4].HitTest(Input.mousePosition) && Worlds[4].active == flag && dinheiro >= worldPrice[4])
        {
            Debug.Log("Planeta 4 Comprado");
            PlayerPrefs.SetInt("WorldLocked4", 1);
            dinheiro = dinheiro - worldPrice[4];
            PlayerPrefs.SetInt("Dinheiro", dinheiro);
            SoundUnlock.Play();
        }

        // Worlds 5 and 7 draw on dinheiroRupe and world 6 on dinheiroDiamont, while worlds 2 to 4
        // use dinheiro.
        if (Input.GetMouseButtonDown(0) && Worlds[5].HitTest(Input.mousePosition) && Worlds[5].active == flag && dinheiroRupe >= worldPrice[5])
        {
            Debug.Log("Planeta 5 Comprado");
            PlayerPrefs.SetInt("WorldLocked5", 1);
            dinheiroRupe = dinheiroRupe - worldPrice[5];
            PlayerPrefs.SetInt("DinheiroRupe", dinheiroRupe);
            SoundUnlock.Play();
        }

        if (Input.GetMouseButtonDown(0) && Worlds[6].HitTest(Input.mousePosition) && Worlds[6].active == flag && dinheiroDiamont >= worldPrice[6])
        {
            Debug.Log("Planeta 6 Comprado");
            PlayerPrefs.SetInt("WorldLocked6", 1);
            dinheiroDiamont = dinheiroDiamont - worldPrice[6];
            PlayerPrefs.SetInt("DinheiroDiamont", dinheiroDiamont);
            SoundUnlock.Play();
        }

        if (Input.GetMouseButtonDown(0) && Worlds[7].HitTest(Input.mousePosition) && Worlds[7].active == flag && dinheiroRupe >= worldPrice[7])
        {
            Debug.Log("Planeta 7 Comprado");
            PlayerPrefs.SetInt("WorldLocked7", 1);
            dinheiroRupe = dinheiroRupe - worldPrice[7];
            PlayerPrefs.SetInt("DinheiroRupe", dinheiroRupe);
            SoundUnlock.Play();
        }
    }
}
