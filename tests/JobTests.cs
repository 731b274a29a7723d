/*
 * xUnit facts that drive each scene through Program.Run text commands ("wait" seconds, "tap"
 * object and handler with an argument, "kill", "die", "key") and then check the host's screen
 * text, scene name, console output and the values saved in DataBase and PlayerPrefs. The
 * constructor gives every test a fresh folder and console buffer and resets the static flags that
 * tests change, and Dispose deletes the folder. A test starts with Open, then reads results
 * through Line, which finds one screen line by object name, or through TargetCounts, which reads
 * the kill counters.
 */
using System;
using System.IO;
using System.Linq;
using Database;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job driven as the example drives it: its scenes, typed commands and frames, from empty
/// saved values in a temporary folder.
/// </summary>
public class JobTests : IDisposable
{
    /// <summary>
    /// Console.Out is global, so each test instance points it at its own buffer. Tests read it back
    /// with ToString, which holds the output of every earlier step of the same test.
    /// </summary>
    readonly StringWriter console = new StringWriter();

    public JobTests()
    {
        // Each test instance gets its own folder, so nothing one test writes reaches the next, and
        // the share test has its own ScreenShot.png.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(console);
        Program.Register();
        // These statics are set by tests, directly or through commands: the Escape test sets quit,
        // the Like test adds a package and the corpse test sets isEating. Without this reset their
        // values would leak into the next test.
        EngineHost.quit = false;
        EngineHost.installedPackages.Clear();
        FPSController.isEating = false;
    }

    public void Dispose()
    {
        // The recursive delete removes the folder with everything written into it during the test.
        Directory.Delete(Application.persistentDataPath, true);
    }

    static void Run(params string[] commands)
    {
        // Commands run strictly in order, so a check after Run sees the effect of every command in
        // the list.
        foreach (string command in commands)
            Program.Run(command);
    }

    /// <summary>Opens the scene and runs its first frame, then the commands.</summary>
    static void Open(string scene, params string[] commands)
    {
        Application.LoadLevel(scene);
        // This 0.05-second wait is the scene's first frame; several tests pass a further "wait
        // 0.05" to reach the next.
        Run("wait 0.05");
        Run(commands);
    }

    /// <summary>The screen's line for the object of that name.</summary>
    static string Line(string name)
    {
        // Keeps the line whose first word, once indentation is trimmed, is the name. Single throws
        // if no line or more than one matches, so the name must be unique on screen. After the
        // name the line carries " | " and each component's text, or " (inactive)".
        return EngineHost.Show().Split('\n').Single(l => l.Trim().Split(' ')[0] == name);
    }

    static string[] TargetCounts()
    {
        // Returns each Text under TargetList in the order GetComponentsInChildren gives, each
        // reading "killed / needed" for one target kind.
        return GameObject.Find("TargetList").GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
    }

    [Fact]
    public void SplashLoadsHomeFillingTheBarWithTheProgress()
    {
        // One further 0.05-second wait shows fill 0.25 and a second shows 0.5; 0.1 seconds more
        // ends on HomeScene.
        Open("SplashScene", "wait 0.05");
        Assert.Contains("fill 0.25", Line("ProgressBarFill"));
        Run("wait 0.05");
        Assert.Contains("fill 0.5", Line("ProgressBarFill"));
        Run("wait 0.1");
        Assert.Equal("HomeScene", EngineHost.scene);
    }

    [Fact]
    public void LoadingLoadsTheGameFillingItsBar()
    {
        // Past the first frame, 0.1 seconds leaves the bar half full and 0.1 more reaches
        // GameScene.
        Open("LoadingScene", "wait 0.1");
        Assert.Contains("fill 0.5", Line("LoadingBarFill"));
        Run("wait 0.1");
        Assert.Equal("GameScene", EngineHost.scene);
    }

