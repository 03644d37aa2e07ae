/*
 * Drives the menu-flow scripts through the Scene base class. Each test either builds objects with
 * Add or opens a level with Open, then advances 0.02-second frames with Run, Press, Click or Tap.
 * It then checks PlayerPrefs, the loaded level name, positions, textures and active flags.
 * PlayerPrefs set before Open are the values the opened level reads. Screen points come from
 * Levels.Screen applied to viewport points, and OnScreen projects world points through the
 * SelectWorld camera.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
    [Fact]
    public void LoadingLoadsTheMenuAfterItsTimeAndKeepsTheScreenAwake()
    {
        Add<Loading>().time = 2;
        // Run(1.9f) is 95 frames, just short of the 2-second time, so nothing has loaded yet. The
        // next 10 frames reach 2.1 s, which is past it.
        Run(1.9f);
        Assert.Null(Application.loadedLevelName);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Run(0.2f);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void MenuTogglesEachPanelAndEasesItInAndOut()
    {
        Open("Menu");
        var menu = Find<Menu>("Menu");
        // Clicking the YouTube[1] button toggles show[2], and panel 2 eases in over 50 frames.
        // Panel 1 stays at −0.155, the same resting x that panel 2 returns to once it is hidden
        // again.
        var panel = menu.MoverGuiB[2];
        Click(Levels.Screen(menu.YouTube[1].transform.position));
        Assert.True(menu.show[2]);
        Run(1);
        Assert.InRange(panel.transform.position.x, -0.01f, 0);
        Assert.Equal(-0.155f, menu.MoverGuiB[1].transform.position.x, 4);

        // A second click on the same button flips show[2] back and slides panel 2 out.
        Click(Levels.Screen(menu.YouTube[1].transform.position));
        Assert.False(menu.show[2]);
        Run(1);
        Assert.InRange(panel.transform.position.x, -0.155f, -0.145f);
    }

    [Fact]
    public void MenuOpensLinksQuitsAndStartsTheMission()
    {
        Open("Menu");
        var menu = Find<Menu>("Menu");
        // The host writes OpenURL calls to the console. Console.Out is swapped for a StringWriter
        // to capture them, and the finally block restores it even if Click throws.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { Click(Levels.Screen(menu.Twitter[2].transform.position)); }
        finally { Console.SetOut(console); }
        Assert.Contains("OpenURL https://twitter.com/", output.ToString());
        // Following a link must not open panel 3.
        Assert.False(menu.show[3]);

        Click(Levels.Screen(menu.Close.transform.position));
        Assert.True(Host.quit);

        // Press holds the button for a single frame with no release. That is enough for the
        // mission button to play its sound and load SelectPlayer.
        Press(Levels.Screen(Levels.Mission));
        Assert.True(menu.Sound.isPlaying);
        Assert.Equal("SelectPlayer", Application.loadedLevelName);
    }

    [Fact]
    public void SelectPlayerSavesOnlyOpenSlotsAndHighlightsLockedOnes()
    {
        // A saved choice of 5 is not kept, and the level resets it to 1. PlayerLocked3 = 1 makes
        // slot 3 show its open texture, while slot 2 without a key shows the closed one.
        PlayerPrefs.SetInt("PlayerSelecionado", 5);
        PlayerPrefs.SetInt("PlayerLocked3", 1);
        Open("SelectPlayer");
        var select = Find<SelectPlayer>("SelectPlayer");
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerSelecionado"));
        Assert.Same(select.Texturafechado[2], select.Player[2].texture);
        Assert.Same(select.TexturaAberto[3], select.Player[3].texture);

        // Tapping locked slot 2 leaves the saved choice at 1 but shows that hero's name and price.
        // Each tapped slot n moves the object to y = 4 − 3n: slot 2 gives −2, slot 3 gives −5,
        // slot 7 gives −17 and slot 1 gives 1.
        Tap(Levels.Slot(2));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerSelecionado"));
        Assert.Equal(-2, select.transform.position.y);
        Assert.True(select.PlayerName[2].active && select.PlayerPrice[2].active);
        Assert.False(select.PlayerName[1].active);

        // Slot 3 is open, so the tap saves 3 and keeps its price hidden.
        Tap(Levels.Slot(3));
        Assert.Equal(3, PlayerPrefs.GetInt("PlayerSelecionado"));
        Assert.Equal(-5, select.transform.position.y);
        Assert.False(select.PlayerPrice[3].active);

        Tap(Levels.Slot(7));
        Assert.Equal(-17, select.transform.position.y);
        Tap(Levels.Slot(1));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerSelecionado"));
        Assert.Equal(1, select.transform.position.y);
        Assert.True(select.Sound.isPlaying);
    }

    [Fact]
    public void SelectPlayersButtonsLeadOnAndBack()
    {
        Open("SelectPlayer");
        var sound = Find<SelectPlayersButtons>("Buttons").Sound;
        Press(Levels.Screen(Levels.Next));
        Assert.True(sound.isPlaying);
        Assert.Equal("SelectWorld", Application.loadedLevelName);

        // The scene is opened again because loading SelectWorld replaced it.
        Open("SelectPlayer");
        Press(Levels.Screen(Levels.Back));
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void AnimationSelectPlayerTurnsTheDraggedModelAndEasesBack()
    {
        // The drag test needs a camera tagged MainCamera and a collider tagged Player 10 units in
        // front of it. A 90-pixel drag to the right leaves the model turned −90° about y.
        Add<Camera>("Camera").tag = "MainCamera";
        var model = Add<SphereCollider>("Model", new Vector3(0, 0, 10));
        model.tag = "Player";
        var turner = Add<AnimationSelectPlayer>("Turner");
        turner.gameObject.AddComponent<Animation>();
        turner.rotTime = 5;
        var center = new Vector3(640, 360, 0);
        Press(center);
        Press(center + new Vector3(90, 0, 0));
        Assert.True(turner.connectedToMouse);
        Assert.Equal(0, Angle(Quaternion.Euler(0, -90, 0), model.transform.rotation), 1);

        // Releasing the button clears objconected. From a 90° turn, the turner then eases back to
        // identity within 2 s and plays "Parado" at speed 2.
        Press(center, false);
        Assert.Null(turner.objconected);
        turner.transform.rotation = Quaternion.Euler(0, 90, 0);
        Run(2);
        Assert.Equal(0, Angle(Quaternion.identity, turner.transform.rotation), 0);
        Assert.True(turner.animation.IsPlaying("Parado"));
        Assert.Equal(2, turner.animation["Parado"].speed);
    }

    [Fact]
    public void SelectWorldShowsOnlyUnlockedWorldsAndLoadsThem()
    {
        var select = Add<SelectWorld>("SelectWorld");
        // Worlds 1 to 7 are filled by hand at their slots. MundoAberto[1] = 1 opens world 1 and
        // WorldLocked3 = 1 opens world 3, so only world 2 stays hidden.
        for (int n = 1; n <= 7; n++) select.Worlds[n] = Levels.Gui<GUITexture>("World" + n, Levels.Slot(n));
        select.MundoAberto[1] = 1;
        PlayerPrefs.SetInt("WorldLocked3", 1);
        PlayerPrefs.SetInt("PlayerSelecionado", 1);
        Host.Frame(Step);
        Assert.True(select.Worlds[1].active && select.Worlds[3].active);
        Assert.False(select.Worlds[2].active);

        // A tap on hidden world 2 loads nothing. A single held frame on world 3 loads AridoWorld.
        Tap(Levels.Slot(2));
        Assert.Null(Application.loadedLevelName);
        Press(Levels.Screen(Levels.Slot(3)));
        Assert.Equal("AridoWorld", Application.loadedLevelName);
    }

    /// <summary>Where a world point shows on the screen, through the SelectWorld level's camera at the origin.</summary>
    static Vector3 OnScreen(Vector3 p)
    {
        // This is a pinhole projection with a 30° half-angle vertically, scaled by the aspect
        // ratio horizontally. A point on the axis, such as (0, 0, 10), lands at (640, 360) on the
        // 1280×720 screen.
        float half = (float)Math.Tan(30 * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
        return new Vector3((p.x / p.z / half / aspect + 1) / 2 * Screen.width, (p.y / p.z / half + 1) / 2 * Screen.height, 0);
    }

    [Fact]
    public void SelectWorld2SelectsOpenPlanetsAndPlaysTheSelectedOne()
    {
        // Without WorldLocked2, clicking the sand planet only disables its collider and leaves the
        // selection at 0. Play then just reloads SelectWorld.
        PlayerPrefs.SetInt("PlayerSelecionado", 1);
        Open("SelectWorld");
        var select = Find<SelectWorld2>("SelectWorld");
        var sand = GameObject.Find("SandWorld");
        Click(OnScreen(sand.transform.position));
        Assert.False(sand.collider.enabled);
        Assert.Equal(0, select.PlanetaSelecionado);
        Tap(Levels.Play);
        Assert.Equal("SelectWorld", Application.loadedLevelName);

        PlayerPrefs.SetInt("WorldLocked2", 1);
        // A frame is run after setting WorldLocked2 so the script reads the new key before the
        // click selects planet 2. Tapping the viewport centre then selects planet 1, plays the
        // sound and shows only its marker.
        Host.Frame(Step);
        Click(OnScreen(sand.transform.position));
        Assert.Equal(2, select.PlanetaSelecionado);
        Tap(new Vector3(0.5f, 0.5f, 0));
        Assert.Equal(1, select.PlanetaSelecionado);
        Assert.True(select.Sound.isPlaying);
        Assert.True(select.SelecionarPlaneta[1].active);
        Assert.False(select.SelecionarPlaneta[2].active);
        Press(Levels.Screen(Levels.Play));
        Assert.Equal("World", Application.loadedLevelName);

        Open("SelectWorld");
        Press(Levels.Screen(Levels.Back));
        Assert.Equal("SelectPlayer", Application.loadedLevelName);
    }

    [Fact]
    public void ComprarWorldsBuysEachWorldOnceWithItsOwnMoney()
    {
        // World 2 costs 20 Dinheiro (25 leaves 5), and a second tap charges nothing. The 5 left is
        // not enough for world 3. World 5 costs 50 DinheiroRupe (60 leaves 10). World 6 fails at
        // 59 DinheiroDiamont and succeeds at 60, and world 7 takes all 70 DinheiroRupe.
        PlayerPrefs.SetInt("Dinheiro", 25);
        PlayerPrefs.SetInt("DinheiroRupe", 60);
        PlayerPrefs.SetInt("DinheiroDiamont", 59);
        Open("SelectWorld");
        var shop = Find<ComprarWorlds>("Shop");
        Tap(Levels.Shop(2));
        Assert.Equal(1, PlayerPrefs.GetInt("WorldLocked2"));
        Assert.Equal(5, PlayerPrefs.GetInt("Dinheiro"));
        Assert.True(shop.SoundUnlock.isPlaying);
        Assert.False(shop.Worlds[2].active);
        Tap(Levels.Shop(2));
        Assert.Equal(5, PlayerPrefs.GetInt("Dinheiro"));

        Tap(Levels.Shop(3));
        Assert.Equal(0, PlayerPrefs.GetInt("WorldLocked3"));
        Tap(Levels.Shop(5));
        Assert.Equal(1, PlayerPrefs.GetInt("WorldLocked5"));
        Assert.Equal(10, PlayerPrefs.GetInt("DinheiroRupe"));
        Tap(Levels.Shop(6));
        Assert.Equal(0, PlayerPrefs.GetInt("WorldLocked6"));
        Assert.Equal(59, PlayerPrefs.GetInt("DinheiroDiamont"));
        PlayerPrefs.SetInt("DinheiroDiamont", 60);
        PlayerPrefs.SetInt("DinheiroRupe", 70);
        // The level is opened again after the balances are changed.
        Open("SelectWorld");
        Tap(Levels.Shop(6));
        Assert.Equal(0, PlayerPrefs.GetInt("DinheiroDiamont"));
        Tap(Levels.Shop(7));
        Assert.Equal(0, PlayerPrefs.GetInt("DinheiroRupe"));
        Assert.Equal(1, PlayerPrefs.GetInt("WorldLocked7"));
    }

    [Fact]
    public void InstrucionsSlidesBothPanelsOffAfterThreeSeconds()
    {
        var instructions = Add<Instrucions>();
        instructions.MoverGui = Levels.Make("Left");
        instructions.MoverGui1 = Levels.Make("Right");
        instructions.Speed = 5;
        // At 2.9 s neither panel has moved. By 4.9 s, at speed 5, the left panel has slid to about
        // x = 3 and the right one to about x = −3.
        Run(2.9f);
        Assert.Equal(0, instructions.MoverGui.transform.position.x);
        Run(2);
        Assert.InRange(instructions.MoverGui.transform.position.x, 2.5f, 3);
        Assert.InRange(instructions.MoverGui1.transform.position.x, -3, -2.5f);
    }

    [Fact]
    public void GuiMoverSlidesInThenOnASecondAfterArriving()
    {
        var mover = Add<GuiMover>();
        mover.MoverGui = Levels.Make("Panel", new Vector3(5, 0, 0));
        mover.Speed = 10;
        mover.show = true;
        // One frame after show is set, the panel sits between −3 and −2.3 rather than at its
        // starting x of 5. It then eases to 0 within a second. Once it arrives, show2 turns on
        // after about a second and the panel slides out to near 3.
        Host.Frame(Step);
        Assert.InRange(mover.MoverGui.transform.position.x, -3, -2.3f);
        Run(1);
        Assert.InRange(mover.MoverGui.transform.position.x, -0.01f, 0);
        Assert.False(mover.show2);
        Run(1.1f);
        Assert.True(mover.show2);
        Run(1);
        Assert.InRange(mover.MoverGui.transform.position.x, 2.9f, 3);
    }

    [Fact]
    public void FadeFadesInAndOutAgainFromItsStart()
    {
        var fade = Add<Fade>();
        fade.guia = fade.gameObject.AddComponent<GUITexture>();
        fade.fadeTim = 2;
        fade.FOut = true;
        fade.InicFadeOut = 3;
        // The fade is linear over fadeTim = 2: alpha is 1 − 0.5 / 2 = 0.75 at 0.5 s and near 0 by
        // 2.5 s. FadeOut begins at InicFadeOut = 3 s, and half a second later alpha is about 0.5 /
        // 2 = 0.25.
        Run(0.5f);
        Assert.Equal(0.75f, fade.guia.color.a, 3);
        Run(2);
        Assert.False(fade.FadeIn);
        Assert.InRange(fade.guia.color.a, -0.02f, 0);
        Run(0.55f);
        Assert.True(fade.FadeOut);
        Run(0.5f);
        Assert.InRange(fade.guia.color.a, 0.2f, 0.3f);
    }

    [Fact]
    public void InvisibleCursorHidesTheCursorAndDrawsItsTextureAtTheMouse()
    {
        var cursor = Add<invisiblecursor>();
        cursor.cursorImage = new Texture2D(16, 24);
        // GUI rectangles count y from the top, so a mouse y of 200 on the 720-pixel screen draws
        // the 16×24 texture at 720 − 200 = 520.
        Input.mousePosition = new Vector3(100, 200, 0);
        Host.Frame(Step);
        Assert.False(Screen.showCursor);
        var (rect, texture) = Assert.Single(Host.drawn);
        Assert.Same(cursor.cursorImage, texture);
        Assert.Equal(new Rect(100, 520, 16, 24), rect);
    }

    [Fact]
    public void AnalogicoSizesAndPlacesTheJoystick()
    {
        // On an 800×600 screen, the stick and its handle both get 80-pixel insets, and the stick
        // sits at (−340, −250).
        Screen.width = 800;
        Screen.height = 600;
        var stick = Add<GUITexture>("Stick");
        var pad = stick.gameObject.AddComponent<analogico>();
        pad.Analogico = Add<GUITexture>("Handle").transform;
        pad.Proporcao = 10;
        pad.Margem = 5;
        Host.Frame(Step);
        Assert.Equal(new Rect(-340, -250, 80, 80), stick.pixelInset);
        Assert.Equal(80, pad.Analogico.guiTexture.pixelInset.width);
        Assert.Equal(80, pad.Analogico.guiTexture.pixelInset.height);
    }

    [Fact]
    public void ShowadWaitsASecondAndEnds()
    {
        // Start is called directly as an enumerator. It yields exactly one WaitForSeconds and then
        // finishes.
        var routine = Add<Showad>().Start();
        Assert.True(routine.MoveNext());
        Assert.IsType<WaitForSeconds>(routine.Current);
        Assert.False(routine.MoveNext());
    }
}
