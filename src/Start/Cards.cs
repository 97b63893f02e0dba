using System.Linq;

/// <summary>
/// The 84 cards, 0 to 83, as the chests, the inventory and BattleField know them: 0 to 21 common, 22 to 45 rare,
/// 46 to 68 epic, 69 to 83 legendary. After each name its kind: m melee, r ranged, t tank, f fast, b building, s spell.
/// </summary>
public static class Cards
{
    static readonly string[] table = ("Squire m Archer r Goblin f Bomber r Brute m Imp f Skeleton f Spearman r ArrowRain s Spark s "
        + "Cannon b Bat f Recruit m Slinger r Guard m Rascal m FrostSprite f FlameSprite f Snowball s Mortar b Militia m Scout f "
        + "Giant t Musketeer r Brawler m Valkyrie m Rider f Wizard r Fireball s Rocket s Tombstone b Tesla b Ram f IceGolem t "
        + "Gargoyle f Dartman r Healer r Furnace b Pump b Trio r Flyer f Berserker m Shieldman t Crossbow b Hunter r Lancer m "
        + "Paladin t Dragonling r Prince f Witch r Colossus t Balloon t Golem t Poison s Freeze s Mirror s Bowler r Executioner r "
        + "DarkKnight m Guardian m Cannoneer r Ballista b Rage s Lightning s Tornado s Hut b Electro r Titan t Sorcerer r "
        + "Princess r IceMage r Miner f Sparky r LavaHound t Lumberjack f InfernoDrake r StormMage r NightWitch m Bandit f "
        + "Ghost m MagicArcher r WarKnight t Graveyard s Phoenix f").Split(' ');

    public static readonly string[] names = table.Where((w, i) => i % 2 == 0).ToArray();
    public static readonly char[] kinds = table.Where((w, i) => i % 2 == 1).Select(w => w[0]).ToArray();

    public static int Rank(int card)
    {
        return card <= 21 ? 0 : card <= 45 ? 1 : card <= 68 ? 2 : 3;
    }
}