    [Fact]
    public void HomePanelsShowTheirPanelsAndTabAndGoBackHome()
    {
        Open("HomeScene");
        // Each tuple gives the handler tapped, the panel it must show and the tab that must be the
        // only one marked; the level and adventure handlers share one panel and tab.
        var panels = new[] { ("en_InfoPanel", "InfoPanel", "InfoTab"), ("en_SettingsPanel", "SettingsPanel", "SettingsTab"), ("en_UpgradePanel", "UpgradePanel", "UpgradeTab"), ("en_LevelPanel", "AdverturePlayPanel", "AdventureTab"), ("en_AdventurePanel", "AdverturePlayPanel", "AdventureTab"), ("en_BattlesPanel", "BattlesPlayPanel", "BattlesTab") };
        foreach (var (handler, panel, tab) in panels)
        {
            Run("tap HomeScene " + handler);
            // An active object with no component text shows its bare name, so equality proves the
            // panel is active.
            Assert.Equal(panel, Line(panel).Trim());
            Assert.Contains("(inactive)", Line("HomePanel"));
            Assert.Contains("TabSelected", Line(tab));
            // Exactly one line may carry TabSelected, so opening a panel must clear the previous
            // tab's mark.
            Assert.Single(EngineHost.Show().Split('\n'), l => l.Contains("TabSelected"));
        }
        // The loop ends on the battles panel, which leaves MoreLevelsBtn hidden.
        Assert.Contains("(inactive)", Line("MoreLevelsBtn"));

        Run("tap HomeScene GoBack");
        Assert.Equal("HomePanel", Line("HomePanel").Trim());
        Assert.Contains("(inactive)", Line("BattlesPlayPanel"));
        // GoBack brings HomePanel back, hides the last panel opened and restores the OptionsIcon
        // sprite.
        Assert.EndsWith("OptionsIcon fill 1", Line("OptionBtnIcon"));

        // en_ShowOptions toggles. The first tap shows the upgrade panel and switches OptionBtnIcon
        // to CloseIcon; the second hides the option panel, returns to HomePanel and restores
        // OptionsIcon.
        Run("tap HomeScene en_ShowOptions OptionBtnIcon");
        Assert.Equal("UpgradePanel", Line("UpgradePanel").Trim());
        Assert.EndsWith("CloseIcon fill 1", Line("OptionBtnIcon"));
        Run("tap HomeScene en_ShowOptions OptionBtnIcon");
        Assert.Equal("OptionPanel (inactive)", Line("OptionPanel").Trim());
        Assert.Equal("HomePanel", Line("HomePanel").Trim());
        Assert.EndsWith("OptionsIcon fill 1", Line("OptionBtnIcon"));
    }

    [Fact]
    public void FreeRoamLoadsTheGameWithoutTargets()
    {
        // Free roam passes through LoadingScene, and after 0.3 seconds the game opens with the
        // target panel hidden.
        Open("HomeScene", "tap HomeScene en_PlayWild");
        Assert.Equal("LoadingScene", EngineHost.scene);
        Run("wait 0.3");
        Assert.Equal("GameScene", EngineHost.scene);
        Assert.Equal("TargetPanel (inactive)", Line("TargetPanel").Trim());
    }

    [Fact]
    public void LevelButtonsStartUnlockedAdventureAndBattleLevelsOnly()
    {
        // With fresh values, index 1 leaves the home scene in place and index 0 loads the game.
        // The label adds one to the index, so index 0 shows "Level 1".
        Open("HomeScene", "tap HomeScene en_AdventurePanel", "tap HomeScene en_PlayLevel 1");
        Assert.Equal("HomeScene", EngineHost.scene);
        Run("tap HomeScene en_PlayLevel 0", "wait 0.3");
        Assert.Contains("\"Level 1\"", Line("LevelNo"));

        // With the battle lock at 2, index 3 is refused and index 2 plays, shown as "Battle 3".
        DataBase.BattleLevelLock = 2;
        Open("HomeScene", "tap HomeScene en_BattlesPanel", "tap HomeScene en_PlayLevel 3");
        Assert.Equal("HomeScene", EngineHost.scene);
        Run("tap HomeScene en_PlayLevel 2", "wait 0.3");
        Assert.Contains("\"Battle 3\"", Line("LevelNo"));
    }

    [Fact]
    public void RateAndLikeOpenTheirLinks()
    {
        // Rate opens rateUsLink. Like opens facebookLink while com.facebook.katana is not
        // installed and fbLink once it is, which gives the three OpenURL lines in that order.
        Open("HomeScene", "tap HomeScene RateUS", "tap HomeScene LikeUS");
        EngineHost.installedPackages.Add("com.facebook.katana");
        Run("tap HomeScene LikeUS");
        // Only console lines beginning "OpenURL " count, taken from the whole test's output.
        string[] opened = console.ToString().Split('\n').Where(l => l.StartsWith("OpenURL ")).ToArray();
        Assert.Equal(new[] { GlobalValues.rateUsLink, GlobalValues.facebookLink, GlobalValues.fbLink }.Select(l => "OpenURL " + l), opened);
    }

