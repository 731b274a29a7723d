/*
 * Runs the scripts of src/ as a console program. Main adds its arguments to the installed-package
 * list, registers a builder for each of the four scenes and loads SplashScene. It then carries out
 * one typed line at a time until input ends or a script calls Application.Quit. Run turns each
 * line into an action: a tap delivered by reflection and SendMessage, a key press, or a change to
 * the kill counts or the death flag. It then steps the engine a fixed 0.05 seconds per frame. The
 * builders assemble each scene with Make and Add, filling the scripts' public fields with those
 * objects and with assets that carry only a name.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example host: it does the engine's part for the scripts in src/. It builds each scene in
/// code as its scene file would, with blank placeholder sprites, sounds and clips that have only a
/// name, runs the frames and turns typed lines into button taps. Its arguments name the Android
/// packages installed on the stand-in device.
/// </summary>
public static class Program
{
    /// <summary>
    /// Engine seconds per stepped frame; wait divides by it, so wait 1 runs 20 frames while wait
    /// 0.02 rounds 0.4 down to none.
    /// </summary>
    public const float FrameTime = 0.05f;

    public static void Main(string[] args)
    {
        // Filled first so that launch-intent queries from any scene, the splash included, already
        // see these packages.
        EngineHost.installedPackages.AddRange(args);
        Register();
        // The splash is built before any line is read; its scripts wake now but get Start only in
        // the first stepped frame.
        Application.LoadLevel("SplashScene");
        string line;
        while (!EngineHost.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // A bad command prints its exception and the loop goes on, keeping whatever it
                // changed before throwing.
                Console.WriteLine(e);
            }
        }
    }

    /// <summary>
    /// Carries out one typed command: tap OBJECT METHOD [ARG], wait SECONDS, key KEY, show, kill
    /// INDEX or die. Every command but show and wait is followed by one frame.
    /// </summary>
    public static void Run(string line)
    {
        // Runs of spaces give no empty words, and a blank line gives none at all, so
        // FirstOrDefault yields null.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "tap":
                // Find sees only an active object with exactly that name; a missing method word
                // throws IndexOutOfRange, and a missing argument becomes null.
                Tap(GameObject.Find(words[1]) ?? throw new ArgumentException("no active object " + words[1]), words[2], words.ElementAtOrDefault(3));
                break;
            case "wait":
                // The invariant culture makes a dot the separator everywhere: wait 0.5 gives 0.5 /
                // 0.05 = 10 frames, and a negative time runs none.
                frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime);
                break;
            case "key":
                // The key reads as pressed only in the frame that follows, since each Step clears
                // the pressed set.
                EngineHost.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "show":
                Console.Write(EngineHost.Show());
                return;
            // The kills and the death come from gameplay that is not part of these scripts.
            case "kill":
                // The index picks one of the ten kinds, 0 to 9; any other throws.
                GlobalValues.current_AnimalKilledCount[int.Parse(words[1])]++;
                break;
            case "die":
                GlobalValues.is_PlayerDead = true;
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        // Stops early once a script calls Application.Quit in one of these frames.
        for (int i = 0; i < frames && !EngineHost.quit; i++)
            EngineHost.Step(FrameTime);
    }

    /// <summary>
    /// What a button's click does: the named method of a script on the object, with the argument
    /// converted to its parameter, or, for a component parameter, that component of the object named.
    /// </summary>
    static void Tap(GameObject target, string method, string argument)
    {
        // Takes the first script whose type has an instance method of that name, public or not,
        // inherited included; overloads of that name make GetMethod throw.
        MethodInfo m = target.GetComponents<MonoBehaviour>().Select(s => s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)).FirstOrDefault(f => f != null) ?? throw new ArgumentException(target.name + " has no method " + method);
        Type type = m.GetParameters().Select(p => p.ParameterType).FirstOrDefault();
        // For a component parameter, the argument names an active object and that object's first
        // component of the type is passed. Otherwise the text is converted, so 3 becomes the int
        // 3, and no argument for a value-type parameter makes ChangeType throw.
        object value = type == null ? null : typeof(Component).IsAssignableFrom(type) ? GameObject.Find(argument).GetComponent(type) : Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
        // SendMessage calls the method on every script of the object that has it, not only the one
        // found above, giving the value to those with a parameter.
        target.SendMessage(method, value);
    }

    /// <summary>Registers each scene's builder under the scene's name.</summary>
    public static void Register()
    {
        // LoadLevel looks names up here, so a name with no builder throws KeyNotFoundException.
        EngineHost.scenes["SplashScene"] = Splash;
        EngineHost.scenes["HomeScene"] = Home;
        EngineHost.scenes["LoadingScene"] = Loading;
        EngineHost.scenes["GameScene"] = Game;
    }

    /// <summary>
    /// Creates the object at the root, then moves it under the parent and sets its own flag;
    /// building a scene holds back the wake-up calls until all is wired.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent?.transform);
        made.SetActive(active);
        return made;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// One child per name, in the order given, so the array index follows the names.
    /// </summary>
    static T[] AddEach<T>(GameObject parent, params string[] names) where T : Component, new()
    {
        return names.Select(n => Add<T>(n, parent)).ToArray();
    }

    static T Asset<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    static void Splash()
    {
        Add<SplashScreen>("SplashScreen");
        Add<Image>("ProgressBarFill", Make("ProgressBar")).fillAmount = 0f;
    }

    static void Loading()
    {
        Image bar = Add<Image>("LoadingBarFill", Make("LoadingBar"));
        bar.fillAmount = 0f;
        Add<LoadingScene>("LoadingScene").progressBarFill = bar;
    }

    static void Home()
    {
        GameObject canvas = Make("Canvas");
        HomeScene home = Add<HomeScene>("HomeScene");
        home.Wolf = Make("Wolf", canvas);
        home.HomePanel = Make("HomePanel", canvas);
        home.UpgradeBtn = Make("UpgradeBtn", canvas);
        home.UpgradeBtn.AddComponent<Image>().sprite = Asset<Sprite>("Button");
        home.optionBtnSprites = new[] { Asset<Sprite>("CloseIcon"), Asset<Sprite>("OptionsIcon") };
        Add<Image>("OptionBtnIcon", home.UpgradeBtn).sprite = home.optionBtnSprites[1];
        home.OptionPanel = Make("OptionPanel", canvas, false);
        home.InfoPanel = Make("InfoPanel", home.OptionPanel, false);
        home.SettingsPanel = Make("SettingsPanel", home.OptionPanel, false);
        home.UpgradePanel = Make("UpgradePanel", home.OptionPanel, false);
        home.BattelLevels = Make("BattelLevels", canvas, false);
        home.moreLevelsBtn = Make("MoreLevelsBtn", home.BattelLevels);
        home.AdverturePlayPanel = Make("AdverturePlayPanel", canvas, false);
        home.BattlesPlayPanel = Make("BattlesPlayPanel", canvas, false);
        home.panelSelectedSprites = new[] { Asset<Sprite>("Tab"), Asset<Sprite>("TabSelected") };
        // Order kept: InfoTab, SettingsTab and UpgradeTab at 0 to 2, then BattlesTab at 3 and
        // AdventureTab at 4.
        home.PanelImages = AddEach<Image>(home.OptionPanel, "InfoTab", "SettingsTab", "UpgradeTab").Concat(AddEach<Image>(home.BattelLevels, "BattlesTab", "AdventureTab")).ToArray();
        home.buttonClickSound = Asset<AudioClip>("Click");
        home.audiosource = home.gameObject.AddComponent<AudioSource>();

        HomeControls controls = Add<HomeControls>("HomeControls");
        HomeParameters parameters = controls.Parameters;
        parameters.sounds_Slider = AddEach<Image>(home.SettingsPanel, "SoundBar", "MusicBar");
        parameters.Quality_BarFill = Add<Image>("QualityBar", home.SettingsPanel);
        parameters.upgrade_Slider = AddEach<Image>(home.UpgradePanel, "StaminaBar", "StrengthBar", "SpeedBar");
        parameters.upgradeText = AddEach<Text>(home.UpgradePanel, "StaminaCost", "StrengthCost", "SpeedCost");
        parameters.totalMeatText = Add<Text>("MeatLeft", home.UpgradePanel);
        parameters.totalKills = Add<Text>("TotalKills", home.HomePanel);
        parameters.totalMeat = Add<Text>("TotalMeat", home.HomePanel);
        parameters.total_UpgradeLevel = 10;
        parameters.buttonClicksound = home.buttonClickSound;
        parameters.buttonLocksound = Asset<AudioClip>("Lock");
        parameters.audiosource = controls.gameObject.AddComponent<AudioSource>();

        Add<AudioSource>("MenuMusic", Add<PlayBGSound>("Music").gameObject).clip = Asset<AudioClip>("MenuTheme");
    }

    static void Game()
    {
        GameObject canvas = Make("Canvas");
        LevelCompletionManager level = Add<LevelCompletionManager>("LevelCompletion");
        level.levelNoText = Add<Text>("LevelNo", canvas);
        level.TargetSprites = Enumerable.Range(0, 10).Select(i => Asset<Sprite>("Animal" + i)).ToArray();
        // The list entry to clone, kept under an inactive holder as a prefab stays out of sight.
        GameObject prefabs = Make("Prefabs", null, false);
        // The entry itself is active, so clones made with Instantiate come out active at the root,
        // while the inactive holder hides the original from Find.
        level.target_ListChild = Make("TargetEntry", prefabs);
        level.target_ListChild.AddComponent<Image>();
        Add<Text>("Count", level.target_ListChild);
        level.target_ListParrent = Make("TargetList", Make("TargetPanel", canvas));
        level.levelCompletePanel = Make("LevelCompletePanel", canvas);
        AddEach<Text>(level.levelCompletePanel, "Result", "Title");
        level.Next_LevelBtn = Add<Button>("NextLevelBtn", level.levelCompletePanel).gameObject;

        GameObject player = Make("Player");
        player.tag = "Player";
        player.AddComponent<BoxCollider>();
        player.AddComponent<FPSController>();
        Add<Button>("EatBtn", Make("EatAnimBtn", canvas), false);

        GameObject corpse = Add<DeadAnimal>("Corpse").gameObject;
        corpse.AddComponent<Rigidbody>();
        corpse.AddComponent<BoxCollider>();

        // Each clip takes the name of its field, less "_Animation".
        AnimatorController animal = Add<AnimatorController>("Animal");
        animal._animation = animal.gameObject.AddComponent<Animation>();
        // GetFields returns public fields only, static ones included, so every public string field
        // of AnimatorController is overwritten with a clip name.
        foreach (FieldInfo field in typeof(AnimatorController).GetFields().Where(f => f.FieldType == typeof(string)))
        {
            string clip = field.Name.Replace("_Animation", "");
            field.SetValue(animal, clip);
            animal._animation.AddClip(Asset<AnimationClip>(clip), clip);
        }

        GameObject minimap = Make("Minimap", canvas);
        // This RectTransform replaces the object's first Transform instead of sitting beside it.
        minimap.AddComponent<RectTransform>();
        minimap.AddComponent<MarkerGroup>();
        Add<TerrainRand>("Terrain").prefab = Make("Tree", prefabs);
        Add<AudioSource>("GameMusic", Add<PlayBGSound>("Music").gameObject).clip = Asset<AudioClip>("WildTheme");
    }
}
