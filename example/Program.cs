using System;
using UnityEngine;

/// <summary>
/// Starts the game as the engine would: loads "Loading", then runs frames of 1/50 s with a short
/// scripted input along the game's main path, printing what the game computed at each step.
/// </summary>
public static class Program
{
    const float Frame = 0.02f;

    public static int Main()
    {
        Levels.Register();
        PlayerPrefs.SetInt("Dinheiro", 50);
        Application.LoadLevel("Loading");
        Host.Frame(Frame);
        Say("started");

        Until(() => Application.loadedLevelName == "Menu", 5);
        Say("the menu after the loading screen");

        Click(Levels.Mission);
        Say("Mission pressed; PlayerSelecionado " + PlayerPrefs.GetInt("PlayerSelecionado"));

        Click(Levels.Next);
        Say("Next pressed");

        Click(Levels.Shop(2));
        Say($"SandWorld bought: WorldLocked2 {PlayerPrefs.GetInt("WorldLocked2")}, Dinheiro {PlayerPrefs.GetInt("Dinheiro")}");
        Click(new Vector3(0.5f, 0.5f, 0));
        var select = (SelectWorld2)GameObject.Find("SelectWorld").GetComponent(typeof(SelectWorld2));
        Say("planet tapped; PlanetaSelecionado " + select.PlanetaSelecionado);
        Click(Levels.Play);
        Say("Play pressed; the hero is " + GameObject.FindGameObjectWithTag("Player").name);

        var hero = GameObject.FindGameObjectWithTag("Player");
        Until(() => false, 3.2f);
        Say($"stands at {hero.transform.position}");
        Input.mousePosition = Levels.Screen(new Vector3(0.5f, 0.5f, 0));
        Input.SetMouseButton(true);
        Until(() => false, 0.1f);
        Input.SetMouseButton(false);
        Until(() => false, 1.5f);
        Say($"walked to {hero.transform.position}; Dinheiro {PlayerPrefs.GetInt("Dinheiro")}");

        var enemy = GameObject.FindGameObjectWithTag("Enemy");
        var anemy = (Anemy)enemy.GetComponent(typeof(Anemy));
        Until(() => anemy.BreakTheDefence || !enemy, 5);
        Say($"the enemy is stunned: BreakTheDefence {anemy.BreakTheDefence}, exposto {anemy.exposto:0.00}, vida {anemy.vida}");
        Until(() => !enemy, 5);
        Say($"the enemy is beaten; ComboHit {PlayerPrefs.GetInt("ComboHit")}, VIDA {PlayerPrefs.GetInt("VIDA")}");

        Until(() => Application.loadedLevelName == "SelectPlayer", 10);
        Say("after the win");
        return Application.loadedLevelName == "SelectPlayer" ? 0 : 1;
    }

    static void Say(string what) => Console.WriteLine($"[{Application.loadedLevelName}] {what}");

    /// <summary>Runs frames until the condition holds, the seconds run out or the game quits.</summary>
    static void Until(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done() && !Host.quit; t += Frame) Host.Frame(Frame);
    }

    /// <summary>Presses and releases the left button over a point given in viewport units.</summary>
    static void Click(Vector3 viewport)
    {
        Input.mousePosition = Levels.Screen(viewport);
        Input.SetMouseButton(true);
        Host.Frame(Frame);
        Input.SetMouseButton(false);
        Host.Frame(Frame);
    }
}