    [Fact]
    public void ShareWritesAScreenshotAndStartsTheShareIntent()
    {
        // The screenshot is written at the frame's end: the intent waits for it, not the earlier one.
        string screenshot = Path.Combine(Application.persistentDataPath, "ScreenShot.png");
        // The text is seeded so that a stale file would show. The length-0 check below proves the
        // file was replaced during the wait.
        File.WriteAllText(screenshot, "earlier");
        Open("HomeScene");
        // The message goes straight to the HomeScene object without a command, so no frame has run
        // when the console is checked next.
        GameObject.Find("HomeScene").SendMessage("ShareAPP");
        Assert.DoesNotContain("startActivity", console.ToString());
        Run("wait 0.1");
        Assert.Equal(0, new FileInfo(screenshot).Length);
        string started = console.ToString();
        // The intent prints as its action and extras: SEND, the screenshot path as a file URI, and
        // the share text, a newline and the rate link.
        Assert.Contains("startActivity android.content.Intent{Action=android.intent.action.SEND", started);
        Assert.Contains("android.intent.extra.STREAM=android.net.Uri{parse=file://" + screenshot + "}", started);
        Assert.Contains("android.intent.extra.TEXT=This Game is Awsome Play it ...\n" + GlobalValues.rateUsLink, started);
    }

    [Fact]
    public void EscapeQuits()
    {
        Open("HomeScene");
        Assert.False(EngineHost.quit);
        // Escape on the home scene sets the static quit flag that the constructor resets.
        Run("key Escape");
        Assert.True(EngineHost.quit);
    }

    [Fact]
    public void VolumeButtonsStepRepeatWhileHeldAndStayInRange()
    {
        // A tap with a step presses a volume button and SoundMusicBtnUp releases it. A quick press
        // and release applies one step, taking sound from 1 to 0.9.
        Open("HomeScene", "tap HomeControls SoundLevelUpBtnDown -0.1", "tap HomeControls SoundMusicBtnUp");
        Assert.Contains("fill 0.9", Line("SoundBar"));
        Assert.Equal(0.9f, DataBase.SoundLevel);

        // Music held within half a second of the sound tap: only the music bar moves.
        Run("tap HomeControls MusicLevelUpBtnDown -0.1", "wait 1", "tap HomeControls SoundMusicBtnUp");
        // Held for one second, the music button repeats its step and lowers music from 1 into the
        // range 0.5 to 0.6. After release the value stays put and sound is untouched.
        Assert.InRange(DataBase.MusicLevel, 0.5f, 0.6f);
        float released = DataBase.MusicLevel;
        Run("wait 1");
        Assert.Equal(released, DataBase.MusicLevel);
        Assert.Equal(0.9f, DataBase.SoundLevel);

        // Held upward from 0.9, sound stops at 1. Two seconds held down take music to exactly 0
        // with fill 0, so both levels are clamped to 0..1.
        Run("tap HomeControls SoundLevelUpBtnDown 0.1", "wait 1", "tap HomeControls SoundMusicBtnUp");
        Assert.Equal(1f, DataBase.SoundLevel);
        Run("tap HomeControls MusicLevelUpBtnDown -0.1", "wait 2", "tap HomeControls SoundMusicBtnUp");
        Assert.Equal(0f, DataBase.MusicLevel);
        Assert.Contains("fill 0", Line("MusicBar"));
    }

    [Fact]
    public void BackSavesBothVolumes()
    {
        // Only sound is moved through the button, to 0.5. GoBack overwrites the values written
        // straight into DataBase with the controls' levels: sound 0.5 and the untouched music at
        // 1.
        Open("HomeScene", "tap HomeControls SoundLevelUpBtnDown -0.5", "tap HomeControls SoundMusicBtnUp");
        DataBase.SoundLevel = 0.2f;
        DataBase.MusicLevel = 0.3f;
        Run("tap HomeScene GoBack");
        Assert.Equal(0.5f, DataBase.SoundLevel);
        Assert.Equal(1f, DataBase.MusicLevel);
    }

    [Fact]
    public void GraphicsQualityStepsWithinSixLevels()
    {
        // ChangeQuality adds its argument to the level and clamps it to 0..5. The fill is level /
        // 5 (1 gives 0.2, 5 gives 1), and the header shows "Ultra", the sixth quality name, for
        // level 5.
        Open("HomeScene", "tap HomeControls ChangeQuality 1");
        Assert.Contains("fill 0.2", Line("QualityBar"));
        Assert.Equal(1, DataBase.GraphicsQuality);
        Run("tap HomeControls ChangeQuality 9");
        Assert.Contains("fill 1", Line("QualityBar"));
        Assert.Equal(5, DataBase.GraphicsQuality);
        Assert.StartsWith("scene HomeScene, quality Ultra", EngineHost.Show());
        Run("tap HomeControls ChangeQuality -9");
        Assert.Equal(0, DataBase.GraphicsQuality);
    }

