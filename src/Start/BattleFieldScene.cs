using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Game;

/// <summary>
/// BattleField, scene 1, built in code as its scene file would hold it: the objects, components, field values and
/// button wiring that its scripts use. Positions are in canvas pixels from the screen's centre; the canvas is as
/// big as the camera's view, so a world unit is 192 pixels.
/// </summary>
public static class BattleFieldScene
{
    // By kind (melee, ranged, tank, fast, building, spell): elixir, hp, damage, move speed, strike pace, range.
    const string kinds = "mrtfbs";
    static readonly float[,] stats =
    {
        { 3, 300, 60, 20, 1.2f, 60 }, { 3, 150, 45, 18, 1, 200 }, { 5, 900, 80, 12, 1.5f, 60 },
        { 4, 250, 50, 30, 1, 60 }, { 4, 600, 50, 0, 1, 220 }, { 3, 0, 0, 0, 1, 0 }
    };

    public static void Build()
    {
        Make("Main Camera", null).AddComponent<Camera>();
        var canvas = Make("Canvas", null);
        canvas.transform.localScale = new Vector3(1 / 192f, 1 / 192f, 1);
        var ui = canvas.transform;
        var nb = canvas.AddComponent<NavigationBattle>();
        var al = canvas.AddComponent<AllCardsSprite>();
        nb.al = al;

        // The field: the towers first, so that units look for them first, then the river.
        nb.GameScene = Make("GameScene", ui);
        var field = Make("Field", nb.GameScene.transform).transform;
        Tower(Unit("MyTower", field, "MyCards", 0, -600), "VragCards");
        Tower(Unit("VragTower", field, "VragCards", 0, 700), "MyCards");
        Picture("River", field, "River").gameObject.AddComponent<River>();
        var myUnit = EngineLoop.KeepOut(Unit("MyUnit", null, "MyCards", 0, 0).gameObject);
        var ai = Make("AI", ui).AddComponent<AI>();
        ai.al = al;
        ai.canvas = canvas;
        ai.parent = field.gameObject;
        ai.prefab = EngineLoop.KeepOut(Unit("EnemyUnit", null, "VragCards", 0, 0).gameObject);

        // Elixir, and the hand: four cards to drag, each with its price, and the next card.
        var el = Make("Elixir", nb.GameScene.transform, 0, -700).AddComponent<Elicsir>();
        el.zapolnenie = 5;
        el.sl = Make("ElixirBar", el.transform).AddComponent<Slider>();
        el.txt = Label("ElixirText", el.transform, "");
        var hand = Make("Hand", nb.GameScene.transform, 0, -850).transform;
        al.inventorySlots = new GameObject[5];
        for (int i = 0; i < 4; i++)
        {
            var slot = Make("Slot" + i, hand, -390 + 230 * i, 0).transform;
            var card = Make("Hand" + i, slot);
            card.AddComponent<Image>();
            card.AddComponent<screen>();
            var spawn = card.AddComponent<SpawnCArd>();
            spawn.al = al;
            spawn.prefab = myUnit;
            spawn.spawn = field.gameObject;
            spawn.canvas = canvas;
            spawn.el = el;
            spawn.vragTag = "VragCards";
            spawn.price = Label("Price" + i, slot, "", 0, -100);
            al.inventorySlots[i] = card;
        }
        al.inventorySlots[4] = Make("Next", hand, 460, 0);
        al.inventorySlots[4].AddComponent<Image>();
        nb.GameScene.SetActive(false);

        // The battle's own menu: difficulty, then the card choice.
        nb.mainMenu = Make("BattleMenu", ui);
        for (int level = 1; level <= 3; level++)
        {
            int chosen = level;
            Tap("Level" + level, nb.mainMenu.transform, () => nb.SetLevel(chosen), -300 + 300 * (level - 1), 200);
        }
        Tap("ChoiseSchene", nb.mainMenu.transform, nb.ChoiseSchene);

        // The card choice, hidden by scale so that GameObject.Find reaches its cards: a button per card, the deck.
        nb.ChoiseScene = Make("ChoiseScene", ui);
        nb.ChoiseScene.transform.localScale = new Vector3(0, 0);
        al.spr = Cards.names.Select(n => new Sprite { name = n }).ToArray();
        al.allCards = new Image[al.spr.Length];
        al.chosenCards = new Sprite[8];
        al.enemieChosenCards = new Sprite[8];
        for (int i = 0; i < al.spr.Length; i++)
        {
            int kind = kinds.IndexOf(Cards.kinds[i]), rank = Cards.Rank(i);
            al.allCards[i] = Picture(al.spr[i].name, nb.ChoiseScene.transform, al.spr[i].name, -450 + 150 * (i % 7), 800 - 120 * (i / 7));
            al.allCards[i].sprite = al.spr[i];
            var card = al.allCards[i].gameObject.AddComponent<RetName>();
            card.al = al;
            card.priceEleksir = (int)stats[kind, 0] + (rank + 1) / 2;
            card.hp = (int)(stats[kind, 1] * (1 + rank * 0.5f));
            card.damage = (int)(stats[kind, 2] * (1 + rank * 0.5f));
            card.moveSpeed = (int)stats[kind, 3];
            card.speedStrelbi = stats[kind, 4];
            card.radiusCruga = stats[kind, 5];
            card.build = Cards.kinds[i] == 'b';
            card.zaklinanie = Cards.kinds[i] == 's';
            Label("Title", card.transform, card.name, 0, 40);
            Label("Cost", card.transform, "", 0, -40);
            card.gameObject.AddComponent<Button>().onClick.AddListener(card.Name);
        }
        var first = al.allCards[0].GetComponent<RetName>();
        nb.colodaOne = Make("Deck1", nb.ChoiseScene.transform, 0, -800);
        al.ch = new ChoiseCards[8];
        for (int i = 0; i < 8; i++)
        {
            int slot = i;
            al.ch[i] = Picture(i.ToString(), nb.colodaOne.transform, "Icon", -420 + 120 * i).gameObject.AddComponent<ChoiseCards>();
            al.ch[i].al = al;
            al.ch[i].ramka = Picture("Frame" + i, al.ch[i].transform, "Frame").gameObject;
            al.ch[i].gameObject.AddComponent<Button>().onClick.AddListener(() => first.WhatIsChoise(slot));
        }
        Tap("NextColoda", nb.colodaOne.transform, nb.NextColoda, 450, 100);
        nb.colodaTwo = Make("Deck2", nb.ChoiseScene.transform, 0, -800);
        Tap("TwoPlayer", nb.colodaTwo.transform, first.TwoPlayer);
        nb.colodaTwo.SetActive(false);
        Tap("Fight", nb.ChoiseScene.transform, () =>
        {
            nb.ChoiseSchene();
            nb.RandomCards();
            ai.Sort();
        }, 0, -900);
        nb.warning = Label("Warning", nb.ChoiseScene.transform, "Choose 8 cards", 0, -650);
        nb.warning.gameObject.SetActive(false);

        // What the units look for: the activator, and the two end screens, hidden by scale.
        Make("Activator", ui).AddComponent<UpdateEnemies>();
        foreach (var end in new[] { "EndGameWin", "EndGamePorozhenie" })
        {
            var screen = Picture(end, ui, end).transform;
            Tap("Restart", screen, nb.Restart, -200, -200);
            Tap("Exit", screen, nb.Exit, 0, -200);
            Tap("ViewAds", screen, nb.ViewAds, 200, -200);
            screen.localScale = new Vector3(0, 0);
        }
    }

    // A unit: its range as its own circle, child 0 the card picture tagged as its side with a small body, child 1 its HP.
    static CardsII Unit(string name, Transform parent, string side, float x, float y)
    {
        var unit = Picture(name, parent, "Range", x, y).gameObject.AddComponent<CardsII>();
        unit.gameObject.AddComponent<CircleCollider2D>();
        var body = Picture("Body", unit.transform, "Card");
        body.gameObject.tag = side;
        body.gameObject.AddComponent<CircleCollider2D>().radius = 25;
        unit.sl = Make("HP", unit.transform, 0, -50).AddComponent<Slider>();
        return unit;
    }

    static void Tower(CardsII tower, string enemies)
    {
        tower.gameObject.tag = tower.name;
        tower.transform.GetChild(0).GetComponent<Image>().sprite = new Sprite { name = "Tower" };
        tower.transform.GetChild(0).GetComponent<CircleCollider2D>().radius = 60;
        tower.bashnya = true;
        tower.hp = 1200;
        tower.damage = 40;
        tower.zahvatSpeed = 1;
        tower.radiusCruga = 250;
        tower.tagVraga = enemies;
    }
}
