/*
 * Drives the game through typed commands given to Run, the way a player would: clicks, waits in
 * seconds and drags to screen points. It then checks BattleField's state through the scene's
 * objects, their components and saved PlayerPrefs. ToBattle is the shared path from MainMenu to an
 * open card choice; each test continues from there with Fight. After that, elixir, spawns, AI play
 * and tower falls are each checked in turn.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleFieldTests : Play
{
    /// <summary>
    /// Cards 0 to 7 of Cards.names, all common, so any level's AI pool holds them too.
    /// </summary>
    static readonly string[] deck = { "Squire", "Archer", "Goblin", "Bomber", "Brute", "Imp", "Skeleton", "Spearman" };

    static Elicsir Elixir => Find<Elicsir>("Elixir");

    /// <summary>
    /// From MainMenu to BattleField with the deck owned: the level set, the card choice open, cards chosen from slot 0.
    /// </summary>
    static void ToBattle(int level, int chosen = 8)
    {
        foreach (var card in deck)
        {
            PlayerPrefs.SetInt(card, 1);
        }
        Run("click Battle", "wait 0.5", "click StartBattle", "click Level" + level, "click ChoiseSchene", "click 0");
        // Passing fewer than eight leaves the last deck slots empty, which
        // DeckTakesOwnedCardsIntoSlotsAndWantsEight relies on.
        Run(deck.Take(chosen).Select(card => "click " + card).ToArray());
    }

    static int Spawned(string prefab)
    {
        // Counts every object whose name Instantiate gave as a copy, the prefab's name plus
        // "(Clone)".
        return EngineLoop.objects.Count(g => g.name == prefab + "(Clone)");
    }

    /// <summary>
    /// Each row is a level, a pace in seconds and a pool size. Level 1 waits 6 s, expects the AI at
    /// 2 elixir, and expects every enemy card index to be from 0 to 42.
    /// </summary>
    [Theory]
    [InlineData(1, 3, 43)]
    [InlineData(3, 1, 82)]
    public void LevelSetsTheAiPaceAndCardPool(int level, int seconds, int pool)
    {
        ToBattle(level);
        Run("click Fight", "wait " + seconds * 2);
        Assert.Equal(2, Find<AI>("AI").elicsirVraga);
        Assert.All(Find<AllCardsSprite>("Canvas").enemieChosenCards, card => Assert.InRange(Array.IndexOf(Cards.names, card.name), 0, pool - 1));
    }

    [Fact]
    public void DeckTakesOwnedCardsIntoSlotsAndWantsEight()
    {
        // Recruit is owned but left out of the first seven, so it can later replace a chosen card.
        PlayerPrefs.SetInt("Recruit", 1);
        ToBattle(1, 7);
        // Giant, card 22, is not owned, so its button is off and its picture dimmed.
        Assert.False(Find<Button>("Giant").interactable);
        Assert.NotEqual(1, Find<Image>("Giant").color.r);
        Assert.Equal("Squire", SpriteOf("0"));
        Assert.False(Find<Button>("Squire").interactable);
        // The frame marks slot 7, the one still empty after seven picks.
        Assert.True(Shown("Frame7") && !Shown("Frame6"));
        Run("click NextColoda");
        // With seven cards, NextColoda only shows the warning and Deck2 stays hidden.
        Assert.True(Shown("Warning") && !Shown("Deck2"));
        Run("click Fight");
        Assert.False(Shown("GameScene"));
        // Clicking a filled slot and then a card replaces that slot. The card that is put back,
        // Archer here, becomes pickable again.
        Run("click 1", "click Recruit");
        Assert.Equal("Recruit", SpriteOf("1"));
        Assert.True(Find<Button>("Archer").interactable);
        Run("click 7", "click Archer", "click NextColoda", "click TwoPlayer");
        Assert.False(Shown("Deck1"));
        // After TwoPlayer the deck slots no longer take clicks.
        Assert.False(Find<AllCardsSprite>("Canvas").ch[0].GetComponent<Button>().interactable);
    }

    [Fact]
    public void FightDealsTheHandAndTheAiDrawsNoSpells()
    {
        ToBattle(1);
        Run("click Fight", "wait 0.1");
        Assert.Equal(0, GameObject.Find("ChoiseScene").transform.localScale.x);
        Assert.True(Shown("GameScene"));
        for (int i = 0; i < 4; i++)
        {
            Assert.Contains(SpriteOf("Hand" + i), deck);
            Assert.Equal(Find<RetName>(SpriteOf("Hand" + i)).priceEleksir.ToString(), TextOf("Price" + i));
        }
        Assert.Contains(SpriteOf("Next"), deck);
        // Spells are kept out of the AI's deck.
        Assert.All(Find<AllCardsSprite>("Canvas").enemieChosenCards, card => Assert.False(Find<RetName>(card.name).zaklinanie));
    }

    [Fact]
    public void ElixirGrowsEveryTwoSecondsUpToTwelve()
    {
        ToBattle(1);
        Run("click Fight", "wait 2");
        // Elixir starts at 5 and gains 1 every 2 s, so it is 6 here. After 16 s it would reach 13
        // but stops at 12.
        Assert.Equal(6, Elixir.zapolnenie);
        Run("wait 14");
        Assert.Equal("12", TextOf("ElixirText"));
        Assert.Equal(12, Find<Slider>("ElixirBar").value);
    }

    [Fact]
    public void CardDraggedOverTheLineWithEnoughElixirBecomesAUnit()
    {
        ToBattle(1);
        Run("click Fight", "wait 0.1");
        Elixir.zapolnenie = 12;
        // A drop at screen y 300, low on the screen, snaps the card back and spawns nothing.
        Run("drag Hand0 150 300");
        Assert.Equal(0, GameObject.Find("Hand0").transform.localPosition.y);
        Assert.Equal(0, Spawned("MyUnit"));
        string card = SpriteOf("Hand0"), next = SpriteOf("Next");
        // A drop at y 1000 spawns the unit, whose HP bar tops out at the card's hp. The price is
        // paid from elixir, and the Next card fills the emptied hand slot.
        Run("drag Hand0 150 1000");
        Assert.Equal(Find<RetName>(card).hp, Find<CardsII>("MyUnit(Clone)").sl.maxValue);
        Assert.Equal(12 - Find<RetName>(card).priceEleksir, Elixir.zapolnenie);
        Assert.Equal(next, SpriteOf("Hand0"));
        // Without enough elixir the drag spawns nothing and the card returns.
        Elixir.zapolnenie = 0;
        Run("drag Hand1 380 1000");
        Assert.Equal(1, Spawned("MyUnit"));
        Assert.Equal(0, GameObject.Find("Hand1").transform.localPosition.y);
    }

    [Fact]
    public void AiPlaysItsCardsAgainstThePlayer()
    {
        ToBattle(3);
        Run("click Fight", "wait 8");
        var units = EngineLoop.objects.Where(g => g.name == "EnemyUnit(Clone)").Select(g => g.GetComponent<CardsII>()).ToList();
        Assert.NotEmpty(units);
        Assert.All(units, unit => Assert.Equal("MyCards", unit.tagVraga));
    }

    [Fact]
    public void UnitsAndTowersStrikeInRangeUntilOneFalls()
    {
        ToBattle(1);
        Run("click Fight", "wait 0.1");
        Elixir.zapolnenie = 12;
        var tower = Find<CardsII>("VragTower");
        // At 192 pixels a unit, y 1450 lies 490 canvas pixels above the screen's centre. That is
        // within the enemy tower's range of 250 around its y of 700, so the unit and the tower
        // trade blows at once.
        Run("drag Hand0 540 1450", "wait 3");
        var unit = Find<CardsII>("MyUnit(Clone)");
        Assert.True(unit.sl.value < unit.sl.maxValue);
        Assert.True(tower.sl.value < 1200);
        Assert.Equal(1.1f, unit.transform.GetChild(0).localScale.x, 3);
        // Towers hold their place while they strike.
        Assert.Equal(700, tower.transform.localPosition.y);
        Find<UpdateEnemies>("Activator").StartCoroutine("Disable");
        Assert.Contains("Я MyUnit(Clone)", Run("wait 0.02"));
        Run("wait 10");
        Assert.False(unit.gameObject.activeSelf);
    }

    [Fact]
    public void TowerFallingEndsTheBattleWithItsRewardOrLoss()
    {
        // Opening Battle0 first makes this win pay its reward: money 1500 and AvailableBattle0
        // raised to 2.
        Run("click Battles", "click Battle0");
        ToBattle(3);
        Run("click Fight", "wait 0.1");
        Find<CardsII>("VragTower").Damage(5000);
        Assert.Equal(1, GameObject.Find("EndGameWin").transform.localScale.x);
        Assert.Equal(1500, PlayerPrefs.GetInt("money"));
        Assert.Equal(2, PlayerPrefs.GetInt("AvailableBattle0"));
        int enemies = Spawned("EnemyUnit");
        Run("wait 5");
        // Once the battle is won, the AI spawns no more units.
        Assert.Equal(enemies, Spawned("EnemyUnit"));
        Elixir.zapolnenie = 12;
        Run("drag Hand0 540 1000", "wait 0.1");
        Find<CardsII>("MyUnit(Clone)").Damage(5000);
        // Losing a unit changes no reward; only the player's tower falling ends the battle as a
        // loss.
        Assert.Equal(1500, PlayerPrefs.GetInt("money"));
        Find<CardsII>("MyTower").Damage(5000);
        Assert.Equal(1, GameObject.Find("EndGamePorozhenie").transform.localScale.x);
    }

    [Fact]
    public void EndScreenShowsAnAdAndLeadsBackToTheMenu()
    {
        ToBattle(1);
        Run("click Fight", "wait 0.1");
        // Before the battle ends, Restart does nothing but report that no ad was shown.
        Assert.Contains("not shown", Run("click Restart"));
        Find<CardsII>("MyTower").Damage(5000);
        Assert.Contains("[ads] ad shown", Run("click ViewAds"));
        // After the loss, Restart loads scene 0, whose chest scroll is then shown.
        Assert.Contains("[scene] 0 loaded", Run("click Restart"));
        Assert.True(Shown("ChestScroll"));
    }
}
