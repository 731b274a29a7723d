using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The home menu's settings and upgrade widgets that HomeControls reads, set in the scene.
/// </summary>
[Serializable]
public class HomeParameters
{
    /// <summary>0 sound, 1 music.</summary>
    public Image[] sounds_Slider;
    /// <summary>0 stamina, 1 strength, 2 speed, as are upgradeText.</summary>
    public Image[] upgrade_Slider;
    public Text[] upgradeText;
    public Text totalKills, totalMeat, totalMeatText;
    public int total_UpgradeLevel;
    public AudioClip buttonClicksound, buttonLocksound;
    public AudioSource audiosource;
    public Image Quality_BarFill;
}