    [Fact]
    public void UpgradesAreBoughtWithEnoughMeatUpToTheCap()
    {
        Open("HomeScene");
        string[] upgrades = { "Stamina", "Strength", "Speed" };
        // For each type 0, 1 and 2, 100 meat buys level 1, leaving 0 meat. A second tap without
        // meat plays the Lock clip and leaves the bar as it was.
        for (int type = 0; type < 3; type++)
        {
            // The costs shown follow (level + 1) × 100: level 1 shows 200 and level 3 shows 400.
            // The bar reads level / 10.
            DataBase.MeatCollected = 100;
            Run("tap HomeControls UpgradePlayer " + type);
            Assert.Contains("fill 0.1", Line(upgrades[type] + "Bar"));
            Assert.Contains("\"200\"", Line(upgrades[type] + "Cost"));
            Assert.Contains("\"0\"", Line("MeatLeft"));
            Run("tap HomeControls UpgradePlayer " + type);
            Assert.Contains("audio Lock", Line("HomeControls"));
            Assert.Contains("fill 0.1", Line(upgrades[type] + "Bar"));
        }
        Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { DataBase.currentStaminaLevel, DataBase.currentStrengthLevel, DataBase.currentSpeedLevel, DataBase.MeatCollected });

        // At level 10 a tap with plenty of meat neither raises the level nor spends meat.
        DataBase.currentStrengthLevel = 10;
        DataBase.MeatCollected = 5000;
        Run("tap HomeControls UpgradePlayer 1");
        Assert.Equal(10, DataBase.currentStrengthLevel);
        Assert.Equal(5000, DataBase.MeatCollected);
    }

    [Fact]
    public void HomeShowsTheSavedProgressAndMusicLevel()
    {
        // The totals come from PlayerPrefs keys and the rest from DataBase. Stamina 3 gives fill
        // 0.3 and cost 400, and the menu music plays at the saved music level.
        PlayerPrefs.SetInt("TotalAnimalKilled", 12);
        PlayerPrefs.SetInt("TotalMeatCollected", 340);
        DataBase.MeatCollected = 40;
        DataBase.currentStaminaLevel = 3;
        DataBase.MusicLevel = 0.4f;
        Open("HomeScene");
        Assert.Contains("\"12\"", Line("TotalKills"));
        Assert.Contains("\"340\"", Line("TotalMeat"));
        Assert.Contains("\"40\"", Line("MeatLeft"));
        Assert.Contains("fill 0.3", Line("StaminaBar"));
        Assert.Contains("\"400\"", Line("StaminaCost"));
        Assert.Contains("volume 0.4", Line("MenuMusic"));
    }

    [Fact]
    public void AdventureLevelListsTargetsCountsKillsAndCompletesOrFails()
    {
        // Game type 0 is adventure at level index 0. Row 1 of GenrateAdventureLevel holds the
        // kills needed per kind 0..9, and only kinds needing more than 0 get an entry.
        GlobalValues.currentGameType = 0;
        GlobalValues.CurrentLevel = 0;
        Open("GameScene", "wait 0.05");
        int[,] level = new LevelManager().GenrateAdventureLevel;
        int[] kinds = Enumerable.Range(0, 10).Where(k => level[1, k] > 0).ToArray();
        Assert.Equal(kinds.Select(k => "0 / " + level[1, k]), TargetCounts());
        // Kills each target kind until GlobalValues shows its need met, never sending a kill past
        // it.
        void KillAllTargets()
        {
            foreach (int kind in kinds)
                while (GlobalValues.get_AnimalKilled(kind) < level[1, kind])
                    Run("kill " + kind);
        }

        // Entries skip the kinds that are no target: the second kind's kill shows on entry 1.
        Run("kill " + kinds[1]);
        Assert.Equal("1 / " + level[1, kinds[1]], TargetCounts()[1]);
        Assert.Equal("0 / " + level[1, kinds[0]], TargetCounts()[0]);
        // Meeting every need completes level 0, shows the next-level button and raises the
        // adventure lock to 1.
        KillAllTargets();
        Assert.Contains("\"Level Complete\"", Line("Title"));
        Assert.Equal("NextLevelBtn | button", Line("NextLevelBtn").Trim());
        Assert.Equal(1, DataBase.get_AdeventureLevelsUnlocked);

        // Replaying a lower level leaves the lock; dying fails the level.
        DataBase.AdventureLevelLock = 3;
        Open("GameScene", "wait 0.05");
        KillAllTargets();
        // With the lock at 3, completing level 0 leaves it at 3, because the lock is only raised.
        Assert.Equal(3, DataBase.get_AdeventureLevelsUnlocked);
        Open("GameScene", "die");
        Assert.Contains("\"Level Fail\"", Line("Title"));
        Assert.Contains("(inactive)", Line("NextLevelBtn"));
    }

    [Fact]
    public void BattleCountsKillsFromZeroAndCompletes()
    {
        // Game type 1 is battle. The need is at index 10 of GenrateBattleLevels, and a single
        // entry counts kind-0 kills from 0.
        GlobalValues.currentGameType = 1;
        GlobalValues.CurrentLevel = 0;
        Open("GameScene", "wait 0.05");
        int needed = new LevelManager().GenrateBattleLevels[10];
        Assert.Equal(new[] { "0 / " + needed }, TargetCounts());
        // The loop sends needed − 1 kills, which leave the complete panel hidden; the last kill
        // completes the level and raises the battle lock to 1.
        for (int kill = 1; kill < needed; kill++)
            Run("kill 0");
        Assert.Equal(new[] { needed - 1 + " / " + needed }, TargetCounts());
        Assert.Contains("(inactive)", Line("LevelCompletePanel"));
        Run("kill 0");
        Assert.Contains("\"Level Complete\"", Line("Title"));
        Assert.Equal(1, DataBase.get_BattleLevelsUnlocked);
    }

    [Fact]
    public void CorpseOffersTheEatButtonThenSinksAndGoes()
    {
        // Game type 2, and the player is already eating, so touching the corpse keeps the eat
        // button hidden.
        GlobalValues.currentGameType = 2;
        FPSController.isEating = true;
        Open("GameScene", "tap Corpse OnTriggerEnter Player");
        Assert.Contains("(inactive)", Line("EatBtn"));
        FPSController.isEating = false;
        // Counted from the touch, the corpse keeps drag 0 and its collider at 14.8 seconds. At 15
        // seconds drag is 15 and the collider is off, and the corpse is still on screen at 17.8
        // seconds and gone at 18.
        Run("tap Corpse OnTriggerEnter Player", "wait 14.8");
        Assert.Equal("EatBtn | button", Line("EatBtn").Trim());
        Assert.Equal("Corpse | drag 0 | collider on", Line("Corpse"));
        Run("wait 0.2");
        Assert.Equal("Corpse | drag 15 | collider off", Line("Corpse"));
        Run("wait 2.8");
        Assert.Contains("Corpse", EngineHost.Show());
        Run("wait 0.2");
        Assert.DoesNotContain("Corpse", EngineHost.Show());
    }

    [Fact]
    public void AnimalPlaysTheClipOfEachMessage()
    {
        Open("GameScene");
        GameObject animal = GameObject.Find("Animal");
        // Each message plays one clip by name, using the clip names exactly as the animal holds
        // them.
        foreach (var (message, clip) in new[] { ("PlayDethAnimation", "Deth"), ("PlayHitAnimation", "GetHit"), ("PlayRunningAnimation", "Running"), ("PlayWalkingAnimation", "Walking"), ("PlayRunningBiteAnimation", "RunningBite"), ("PlayWalkingBiteAnimation", "IdelBite") })
        {
            animal.SendMessage(message);
            Assert.Equal("Animal | animation " + clip, Line("Animal"));
        }
        // The idle clip is chosen at random, so 40 calls are made and the distinct lines must be
        // exactly Idle1 and Idle2.
        string[] idles = Enumerable.Range(0, 40).Select(i => { animal.SendMessage("PlayIdleAnimation"); return Line("Animal"); }).Distinct().OrderBy(l => l).ToArray();
        Assert.Equal(new[] { "Animal | animation Idle1", "Animal | animation Idle2" }, idles);
    }

    [Fact]
    public void EveryLevelHasTargetsThatItsAnimalsCanMeet()
    {
        // For level indexes 0..9, the test checks that some kind is a target and some is not, that
        // row 0 is never below the kills needed, and that the battle need at index 10 lies between
        // 1 and this level's entry.
        for (int number = 0; number < 10; number++)
        {
            GlobalValues.CurrentLevel = number;
            LevelManager level = new LevelManager();
            int[] kills = Enumerable.Range(0, 10).Select(k => level.GenrateAdventureLevel[1, k]).ToArray();
            Assert.Contains(kills, n => n > 0);
            Assert.Contains(kills, n => n == 0);
            Assert.All(Enumerable.Range(0, 10), k => Assert.True(level.GenrateAdventureLevel[0, k] >= kills[k]));
            Assert.InRange(level.GenrateBattleLevels[10], 1, level.GenrateBattleLevels[number]);
        }
    }
}
