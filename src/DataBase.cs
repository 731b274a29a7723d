using UnityEngine;

namespace Database
{
    /// <summary>
    /// Settings and progress, saved in PlayerPrefs so that they outlive a restart.
    /// </summary>
    public static class DataBase
    {
        /// <summary>Full volume until a level is saved.</summary>
        public static float SoundLevel
        {
            get { return PlayerPrefs.GetFloat("SoundLevel", 1f); }
            set { PlayerPrefs.SetFloat("SoundLevel", value); }
        }

        public static float MusicLevel
        {
            get { return PlayerPrefs.GetFloat("MusicLevel", 1f); }
            set { PlayerPrefs.SetFloat("MusicLevel", value); }
        }

        public static int TotalAnimalKilled { get { return PlayerPrefs.GetInt("TotalAnimalKilled"); } }
        public static int TotalMeatCollected { get { return PlayerPrefs.GetInt("TotalMeatCollected"); } }

        /// <summary>The meat left to spend on upgrades.</summary>
        public static int MeatCollected
        {
            get { return PlayerPrefs.GetInt("MeatCollected"); }
            set { PlayerPrefs.SetInt("MeatCollected", value); }
        }

        public static int currentStaminaLevel
        {
            get { return PlayerPrefs.GetInt("StaminaLevel"); }
            set { PlayerPrefs.SetInt("StaminaLevel", value); }
        }

        public static int currentStrengthLevel
        {
            get { return PlayerPrefs.GetInt("StrengthLevel"); }
            set { PlayerPrefs.SetInt("StrengthLevel", value); }
        }

        public static int currentSpeedLevel
        {
            get { return PlayerPrefs.GetInt("SpeedLevel"); }
            set { PlayerPrefs.SetInt("SpeedLevel", value); }
        }

        public static int GraphicsQuality { get { return PlayerPrefs.GetInt("GraphicsQuality"); } }

        public static void Set_GraphicsQuality(int value)
        {
            PlayerPrefs.SetInt("GraphicsQuality", value);
        }

        /// <summary>The meat that buying the level after this one costs: 100, 200, 300...</summary>
        public static int get_LevelUPCost(int level)
        {
            return 100 * (level + 1);
        }

        /// <summary>The highest adventure level that may be played, counted from 0.</summary>
        public static int get_AdeventureLevelsUnlocked { get { return PlayerPrefs.GetInt("AdventureLevelLock"); } }
        public static int AdventureLevelLock { set { PlayerPrefs.SetInt("AdventureLevelLock", value); } }

        public static int get_BattleLevelsUnlocked { get { return PlayerPrefs.GetInt("BattleLevelLock"); } }
        public static int BattleLevelLock { set { PlayerPrefs.SetInt("BattleLevelLock", value); } }
    }
}
