/// <summary>
/// Values shared by the scenes of one run of the game.
/// </summary>
public static class GlobalValues
{
    /// <summary>0 adventure, 1 battle, 2 free roam.</summary>
    public static int currentGameType;
    /// <summary>The level being played, counted from 0.</summary>
    public static int CurrentLevel;
    /// <summary>Kills in the level being played, by animal kind; a battle counts its one kind at 0.</summary>
    public static int[] current_AnimalKilledCount = new int[10];
    public static bool is_PlayerDead;

    // Placeholders: the store page, the Facebook app's link to the page and the page on the web.
    public static string rateUsLink = "https://play.google.com/store/apps/details?id=com.example.game";
    public static string facebookLink = "https://www.facebook.com/example.game";
    public static string fbLink = "fb://facewebmodal/f?href=" + facebookLink;

    public static int get_AnimalKilled(int index)
    {
        return current_AnimalKilledCount[index];
    }
}
