/*
 * Builds MainMenu from code: a camera, an Income object and a canvas scaled to 1/192 that carries
 * the menu scripts, followed by the labels, panels and buttons each script is handed through its
 * fields. Most panels are deactivated right after they are built, so the menu opens with only the
 * chest tab showing. Button listeners call into the scripts with values from the chests and
 * rewards tables, or with loop indices copied into locals so that each closure keeps its own. The
 * loops that build the carousel, the inventory and the quests fix the names, order and nesting of
 * the children that those scripts find by position or by name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Game;

/// <summary>
/// MainMenu, scene 0, built in code as its scene file would hold it: the objects, components, field values and
/// button wiring that its scripts use. Positions are in canvas pixels from the screen's centre.
/// </summary>
public static class MainMenuScene
{
    // Chests 0 to 13: first card, last card (not drawn), price, 1 when paid in gems. Chest 14 is the donate chest.
    static readonly int[,] chests =
    {
        { 0, 15, 0, 0 }, { 5, 20, 100, 0 }, { 10, 30, 500, 0 }, { 15, 40, 1000, 0 }, { 20, 40, 2500, 0 },
        { 25, 50, 5000, 0 }, { 22, 46, 10000, 0 }, { 30, 60, 20000, 0 }, { 46, 69, 50000, 0 }, { 0, 46, 10, 1 },
        { 22, 69, 30, 1 }, { 46, 84, 60, 1 }, { 60, 84, 100, 1 }, { 69, 84, 250, 1 }
    };

    // Quests 0 to 11: the coins and gems each pays.
    static readonly int[,] rewards =
    {
        { 5000, 50 }, { 0, 100 }, { 10000, 100 }, { 1000, 10 }, { 2500, 25 }, { 1000, 10 },
        { 5000, 30 }, { 10000, 60 }, { 1000, 10 }, { 5000, 30 }, { 10000, 60 }, { 20000, 200 }
    };

    public static void Build()
    {
        Make("Main Camera", null).AddComponent<Camera>();
        Make("Income", null).AddComponent<Income>();
        var canvas = Make("Canvas", null);
        // A world unit is 192 canvas pixels here, the same as on BattleField's canvas.
        canvas.transform.localScale = new Vector3(1 / 192f, 1 / 192f, 1);
        var ui = canvas.transform;
        var sounds = Make("Sounds", ui);
        sounds.AddComponent<Souds>();
        foreach (var sound in new[] { "click", "StoreSound", "SellInventar", "Roulet" })
        {
            // One AudioSource child is made for each sound, and each child is named after its
            // sound.
            Make(sound, sounds.transform).AddComponent<AudioSource>();
        }
        var nvg = canvas.AddComponent<Navigation>();
        var oc = canvas.AddComponent<OpenCase>();
        var quest = canvas.AddComponent<Quest>();
        var inventory = canvas.AddComponent<CountCards>();
        var ads = canvas.AddComponent<Ads>();
        var profile = canvas.AddComponent<VeryImportntScript>();
        var clan = canvas.AddComponent<ClanWars>();
        var swipe = canvas.AddComponent<SwipeSystem>();
        canvas.AddComponent<Animation>().clip = "NavGoOut";
        // Navigation and ClanWars are given the same canvas object.
        nvg.can = clan.can = canvas;

        nvg.coins = Label("Coins", ui, "", -300, 880);
        nvg.gem = Label("Gems", ui, "", 300, 880);
        // OpenCase holds the very label objects that Navigation writes coins and gems to, and each
        // of them gets its own animation clip.
        oc.coins = nvg.coins.gameObject;
        oc.gems = nvg.gem.gameObject;
        oc.coins.AddComponent<Animation>().clip = "NoCoins";
        oc.gems.AddComponent<Animation>().clip = "NoGems";

        // Registration and profile.
        profile.nick = Label("Nick", ui, "", 0, 880);
        Tap("Act", ui, profile.Act, -450, 880);
        profile.reg = Panel("Registration", ui);
        var nickInput = Label("NickInput", profile.reg.transform, "");
        Tap("Register", profile.reg.transform, () =>
        {
            // Register takes the typed nick from the NickInput label before SetNick runs.
            profile.Register(nickInput);
            profile.SetNick();
        });
        profile.warning = Warning("RegWarning", profile.reg.transform, "Nickname must be longer than 3 letters");
        profile.reg.SetActive(false);
        profile.panel = Panel("ProfilePanel", ui);
        profile.nick2 = Label("Nick2", profile.panel.transform, "");
        Tap("Close", profile.panel.transform, profile.Close);
        profile.panel.SetActive(false);

        // Tabs, their backgrounds, and the nav bar and footer that slide to the tab's place.
        nvg.storBG = Hide(Picture("ShopBG", ui, "StoreActive"));
        // This is the only tab background left active, which matches the swipe targets set to tab
        // 2 below.
        nvg.chestBG = Picture("ChestBG", ui, "ChestActive").gameObject;
        nvg.inventBG = Hide(Picture("InventoryBG", ui, "InventoryActive"));
        nvg.questBG = Hide(Picture("QuestBG", ui, "QuestsActive"));
        // Each tab button pairs a Navigation call with the swipe target of the same tab, from 1
        // for the shop to 4 for the quests, and the inventory and quest tabs also refresh their
        // contents.
        Tap("Shop", ui, () =>
        {
            nvg.OpenShop();
            swipe.UpdTarget(1);
        }, -405, -900);
        Tap("Chests", ui, () =>
        {
            nvg.OpenChests();
            swipe.UpdTarget(2);
        }, -135, -900);
        Tap("Inventory", ui, () =>
        {
            nvg.OpenInventory();
            swipe.UpdTarget(3);
            inventory.Refresh();
        }, 135, -900);
        Tap("Quests", ui, () =>
        {
            nvg.OpenQvests();
            swipe.UpdTarget(4);
            quest.RefreshQuest();
        }, 405, -900);
        swipe.navigBar = Picture("NavBar", ui, "NavBar").gameObject;
        swipe.footSlide = Picture("Footer", ui, "Footer", -135, -940).gameObject;
        // The screen anchors sit 1080 pixels apart: k = 1 to 4 gives x = 1080, 0, -1080 and -2160,
        // so tab 2 is at the centre.
        swipe.screenPos = Enumerable.Range(1, 4).Select(k => Make("ScreenPos" + k, ui, (2 - k) * 1080).transform).ToArray();
        // For k = 1 to 4 the footer anchors lie at x = -405, -135, 135 and 405, under the four tab
        // buttons, and the footer starts at -135.
        swipe.footerPos = Enumerable.Range(1, 4).Select(k => Make("FooterPos" + k, ui, -675 + 270 * k, -940).transform).ToArray();
        // Index 1 is tab 2, the chests, the same tab as the background left shown above.
        swipe.targetScreen = swipe.screenPos[1];
        swipe.targetFoot = swipe.footerPos[1];

        // The chest carousel: the chests in the content of a scroll view, trigg at its centre.
        nvg.scroll = Picture("ChestScroll", ui, "Scroll", 0, 200).gameObject;
        var scroll = nvg.scroll.AddComponent<ScrollRect>();
        scroll.content = (RectTransform)Make("Content", nvg.scroll.transform).transform;
        var al = Make("Sprites", ui).AddComponent<AllSprite>();
        // There are 15 chest sprites, one more than the rows of the chests table, for the donate
        // chest at index 14.
        al.chests = Enumerable.Range(0, 15).Select(i => new Sprite { name = "Chest" + i }).ToArray();
        al.chestsOpn = Enumerable.Range(0, 15).Select(i => new Sprite { name = "OpenedChest" + i }).ToArray();
        al.cards = Cards.names.Select(n => new Sprite { name = n }).ToArray();
        oc.al = al;
        // When the loop ends, this holds the ChestScale of the last chest built, the donate chest,
        // and that one instance is what the drag trigger below drives.
        ChestScale scaler = null;
        for (int i = 0; i < 15; i++)
        {
            // The copy gives each listener its own chest number, because the listeners run after
            // the loop has moved i on.
            int chest = i;
            // Chest i sits 300 pixels to the right of chest i-1 in the content, the same spacing
            // each ChestScale is given in x.
            var picture = Picture(i < 14 ? "Chest" + i : "DonateChest", scroll.content, "Chest" + i, 300 * i);
            picture.transform.localScale = new Vector3(255, 255, 1);
            // The reach is radius times lossy scale: 0.4 × 255 / 192 ≈ 0.53 world units, and the
            // Center circle's reach is 20 / 192 ≈ 0.10, so a chest touches the centre within about
            // 0.64 units, or about 122 pixels.
            picture.gameObject.AddComponent<CircleCollider2D>().radius = 0.4f;
            scaler = picture.gameObject.AddComponent<ChestScale>();
            scaler.enabled = false;
            scaler.content = scroll.content.gameObject;
            scaler.srp = scroll;
            scaler.x = 300;
            scaler.o = 2;
            var open = picture.gameObject.AddComponent<Button>().onClick;
            // The donate chest gets no count label and always opens with 500, without reading the
            // table.
            if (i == 14)
            {
                open.AddListener(() => oc.DonateChest(500));
                continue;
            }
            var count = Label("Opened" + i, picture.transform, "").gameObject.AddComponent<OpenCount>();
            count.PrefsName = i + "count";
            open.AddListener(() =>
            {
                // Chest 3, for example, passes first card 15, last card 40 and price 1000, then
                // goes to NNumChest(3) because its last column is 0; chest 9, which has 1 there,
                // goes to GNumChest.
                oc.FFirstCards(chests[chest, 0]);
                oc.LLastCards(chests[chest, 1]);
                oc.PPrice(chests[chest, 2]);
                if (chests[chest, 3] == 1)
                {
                    oc.GNumChest(chest);
                }
                else
                {
                    oc.NNumChest(chest);
                }
                // The count label is updated only after the chest has been fully set up.
                count.UpdChests();
            });
        }
        var drag = nvg.scroll.AddComponent<EventTrigger>();
        // Both drag events go to the same ChestScale instance, and the other chests' scalers get
        // no drag calls.
        drag.beginDrag = () => scaler.Scrolling(true);
        drag.endDrag = () => scaler.Scrolling(false);
        var center = Make("Center", nvg.scroll.transform);
        center.AddComponent<CircleCollider2D>().radius = 20;
        // The trigg sits on a small circle at the carousel's middle, so chests entering and
        // leaving that point reach it as trigger messages.
        center.AddComponent<trigg>();

        // The opened chest, the card drawn, take and sell; rate-us; the mine promo.
        oc.panel = Panel("ChestPanel", ui);
        var panel = oc.panel.transform;
        oc.closeChest = Picture("ClosedChest", panel, "Chest0").gameObject;
        oc.opnChest = Hide(Picture("OpenedChest", panel, "OpenedChest0"));
        oc.choseCard = Picture("Card", panel, Cards.names[0]).gameObject;
        oc.priceOfSell = Label("SellPrice", panel, "");
        oc.take = Hide(Tap("AddInventar", panel, oc.AddInventar));
        oc.sell = Hide(Tap("Sell", panel, oc.Sell));
        // Playing the panel's Glowing clip runs this callback, which shows the opened chest
        // together with the take and sell buttons that start hidden.
        oc.panel.AddComponent<Animation>().clips["Glowing"] = () =>
        {
            oc.opnChest.SetActive(true);
            oc.take.SetActive(true);
            oc.sell.SetActive(true);
        };
        oc.panel.SetActive(false);
        oc.rateUs = Panel("RateUs", ui);
        Tap("Rate", oc.rateUs.transform, oc.Rate);
        Tap("Later", oc.rateUs.transform, oc.Later);
        oc.butnOpn = Tap("NoMoreOpen", oc.rateUs.transform, oc.NoMoreOpen).gameObject;
        oc.rateUs.SetActive(false);
        // One panel object is held both as Navigation's minePR and as OpenCase's mine.
        nvg.minePR = oc.mine = Panel("MinePromo", ui);
        Tap("MineYes", oc.mine.transform, () => nvg.Check(1));
        Tap("MineNo", oc.mine.transform, () => nvg.Check(0));
        oc.mine.SetActive(false);

        // Inventory: an entry per card, named as the card, its count at child 0, 0, 0 and its sell button at child 0, 1.
        nvg.invent = Panel("InventoryPanel", ui);
        // Both arrays are sized from Cards.names, so index i means card i in both of them and in
        // the sprites.
        inventory.allObje = new GameObject[Cards.names.Length];
        inventory.spr = new Image[Cards.names.Length];
        for (int i = 0; i < Cards.names.Length; i++)
        {
            string card = Cards.names[i];
            // The entries run six to a row, 160 pixels apart, with rows 100 pixels apart: card 13
            // lands in column 1 of row 2, at x = -240, y = 500.
            inventory.spr[i] = Picture(card, nvg.invent.transform, card, -400 + 160 * (i % 6), 700 - 100 * (i / 6));
            inventory.allObje[i] = inventory.spr[i].gameObject;
            var frame = Make("Frame", inventory.allObje[i].transform);
            // Info is made before the sell button, which keeps the count at child 0, 0, 0 and the
            // button at child 0, 1.
            Label("Have", Make("Info", frame.transform).transform, "");
            // The sell button is built with no listener.
            Tap(card + "Sell", frame.transform, null);
        }
        nvg.invent.SetActive(false);

        // Quests: 12, named 0 to 11, each with its text, slider and reward button.
        nvg.qvests = Panel("QuestPanel", ui);
        quest.questi = new GameObject[12];
        quest.txt = new Text[12];
        quest.sl = new Slider[12];
        quest.bttn = new Button[12];
        for (int i = 0; i < 12; i++)
        {
            int q = i;
            // The quest objects are named "0" to "11" and step down 120 pixels from y = 600.
            quest.questi[i] = Make(i.ToString(), nvg.qvests.transform, 0, 600 - 120 * i);
            quest.txt[i] = Label("QuestText" + i, quest.questi[i].transform, "");
            quest.sl[i] = Make("QuestBar" + i, quest.questi[i].transform).AddComponent<Slider>();
            // Reward q first calls Questi(q) and then pays from row q of rewards: quest 2, for
            // example, gives Money(10000) and Gem(100).
            quest.bttn[i] = Tap("Reward" + i, quest.questi[i].transform, () =>
            {
                quest.Questi(q);
                quest.Money(rewards[q, 0]);
                quest.Gem(rewards[q, 1]);
            });
            // Every reward button starts unpressable, so clicking one reports that it can't be
            // pressed until the button is made interactable.
            quest.bttn[i].interactable = false;
        }
        nvg.qvests.SetActive(false);

        // Shop: gold for gems, ads for a reward.
        nvg.shop = Panel("ShopPanel", ui);
        int[,] offers = { { 1000, 10 }, { 12000, 100 }, { 70000, 500 } };
        for (int i = 0; i < 3; i++)
        {
            int offer = i;
            Tap("Gold" + (i + 1), nvg.shop.transform, () =>
            {
                // Each offer passes its own two numbers: Gold1 calls SetGold(1000) and
                // SetGems(10), and Gold3 calls SetGold(70000) and SetGems(500).
                nvg.SetGold(offers[offer, 0]);
                nvg.SetGems(offers[offer, 1]);
            });
        }
        Tap("PlusGem", nvg.shop.transform, () => oc.PlusValue("gem"));
        Tap("PlusCoins", nvg.shop.transform, () => oc.PlusValue("coins"));
        nvg.shop.SetActive(false);
        // Hide takes a component, so the transform of the new object is passed in and the object
        // is returned.
        nvg.free = Hide(Make("Free", ui).transform);

        // Clan.
        Tap("Clan", ui, nvg.OpenWars, 450, 750);
        nvg.firstVhod = Panel("FirstEntry", ui);
        var clanInput = Label("ClanInput", nvg.firstVhod.transform, "");
        Tap("SetName", nvg.firstVhod.transform, () => clan.SetName(clanInput));
        clan.warning = Warning("ClanWarning", nvg.firstVhod.transform, "A clan name needs 4 letters or more");
        nvg.firstVhod.SetActive(false);
        nvg.clanWars = Panel("ClanWarsPanel", ui);
        nvg.nameClan = Label("ClanName", nvg.clanWars.transform, "");
        nvg.nameClan2 = Label("ClanName2", nvg.clanWars.transform, "");
        nvg.clanWars.SetActive(false);

        // Social links.
        Tap("YouTube", ui, ads.OpenWindow, -400, -780);
        Tap("Instagram", ui, ads.OpenInst, -135, -780);
        Tap("ChestGame", ui, ads.OpenChest, 135, -780);
        Tap("MineGame", ui, ads.OpenMine, 400, -780);

        // Arena and battle.
        var arena = Picture("Arena", ui, "Arena0", 0, 550).gameObject.AddComponent<ArenaChose>();
        arena.arens = Enumerable.Range(0, 3).Select(i => new Sprite { name = "Arena" + i }).ToArray();
        // Each lambda keeps its own i from Select, so the buttons Arena0 to Arena2 call SetImg(0)
        // to SetImg(2).
        arena.btns = Enumerable.Range(0, 3).Select(i => Tap("Arena" + i, arena.transform, () => arena.SetImg(i))).ToArray();
        Tap("Battles", arena.transform, arena.Get);
        // The battle buttons are numbered from 0 but pass i + 1, so Battle0 to Battle4 call
        // StartBatt(1) to StartBatt(5).
        arena.btnsBattle = Enumerable.Range(0, 5).Select(i => Tap("Battle" + i, arena.transform, () => arena.StartBatt(i + 1))).ToArray();
        foreach (var battle in arena.btnsBattle)
        {
            // All five battle buttons start unpressable.
            battle.interactable = false;
        }
        nvg.batBtn = Tap("Battle", ui, nvg.Battle, 0, -600).gameObject;
        nvg.batBtn.AddComponent<Animation>().clip = "InBat";
        // Anim is handed the Battle button's object, the one that carries the InBat clip.
        Tap("Anim", ui, () => nvg.Anim(nvg.batBtn), 300, -600);
        nvg.info = Panel("Info", ui);
        Tap("Cancel", nvg.info.transform, nvg.Cancel);
        Tap("StartBattle", nvg.info.transform, nvg.StartBattle);
        nvg.info.SetActive(false);
    }

    static GameObject Panel(string name, Transform parent)
    {
        // Each panel's sprite is named after the panel itself.
        return Picture(name, parent, name).gameObject;
    }

    static GameObject Warning(string name, Transform parent, string text)
    {
        var warning = Label(name, parent, text);
        warning.gameObject.AddComponent<Animation>().clip = "Warning";
        // A warning starts inactive and carries a Warning clip for when it is shown.
        return Hide(warning);
    }
}
