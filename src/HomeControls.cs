/*
 * Drives the home menu's settings and upgrade screens from static DataBase values. Start copies
 * stored volumes, kill and meat totals, upgrade costs and levels into the Parameters UI, then
 * reapplies graphics quality. Upgrades spend meat and raise one stored level. Volume buttons
 * change a local level, save it at once and, while held, repeat through InvokeRepeating.
 * volumeBtndown, repeateStarted and direction are shared by the press, repeat and release
 * handlers. HomeScene's static back event makes GoBack write both volumes back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Database;

public class HomeControls : MonoBehaviour
{
    float soundLevel, musicLevel;

    public HomeParameters Parameters = new HomeParameters();
    string[] names;

   
    void Test()
    {
        
    }

    void Start()
    {
        // Invoke and InvokeRepeating use scaled time, so the held-button repeat below only fires
        // while timeScale is above 0.
        Time.timeScale = 1;

        names = QualitySettings.names;
        // names must be filled first, because ChangeQuality clamps against names.Length. A delta
        // of 0 reapplies the stored quality.
        ChangeQuality(0);
        soundLevel = DataBase.SoundLevel;
        musicLevel = DataBase.MusicLevel;
        Parameters.sounds_Slider[0].fillAmount = soundLevel;
        Parameters.sounds_Slider[1].fillAmount = musicLevel;
        Parameters.totalKills.text = "" + DataBase.TotalAnimalKilled;
        Parameters.totalMeat.text = "" + DataBase.TotalMeatCollected;
        Parameters.totalMeatText.text = "" + DataBase.MeatCollected;

        Parameters.upgradeText[0].text = "" + DataBase.get_LevelUPCost(DataBase.currentStaminaLevel);
        Parameters.upgradeText[1].text = "" + DataBase.get_LevelUPCost(DataBase.currentStrengthLevel);
        Parameters.upgradeText[2].text = "" + DataBase.get_LevelUPCost(DataBase.currentSpeedLevel);
        // The float cast avoids integer division. Level 3 of a total of 10 gives a fill of 0.3
        // rather than 0.
        Parameters.upgrade_Slider[0].fillAmount = (float)DataBase.currentStaminaLevel / Parameters.total_UpgradeLevel;
        Parameters.upgrade_Slider[1].fillAmount = (float)DataBase.currentStrengthLevel / Parameters.total_UpgradeLevel;
        Parameters.upgrade_Slider[2].fillAmount = (float)DataBase.currentSpeedLevel / Parameters.total_UpgradeLevel;
    }

    void OnEnable()
    {
        // The event is static, so the matching removal in OnDisable stops it from calling this
        // component after it is disabled or destroyed.
        HomeScene.backBtnClick += GoBack;
    }

    void OnDisable()
    {
        HomeScene.backBtnClick -= GoBack;
    }

    void GoBack()
    {
        DataBase.SoundLevel = soundLevel;
        DataBase.MusicLevel = musicLevel;
    }

    /// <summary>
    /// type 0 upgrades stamina, 1 strength and 2 speed; other values do nothing. Each branch plays
    /// the lock sound and stops at the top level or when meat is short. Otherwise it subtracts the
    /// cost of the current level. For example, with 250 meat and a cost of 100, meat becomes 150,
    /// the level rises by one, and the label shows the next level's cost.
    /// </summary>
    public void UpgradePlayer(int type)
    {
        if (type == 0)
        {
            int levelNumber = DataBase.currentStaminaLevel;
            if (levelNumber == Parameters.total_UpgradeLevel)
            {
                PlaySound(Parameters.buttonLocksound);
                return;
            }

            int currentMeat = DataBase.MeatCollected;
            int upgradeMeat = DataBase.get_LevelUPCost(levelNumber);
            // Meat equal to the cost is enough: with a cost of 100, 100 meat leaves 0.
            if (currentMeat >= upgradeMeat)
            {
                PlaySound(Parameters.buttonClicksound);
                // The label and the stored value take the same new total so they stay in step.
                Parameters.totalMeatText.text = "" + (currentMeat - upgradeMeat);
                DataBase.MeatCollected = currentMeat - upgradeMeat;
                DataBase.currentStaminaLevel = levelNumber + 1;


                // The label now shows the price of the level after the one just bought.
                Parameters.upgradeText[0].text = "" + DataBase.get_LevelUPCost(levelNumber + 1);
                Parameters.upgrade_Slider[0].fillAmount = (float)(levelNumber + 1) / Parameters.total_UpgradeLevel;
                Debug.Log("Stamina Level Up");

            }
            else
            {
                PlaySound(Parameters.buttonLocksound);
            }

        }
        else if (type == 1)
        {
            int levelNumber = DataBase.currentStrengthLevel;
            if (levelNumber == Parameters.total_UpgradeLevel)
            {
                PlaySound(Parameters.buttonLocksound);
                return;
                
            }
            int currentMeat = DataBase.MeatCollected;
            int upgradeMeat = DataBase.get_LevelUPCost(levelNumber);
            if (currentMeat >= upgradeMeat)
            {
                PlaySound(Parameters.buttonClicksound);

                Parameters.totalMeatText.text = "" + (currentMeat - upgradeMeat);
                DataBase.MeatCollected = currentMeat - upgradeMeat;
                DataBase.currentStrengthLevel = levelNumber + 1;


                Parameters.upgradeText[1].text = "" + DataBase.get_LevelUPCost(levelNumber + 1);
                Parameters.upgrade_Slider[1].fillAmount = (float)(levelNumber + 1) / Parameters.total_UpgradeLevel;

                Debug.Log("Strength Level Up");

            }
            else
            {
                PlaySound(Parameters.buttonLocksound);
            }
        }
        else if (type == 2)
        {
            int levelNumber = DataBase.currentSpeedLevel;
            if (levelNumber == Parameters.total_UpgradeLevel)
            {
                PlaySound(Parameters.buttonLocksound);
                return;
            }
            int currentMeat = DataBase.MeatCollected;
            int upgradeMeat = DataBase.get_LevelUPCost(levelNumber);
            if (currentMeat >= upgradeMeat)
            {
                PlaySound(Parameters.buttonClicksound);

                Parameters.totalMeatText.text = "" + (currentMeat - upgradeMeat);
                DataBase.MeatCollected = currentMeat - upgradeMeat;
                DataBase.currentSpeedLevel = levelNumber + 1;

                Parameters.upgradeText[2].text = "" + DataBase.get_LevelUPCost(levelNumber + 1);
                Parameters.upgrade_Slider[2].fillAmount = (float)(levelNumber + 1) / Parameters.total_UpgradeLevel;

                Debug.Log("Strength Level Up");

            }
            else
            {
                PlaySound(Parameters.buttonLocksound);
            }
        }
    }

    /// <summary>
    /// volumeBtndown means that a volume button of either bar is held; repeateStarted keeps only
    /// one repeat running.
    /// </summary>
    bool volumeBtndown;
    bool repeateStarted;

    /// <summary>
    /// Sign of the last press, +1 or -1. The repeat reuses it so a held button keeps moving the
    /// same way.
    /// </summary>
    float direction;
    /// <summary>
    /// Pointer-down for the sound bar; deltaValue sets the step and its sign. The new level is
    /// clamped to 0..1. For example, 0.98 plus 0.03 gives 1, and at 1 no click plays. A held button
    /// repeats after 0.5 s and then every 0.05 s. At 0.03 per tick, one second of holding moves the
    /// level by about 0.3.
    /// </summary>
    public void SoundLevelUpBtnDown(float deltaValue)
    {
        volumeBtndown = true;
        // Stops a running music repeat so held input drives only this bar.
        CancelInvoke("RecursiveCallMusic");

        direction = deltaValue > 0 ? 1 : -1;
        soundLevel = Mathf.Clamp(soundLevel + deltaValue, 0f, 1f);
        Parameters.sounds_Slider[0].fillAmount = soundLevel;
        StartCoroutine(saveSound(0));

        if (soundLevel != 1)
        {
            PlaySound(Parameters.buttonClicksound, soundLevel);
        }

        if (!repeateStarted)
        {
            repeateStarted = true;
            // The repeat calls back into this method, so repeateStarted stops each tick from
            // starting another InvokeRepeating.
            InvokeRepeating("RecursiveCallSound", 0.5f, 0.05f);
        }
    }

    public void MusicLevelUpBtnDown(float deltaValue)
    {
        volumeBtndown = true;
        CancelInvoke("RecursiveCallSound");

        direction = deltaValue > 0 ? 1 : -1;
        musicLevel = Mathf.Clamp(musicLevel + deltaValue, 0f, 1f);

        Parameters.sounds_Slider[1].fillAmount = musicLevel;
        StartCoroutine(saveSound(1));

        if (musicLevel!=1)
        {
            PlaySound(Parameters.buttonClicksound, musicLevel);
        }

        if (!repeateStarted)
        {
            repeateStarted = true;
            InvokeRepeating("RecursiveCallMusic", 0.5f, 0.05f);
        }
    }

    /// <summary>
    /// StartCoroutine runs the body up to its first yield immediately, so the level is stored
    /// during the call itself.
    /// </summary>
    IEnumerator saveSound(int type)
    {
        if(type==0)
            DataBase.SoundLevel = soundLevel;
        else
            DataBase.MusicLevel = musicLevel;
        yield return null;
    }

    /// <summary>
    /// Each tick re-enters SoundLevelUpBtnDown with a 0.03 step in the held direction.
    /// </summary>
    void RecursiveCallSound()
    {
        // Release cancels it; the flag check stops it too.
        if (volumeBtndown)
            SoundLevelUpBtnDown(direction * 0.03f);
        else
            CancelInvoke("RecursiveCallSound");
    }
    /// <summary>
    /// Music twin of RecursiveCallSound, stepping the music bar 0.03 per tick.
    /// </summary>
    void RecursiveCallMusic()
    {
        if (volumeBtndown)
            MusicLevelUpBtnDown(direction * 0.03f);
        else
            CancelInvoke("RecursiveCallMusic");
    }

    /// <summary>
    /// Pointer-up for both volume buttons. Clearing repeateStarted lets the next press start a new
    /// repeat, so both repeats stop here.
    /// </summary>
    public void SoundMusicBtnUp()
    {
        volumeBtndown = false;
        repeateStarted = false;
        CancelInvoke("RecursiveCallSound");
        CancelInvoke("RecursiveCallMusic");
    }
    /// <summary>
    /// -1 is outside the 0..1 volume range, so it marks "use the stored sound level". Volume
    /// presses pass the bar's own new level instead.
    /// </summary>
    void PlaySound(AudioClip audio, float volumes=-1)
    {
        if(volumes==-1)
            volumes = Database.DataBase.SoundLevel;
        Parameters.audiosource.volume = volumes;
        Parameters.audiosource.clip = audio;
        Parameters.audiosource.Play();
    }
    public void ChangeQuality(int value)
    {
        // value is a step: +1 or -1 from buttons, 0 to reapply. With 6 quality names and a stored
        // value of 5, +1 clamps to 5, and the bar fills 5/5 = 1.
        int currentValue = Mathf.Clamp((DataBase.GraphicsQuality + value), 0, names.Length - 1);
        Parameters.Quality_BarFill.fillAmount = (float)currentValue / (names.Length - 1);
        Debug.Log(currentValue);
        DataBase.Set_GraphicsQuality(currentValue);
        // true lets Unity apply the costly parts of the quality change as well.
        QualitySettings.SetQualityLevel(currentValue, true);


    }
}
