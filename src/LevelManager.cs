/// <summary>
/// The targets of the level being played (GlobalValues.CurrentLevel), from its number.
/// </summary>
public class LevelManager
{
    /// <summary>
    /// Row 0: how many of each of the ten animal kinds the adventure level holds; row 1: how many
    /// of each must be killed, 0 where that kind is no target. Every third kind is a target.
    /// </summary>
    public int[,] GenrateAdventureLevel = new int[2, 10];

    /// <summary>
    /// [0..9]: how many of each kind the battle holds, all of the kind CurrentLevel that it is
    /// fought against; [10]: the kills needed.
    /// </summary>
    public int[] GenrateBattleLevels = new int[11];

    public LevelManager()
    {
        int level = GlobalValues.CurrentLevel;
        for (int kind = 0; kind < 10; kind++)
        {
            int target = (kind + level) % 3 == 0 ? 1 + level / 2 : 0;
            GenrateAdventureLevel[0, kind] = target + 2;
            GenrateAdventureLevel[1, kind] = target;
        }
        GenrateBattleLevels[level % 10] = 3 + level;
        GenrateBattleLevels[10] = 3 + level;
    }
}
