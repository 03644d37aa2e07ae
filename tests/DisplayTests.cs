using System.Linq;
using UnityEngine;
using Xunit;

public class DisplayTests : Scene
{
    [Fact]
    public void ContadorDeDinheiroShowsTheSavedMoney()
    {
        var counter = Add<ContadorDeDinheiro>();
        counter.CoinText = Add<GUIText>("Coins");
        counter.RupeText = Add<GUIText>("Rupes");
        counter.DiamontText = Add<GUIText>("Diamonds");
        PlayerPrefs.SetInt("Dinheiro", 3);
        PlayerPrefs.SetInt("DinheiroRupe", 4);
        PlayerPrefs.SetInt("DinheiroDiamont", 5);
        Host.Frame(Step);
        Assert.Equal(new[] { "3", "4", "5" }, new[] { counter.CoinText.text, counter.RupeText.text, counter.DiamontText.text });
        PlayerPrefs.SetInt("Dinheiro", 12);
        Host.Frame(Step);
        Assert.Equal("12", counter.CoinText.text);
    }

    [Theory]
    [InlineData(4, 4)]
    [InlineData(8, 0)]
    public void CharacterHeadLifeShowsTheChosenHerosPortrait(int chosen, int shown)
    {
        PlayerPrefs.SetInt("PlayerSelecionado", chosen);
        var head = Add<CharacterHeadLife>();
        head.Head = Add<GUITexture>("Head");
        for (int n = 0; n < 9; n++) head.HeadsImage[n] = Levels.Blank();
        head.Head.texture = head.HeadsImage[0];
        Host.Frame(Step);
        Assert.Same(head.HeadsImage[shown], head.Head.texture);
    }

    [Fact]
    public void Vida1FillsTheHeartsBelowTheSavedHealth()
    {
        var hearts = Add<vida1>();
        hearts.Quantcoracao = 5;
        hearts.coracaoprefab = Host.Prefab("Heart").AddComponent<GUITexture>();
        hearts.textura = Levels.Blank();
        hearts.textura1 = Levels.Blank();
        PlayerPrefs.SetInt("VIDA", 1);
        Host.Frame(Step);
        var textures = Enumerable.Range(0, 5).Select(n => GameObject.Find("coracaoClone" + n).guiTexture.texture).ToArray();
        Assert.Same(hearts.textura1, textures[0]);
        Assert.All(textures.Skip(1), t => Assert.Same(hearts.textura, t));
        Assert.Equal(new Vector3(0.04f, 0.8f, 0.1f), GameObject.Find("coracaoClone1").transform.position);
    }

    [Fact]
    public void VidacoracaoLaysHeartsInRowsAndVidatAddsAndRemovesThem()
    {
        var life = Add<Vidacoracao>();
        life.quantcoracaoes = 14;
        life.coraporcora = 2;
        life.maxhearts = 5;
        life.coracaoprefab = Host.Prefab("Heart").AddComponent<GUITexture>();
        life.coracaoprefab.pixelInset = new Rect(0, 0, 20, 30);
        Add<vidat>().vidac = life;
        Host.Frame(Step);
        // 14 hearts of health at 2 per heart give 7 heart objects.
        Assert.Equal(7, life.hearts.Count);
        Assert.Equal(new Rect(-20, 30, 58, 58), ((Transform)life.hearts[6]).guiTexture.pixelInset);

        // The y is written as 720 minus a distance from the top, because GUI.Button flips the
        // mouse y against Screen.height.
        Click(new Vector3(900, 720 - 320, 0));
        Assert.Equal(8, life.hearts.Count);
        var last = (Transform)life.hearts[7];
        // The second button takes the count from 8 down to 5 and destroys the heart that was
        // eighth.
        Click(new Vector3(900, 720 - 445, 0));
        Assert.Equal(5, life.hearts.Count);
        // A destroyed Object converts to false, so the overloaded == compares it equal to null.
        Assert.True(last == null);
        Assert.True((Transform)life.hearts[4] != null);
    }

    [Fact]
    public void FolegoCutsTheBarByTheChosenHerosStamina()
    {
        Chloe chloe = Hero(3);
        var bar = Find<Folego>("Stamina");
        chloe.folego = 50;
        Host.Frame(Step);
        // Chloe may regain a little stamina before or after the bar reads it, as the engine's order goes.
        Assert.Equal(1 - (50 - 0.4f) / 100, bar.FogMaterial.GetFloat("_Cutoff"), 2);
        Assert.Contains((new Rect(0, 0, 384, 36), (Texture)bar.texture), Host.drawn);
    }

    [Fact]
    public void ComboHitSlidesInTheCountsLabelAndBreaksTheComboWhenNoHitComes()
    {
        PlayerPrefs.SetInt("ComboHit", 4);
        var combo = Add<ComboHit>();
        combo.Speed = 5;
        combo.showCombo = 1;
        combo.comboBreakDuration = 2;
        // Labels fill slots 1 to 7 and start at x -2; slot 0 stays empty.
        for (int n = 1; n <= 7; n++) combo.ComboHitObj[n] = Levels.Make("Label" + n, new Vector3(-2, 0, 0));
        Host.Frame(Step);
        Assert.Equal(0, PlayerPrefs.GetInt("ComboHit"));

        PlayerPrefs.SetInt("ComboHit", 2);
        Run(1);
        Assert.True(combo.ShowComboHit[2]);
        // After one second at Speed 5, label 2 has slid from -2 to within 0.1 of 0, while label 3
        // has not moved.
        Assert.InRange(combo.ComboHitObj[2].transform.position.x, -0.1f, 0);
        Assert.Equal(-2, combo.ComboHitObj[3].transform.position.x);
        Assert.Equal(2, PlayerPrefs.GetInt("ComboHit"));

        PlayerPrefs.SetInt("ComboHit", 3);
        // With comboBreakDuration 2, the count survives 1.2 s without a new hit and is cleared
        // once 2.2 s have passed.
        Run(1.2f);
        Assert.Equal(3, PlayerPrefs.GetInt("ComboHit"));
        Run(1);
        Assert.Equal(0, PlayerPrefs.GetInt("ComboHit"));
        Assert.True(combo.ShowComboBreak);
        // On a break, the last label starts sliding in from -2.
        Assert.True(combo.ComboHitObj[7].transform.position.x > -1.9f);
    }
}
