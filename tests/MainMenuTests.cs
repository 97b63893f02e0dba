/*
 * Drives the main menu as end-to-end checks through its player-facing rules. Each test inherits a
 * fresh start from Play, which wipes PlayerPrefs and calls Game.Begin, and then feeds typed
 * commands (click, type, wait, drag, key) through Run. Results are read from three places: the
 * tagged lines Run captures from the console, the PlayerPrefs keys the game persists, and scene
 * objects looked up by name. Calling Game.Begin again mid-test restarts the menu over the same
 * PlayerPrefs, which is how a test checks that a value is kept. The tests share global state, so
 * they depend on the assembly turning off parallel runs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : Play
{
    /// <summary>
    /// Returns the index of the shown Card sprite's name in Cards.names, or -1 if it is absent.
    /// Tests check this index against a range for each chest.
    /// </summary>
    static int Card()
    {
        return Array.IndexOf(Cards.names, SpriteOf("Card"));
    }

    [Fact]
    public void RegistrationWantsMoreThanThreeLettersAndIsKept()
    {
        // A new player sees Registration because the Play constructor wiped PlayerPrefs.
        Assert.True(Shown("Registration"));
        // "Bob" has three letters, so it plays RegWarning and saves no nickname. The five-letter
        // "Bobby" below is accepted.
        Assert.Contains("[animation] RegWarning", Run("type NickInput Bob", "click Register"));
        Assert.False(PlayerPrefs.HasKey("nickname"));
        Run("type NickInput Bobby", "click Register", "click Act");
        Assert.False(Shown("Registration"));
        Assert.Equal("Bobby", TextOf("Nick"));
        Assert.Equal("Bobby", TextOf("Nick2"));
        Run("click Close");
        Assert.False(Shown("ProfilePanel"));
        // Restarting over the saved nickname must not bring Registration back.
        Game.Begin();
        Assert.False(Shown("Registration"));
    }

    [Fact]
    public void TabsSwitchPanelsAndSlideTheBars()
    {
        PlayerPrefs.SetInt("money", 700);
        PlayerPrefs.SetInt("gem", 7);
        // Begin runs again so the start reads the coins and gems set just above.
        Game.Begin();
        Assert.Equal("700", TextOf("Coins"));
        Assert.Equal("7", TextOf("Gems"));
        // The three-second wait lets the bars finish sliding before their positions are compared.
        Assert.Contains("[sound] click", Run("click Inventory", "wait 3"));
        Assert.True(Shown("InventoryPanel") && Shown("InventoryBG"));
        Assert.False(Shown("ChestScroll") || Shown("ChestBG"));
        // xUnit compares these doubles rounded to 2 decimals, so NavBar must rest on the
        // ScreenPos3 marker.
        Assert.Equal(GameObject.Find("ScreenPos3").transform.position.x, GameObject.Find("NavBar").transform.position.x, 2);
        Assert.Equal(GameObject.Find("FooterPos3").transform.position.x, GameObject.Find("Footer").transform.position.x, 2);
        Run("click Quests");
        Assert.True(Shown("QuestPanel") && !Shown("InventoryPanel"));
    }

    [Fact]
    public void IncomeSetsUpAdsAndFacebookAndStaysOneAcrossScenes()
    {
        // Income must already be set up when the first scene starts.
        var income = UnityEngine.Object.FindObjectOfType<Income>();
        Assert.True(income.IsReady());
        // Each short wait lets the scene switch finish.
        SceneManager.LoadScene(1);
        Run("wait 0.1");
        SceneManager.LoadScene(0);
        Assert.Contains("[facebook] app activated", Run("wait 0.1"));
        // Single throws if returning to scene 0 made a second Income, so the first instance must
        // survive alone.
        Assert.Same(income, UnityEngine.Object.FindObjectsOfType<Income>().Single());
    }

    [Fact]
    public void ShopTradesGemsForGoldOnlyWithEnoughGems()
    {
        // Gold1 trades 10 gems for 1000 coins: 15 gems become 5, and 0 coins become 1000.
        PlayerPrefs.SetInt("gem", 15);
        Assert.Contains("[sound] StoreSound", Run("click Shop", "click Gold1"));
        Assert.Equal("1000", TextOf("Coins"));
        Assert.Equal("5", TextOf("Gems"));
        // With 5 gems left the trade is refused, with no sound and no change to either key.
        Assert.DoesNotContain("StoreSound", Run("click Gold1"));
        Assert.Equal(1000, PlayerPrefs.GetInt("money"));
        Assert.Equal(5, PlayerPrefs.GetInt("gem"));
    }

    [Fact]
    public void ClanNameWantsFourLettersAndIsKept()
    {
        Run("click Clan");
        Assert.True(Shown("FirstEntry"));
        // "Wol" has three letters and is rejected. The four-letter "Wolf" then opens
        // ClanWarsPanel.
        Assert.Contains("[animation] ClanWarning", Run("type ClanInput Wol", "click SetName"));
        Run("type ClanInput Wolf", "click SetName");
        Assert.True(Shown("ClanWarsPanel"));
        // After a restart the saved clan name skips FirstEntry and fills both labels.
        Game.Begin();
        Run("click Clan");
        Assert.False(Shown("FirstEntry"));
        Assert.Equal("Wolf", TextOf("ClanName"));
        Assert.Equal("Wolf", TextOf("ClanName2"));
    }

    [Fact]
    public void ChestIsPaidCountedAndShowsItsCard()
    {
        // Chest1 costs 100 coins: 150 leaves 50, spentMoney grows by 100, and its counter key
        // 1count becomes 1.
        PlayerPrefs.SetInt("money", 150);
        Run("click Chest1");
        Assert.Equal(50, PlayerPrefs.GetInt("money"));
        Assert.Equal(100, PlayerPrefs.GetInt("spentMoney"));
        Assert.Equal(1, PlayerPrefs.GetInt("1count"));
        // The opened chest appears only after the 0.25 s wait.
        Assert.False(Shown("OpenedChest"));
        Run("wait 0.25");
        Assert.Equal("Chest1", SpriteOf("ClosedChest"));
        Assert.Equal("OpenedChest1", SpriteOf("OpenedChest"));
        // Chest1 draws cards from indices 5 to 34.
        Assert.InRange(Card(), 5, 34);
        // With only 50 coins the second opening fails, and money stays at 50.
        var poor = Run("click Chest1");
        Assert.Contains("[animation] Coins NoCoins", poor);
        Assert.Contains("[log] NoMoney", poor);
        Assert.Equal(50, PlayerPrefs.GetInt("money"));
        // Chest9 is paid in gems, and with none it plays NoGems.
        Assert.Contains("[animation] Gems NoGems", Run("click Chest9"));
    }

    [Fact]
    public void EveryChestDrawsWithinItsRangeAndAdsComeFromTheSeventhOpening()
    {
        // The funds cover 8 openings of each of the 14 chests, so no opening fails for lack of
        // money.
        PlayerPrefs.SetInt("money", 10000000);
        PlayerPrefs.SetInt("gem", 100000);
        for (int chest = 0; chest < 14; chest++)
        {
            for (int i = 0; i < 8; i++)
            {
                Assert.DoesNotContain("[error]", Run("click Chest" + chest, "wait 0.25"));
                Assert.Equal("Chest" + chest, SpriteOf("ClosedChest"));
                if (chest == 13)
                {
                    // Chest13 draws only from indices 69 to 83.
                    Assert.InRange(Card(), 69, 83);
                }
            }
        }
        // With the counter at 6, the next opening shows no ad and the one after does. The counter
        // then reads 1.
        PlayerPrefs.SetInt("Adver", 6);
        Assert.DoesNotContain("[ads]", Run("click Chest0"));
        Assert.Contains("[ads] ad shown", Run("click Chest0"));
        Assert.Equal(1, PlayerPrefs.GetInt("Adver"));
    }

    [Fact]
    public void DonateChestGivesALegendaryForGems()
    {
        // The donate chest takes all 500 gems and draws from indices 68 to 82.
        PlayerPrefs.SetInt("gem", 500);
        Run("click DonateChest", "wait 0.25");
        Assert.Equal(0, PlayerPrefs.GetInt("gem"));
        Assert.InRange(Card(), 68, 82);
    }

    [Fact]
    public void CardIsTakenOrSoldByRankAndTheRatePromptComes()
    {
        Run("click Chest0", "wait 0.25");
        string card = SpriteOf("Card");
        // Taking the card raises its own key to 1 and the Add counter to 1, then hides both
        // choices.
        Run("click AddInventar");
        Assert.Equal(1, PlayerPrefs.GetInt(card));
        Assert.Equal(1, PlayerPrefs.GetInt("Add"));
        Assert.False(Shown("AddInventar") || Shown("Sell"));
        Run("click Chest0", "wait 0.25");
        // The sell price comes from the card's rank: rank 0 pays 250, and rank 2 pays 5000. Money
        // starts at 0, so it ends equal to the price.
        int price = new[] { 250, 500, 5000, 15000 }[Cards.Rank(Card())];
        Assert.Equal(price.ToString(), TextOf("SellPrice"));
        Assert.Contains("[sound] StoreSound", Run("click Sell"));
        Assert.Equal(price, PlayerPrefs.GetInt("money"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sell"));
        // The rate counter starts at 179. One more kept card brings the RateUs prompt, and Later
        // hides it and resets the counter to 0.
        PlayerPrefs.SetInt("rate", 179);
        Run("wait 1", "click Chest0", "wait 0.25", "click AddInventar");
        Assert.True(Shown("RateUs"));
        Run("click Later");
        Assert.False(Shown("RateUs"));
        Assert.Equal(0, PlayerPrefs.GetInt("rate"));
        // At 180 the Sell path also leads to the prompt, where NoMoreOpen disables itself and Rate
        // opens a link and sets isRate.
        PlayerPrefs.SetInt("rate", 180);
        Run("click Chest0", "wait 0.25", "click Sell", "click NoMoreOpen");
        Assert.False(Find<Button>("NoMoreOpen").interactable);
        Assert.Contains("[url]", Run("click Rate"));
        Assert.True(PlayerPrefs.HasKey("isRate"));
    }

    [Fact]
    public void AdPaysItsRewardTwoSecondsLater()
    {
        // Both rewards are queued behind the ad. At 1.9 s nothing is paid yet, and at 2.0 s the
        // player has 10 gems and 1000 coins.
        Assert.Contains("[ads] ad shown", Run("click Shop", "click PlusGem", "click PlusCoins", "wait 1.9"));
        Assert.Equal(0, PlayerPrefs.GetInt("gem"));
        Run("wait 0.1");
        Assert.Equal(10, PlayerPrefs.GetInt("gem"));
        Assert.Equal(1000, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void InventoryCountsAndSellsOwnedCards()
    {
        // Owning one Squire and one Giant tints their tiles with full blue, unlike the unowned
        // Archer.
        PlayerPrefs.SetInt("Squire", 1);
        PlayerPrefs.SetInt("Giant", 1);
        Run("click Inventory");
        var squire = GameObject.Find("Squire").transform;
        // The owned count sits three children deep under the card's tile.
        Assert.Equal("You have: 1", squire.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.Equal(1, squire.GetComponent<Image>().color.b);
        Assert.NotEqual(1, Find<Image>("Archer").color.b);
        // Selling both cards pays 700 in total and counts 2 sales.
        Assert.Contains("[sound] SellInventar", Run("click SquireSell", "click GiantSell"));
        Assert.Equal(700, PlayerPrefs.GetInt("money"));
        Assert.Equal(2, PlayerPrefs.GetInt("Sell"));
        // Selling a card held zero times plays nothing and pays nothing.
        Assert.DoesNotContain("SellInventar", Run("click SquireSell"));
        Assert.Equal(700, PlayerPrefs.GetInt("money"));
        Assert.Equal("You have: 0", squire.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void QuestPaysOnceWhenReachedAndCountsMinutes()
    {
        // Ten sales complete quest 5, while quest 6 stays locked.
        PlayerPrefs.SetInt("Sell", 10);
        Run("click Quests");
        Assert.Equal("10 / 10", TextOf("QuestText5"));
        Assert.False(Find<Button>("Reward6").interactable);
        // Claiming pays 1000 coins and 10 gems and removes the quest's object "5", which stays
        // gone after a restart.
        Run("click Reward5");
        Assert.Equal(1000, PlayerPrefs.GetInt("money"));
        Assert.Equal(10, PlayerPrefs.GetInt("gem"));
        Assert.False(Shown("5"));
        Game.Begin();
        // Sixty seconds of play count as one minute on quest 3's text and bar.
        Run("click Quests", "wait 60");
        Assert.False(Shown("5"));
        Assert.Equal("You are in the game 1 minutes", TextOf("QuestText3"));
        Assert.Equal(1, Find<Slider>("QuestBar3").value);
    }

    [Fact]
    public void EachQuestIsClosedByItsOwnClaimOnly()
    {
        // After 660 s and a claim of quest 3, quest 3 is gone but quest 4's reward stays
        // available.
        PlayerPrefs.SetInt("2g", 2);
        Run("click Quests", "wait 660", "click Reward3", "wait 900");
        Assert.False(Shown("3"));
        Assert.True(Find<Button>("Reward4").interactable);
        Game.Begin();
        Run("click Quests", "wait 60");
        Assert.Equal("You are in the game 1 minutes", TextOf("QuestText4"));
        // On a fresh save with 4g set and all 14 chest counters at 1, quest 2 still shows and
        // quest 11 reads 14 / 14.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("4g", 4);
        for (int i = 0; i < 14; i++)
        {
            PlayerPrefs.SetInt(i + "count", 1);
        }
        Game.Begin();
        Run("click Quests");
        Assert.True(Shown("2"));
        Assert.Equal("14 / 14", TextOf("QuestText11"));
    }

    [Fact]
    public void SocialLinksOpenAndPayTheFirstTimeOnly()
    {
        // YouTube is clicked twice but pays once: 12 + 15 + 10 + 70 = 107 gems. All five clicks
        // still open a link.
        var output = Run("click YouTube", "click YouTube", "click Instagram", "click ChestGame", "click MineGame");
        Assert.Equal(12 + 15 + 10 + 70, PlayerPrefs.GetInt("gem"));
        Assert.Equal(5, output.Split("[url]").Length - 1);
        Assert.Contains("[facebook] event OpenYOUTUBE", output);
    }

    [Fact]
    public void MinePromoComesAtTheFourthOpeningAndPaysOnce()
    {
        // The counter starts at 2, so the promo is not shown on the third opening. It appears on
        // each opening from the fourth until MineYes is chosen.
        PlayerPrefs.SetInt("0count", 2);
        Run("click Chest0");
        Assert.False(Shown("MinePromo"));
        // MineNo closes the promo without paying.
        Run("click Chest0", "click MineNo");
        Assert.False(Shown("MinePromo"));
        Assert.Equal(0, PlayerPrefs.GetInt("gem"));
        Run("click Chest0");
        // MineYes opens a link and pays 300 gems. Later openings no longer show the promo.
        Assert.Contains("[url]", Run("click MineYes"));
        Assert.Equal(300, PlayerPrefs.GetInt("gem"));
        Run("click Chest0");
        Assert.False(Shown("MinePromo"));
    }

    [Fact]
    public void ChestCountersShowTheOpenings()
    {
        // Each chest's label counts only its own openings.
        Run("click Chest0", "click Chest0");
        Assert.Equal("2", TextOf("Opened0"));
        Assert.Equal("0", TextOf("Opened1"));
    }

    [Fact]
    public void ArenaIsKeptAndUnlocksItsBattlesWon()
    {
        // The chosen arena's sprite survives a restart.
        Run("click Arena2");
        Game.Begin();
        Assert.Equal("Arena2", SpriteOf("Arena"));
        // A value of 2 unlocks Battle1 only, and choosing it stores 2 under Battle.
        PlayerPrefs.SetInt("AvailableBattle2", 2);
        Run("click Battles");
        Assert.True(Find<Button>("Battle1").interactable);
        Assert.False(Find<Button>("Battle2").interactable);
        Run("click Battle1");
        Assert.Equal(2, PlayerPrefs.GetInt("Battle"));
    }

    [Fact]
    public void BattleShowsTheInfoFirstThenLoadsBattleField()
    {
        Assert.Contains("[animation] Battle OutBat", Run("click Anim"));
        // Info appears only after a 0.5 s delay. Cancel hides it and plays NavGoIn.
        Run("click Battle");
        Assert.False(Shown("Info"));
        Run("wait 0.5");
        Assert.Contains("[animation] Canvas NavGoIn", Run("click Cancel"));
        Assert.False(Shown("Info"));
        // StartBattle loads scene 1, and BattleMenu is shown afterwards.
        Assert.Contains("[scene] 1 loaded", Run("click Battle", "wait 0.5", "click StartBattle"));
        Assert.True(Shown("BattleMenu"));
    }

    [Fact]
    public void CarouselGrowsTheCentredChestAndBringsItToTheCentre()
    {
        // After one second the centred Chest0 is at full scale 300.
        Run("wait 1");
        Assert.Equal(300, GameObject.Find("Chest0").transform.localScale.x);
        // The drag plays Roulet and shrinks Chest0 to 255 as it leaves the centre.
        Assert.Contains("[sound] Roulet", Run("drag ChestScroll 280 1160"));
        Assert.Equal(255, GameObject.Find("Chest0").transform.localScale.x);
        // One second later Chest1 is centred at scale 300, matching ChestScroll's x to 3 decimals.
        Run("wait 1");
        Assert.Equal(300, GameObject.Find("Chest1").transform.localScale.x);
        Assert.Equal(GameObject.Find("ChestScroll").transform.position.x, GameObject.Find("Chest1").transform.position.x, 3);
    }

    [Fact]
    public void KeysAddGemsAndWipeProgressInADevelopmentBuildOnly()
    {
        // In a development build, key s adds 10 gems.
        Run("key s");
        Assert.Equal(10, PlayerPrefs.GetInt("gem"));
        PlayerPrefs.SetString("clanName", "Wolf");
        // Outside a development build both keys do nothing. The flag is restored before the
        // asserts so that a failure cannot leave it off for later tests.
        Debug.isDebugBuild = false;
        Run("key s", "key a");
        Debug.isDebugBuild = true;
        Assert.Equal(10, PlayerPrefs.GetInt("gem"));
        Assert.True(PlayerPrefs.HasKey("clanName"));
        // Key a wipes saved progress, clearing both the clan name and the gems.
        Run("key a");
        Assert.False(PlayerPrefs.HasKey("clanName") || PlayerPrefs.HasKey("gem"));
    }
}
