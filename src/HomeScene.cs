/*
 * Runs the home menu. Buttons call the public methods, each of which plays a click and calls
 * SwitchPanel with a code that shows and hides the menu panels. SwitchImages then highlights the
 * matching tab. GoBack first raises the static backBtnClick event, which HomeControls uses to save
 * volumes, then returns to the home panel. Play buttons set GlobalValues game type and level
 * before loading LoadingScene. Escape quits the app.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HomeScene : MonoBehaviour {

	public GameObject Wolf;
	public GameObject InfoPanel;
	public GameObject HomePanel;
	public GameObject UpgradeBtn;
	public GameObject OptionPanel;
	public GameObject SettingsPanel;
	public GameObject UpgradePanel;
	public GameObject BattelLevels;
	public GameObject AdverturePlayPanel;
	public GameObject BattlesPlayPanel;

    public GameObject moreLevelsBtn;

	public AudioClip buttonClickSound;
	public AudioSource audiosource;
	/// <summary>
	/// Tab images indexed by the value given to SwitchImages. panelSelectedSprites[0] is the normal
	/// look and [1] the selected one.
	/// </summary>
	public Image[] PanelImages;
	public Sprite[] optionBtnSprites;
	public Sprite[] panelSelectedSprites;


	//Events

	public delegate void OnBackClick();
	/// <summary>
	/// A static event keeps its subscribers across scenes, so each subscriber must remove itself,
	/// as HomeControls does in OnDisable.
	/// </summary>
	public static event OnBackClick backBtnClick;


	//Genral And Setting Panel Buttons
	public void RateUS()
	{
		Application.OpenURL(GlobalValues.rateUsLink);
		PlaySound (buttonClickSound);
	}
	
	void Update()
	{
		//on back button pressed
		if( Input.GetKeyDown( KeyCode.Escape ) ) {
			// On Android the back button arrives as KeyCode.Escape, so back quits the app from any
			// panel.
			Application.Quit();
		}
	}

	public void LikeUS()
	{

		// The link chosen depends on whether the package com.facebook.katana is installed on the
		// device.
		if (CheckFacebookAppInstall.checkPackageAppIsPresent("com.facebook.katana"))
		{
			Application.OpenURL(GlobalValues.fbLink);
		}
		else
		{
			Application.OpenURL(GlobalValues.facebookLink);
		}
		PlaySound (buttonClickSound);
	}
	public void ShareAPP()
	{
		// Sharing runs over several frames as a coroutine, so the click sound plays at once rather
		// than after the share.
		StartCoroutine (ShareImage ());
		PlaySound (buttonClickSound);

	}
	public void GoBack()
	{
		// The event is null with no subscribers. Subscribers run before the panels switch back to
		// home.
		if (backBtnClick != null)
			backBtnClick ();
		SwitchPanel (0);
		PlaySound (buttonClickSound);
		// GetComponentsInChildren includes the object itself, so index 1 skips the first Image
		// found, which is UpgradeBtn's own if it has one.
		UpgradeBtn.GetComponentsInChildren<Image>()[1].sprite = optionBtnSprites[1];
	}
	/// <summary>
	/// The sprite is chosen from the state before the toggle. Closing an open options panel shows
	/// optionBtnSprites[1], and opening it shows [0].
	/// </summary>
	public void en_ShowOptions(Image btnImage)
	{
		if (OptionPanel.activeInHierarchy) 
		{
			btnImage.sprite = optionBtnSprites [1];
		} 
		else 
		{
			btnImage.sprite = optionBtnSprites [0];
		}
		PlaySound (buttonClickSound);
		SwitchPanel (1);
	}
	public void en_InfoPanel()
	{
		PlaySound (buttonClickSound);
		SwitchPanel (3);
	}
	public void en_SettingsPanel()
	{
		PlaySound (buttonClickSound);
		SwitchPanel (4);

	}
	public void en_UpgradePanel()
	{
		PlaySound (buttonClickSound);
		SwitchPanel (2);
	}
	public void en_LevelPanel()
	{
		PlaySound (buttonClickSound);
		SwitchPanel (5);
	}
	public void en_PlayWild()
	{
		// Game type 2 is wild. en_PlayLevel uses 0 for adventure and 1 for battle.
		GlobalValues.currentGameType = 2;
		Application.LoadLevel ("LoadingScene");
		PlaySound (buttonClickSound);
	}
	//Adventure And Battlepanel buttons

	// The level buttons in BattelLevels: level counts from 0 and starts only when it is unlocked.
	public void en_PlayLevel(int level)
	{
		// The game type comes from whichever play panel is showing: the battles panel gives 1,
		// anything else 0.
		int gameType = BattlesPlayPanel.activeInHierarchy ? 1 : 0;
		// A level equal to the unlocked value is allowed. With 2 unlocked, levels 0, 1 and 2 start
		// and 3 returns.
		if (level > (gameType == 0 ? Database.DataBase.get_AdeventureLevelsUnlocked : Database.DataBase.get_BattleLevelsUnlocked))
			return;
		GlobalValues.currentGameType = gameType;
		GlobalValues.CurrentLevel = level;
		Application.LoadLevel ("LoadingScene");
		PlaySound (buttonClickSound);
	}

	public void en_AdventurePanel()
	{
		PlaySound (buttonClickSound);
		SwitchPanel (6);
	}
	public void en_BattlesPanel()
	{
		PlaySound (buttonClickSound);
		SwitchPanel (7);
	}
//Switch Panels

	void SwitchPanel(int value)
	{
		// Codes: 0 home, 1 options toggle, 2 upgrade, 3 info, 4 settings, 5 same as 6, 6
		// adventure, 7 battles. Any other value acts like 0.
		switch(value)
		{
		case 0:
		{
			Wolf.SetActive (true);
			HomePanel.SetActive (true);
			InfoPanel.SetActive (false);
			UpgradeBtn.SetActive (true);
			OptionPanel.SetActive (false);
			UpgradePanel.SetActive (false);		
			BattelLevels.SetActive (false);
			SettingsPanel.SetActive (false);
			BattlesPlayPanel.SetActive (false);
			AdverturePlayPanel.SetActive (false);
			break;
		}
		case 1:
		{
			// Pressing the options button again closes it through case 0. Opening it shows the
			// upgrade tab, as case 2 does.
			if (OptionPanel.activeInHierarchy) 
			{
				SwitchPanel(0);
			}
			else
			{
				SwitchImages (2);
				Wolf.SetActive (false);
				HomePanel.SetActive (false);
				InfoPanel.SetActive (false);
				UpgradeBtn.SetActive (true);
				OptionPanel.SetActive (true);
				UpgradePanel.SetActive (true);		
				BattelLevels.SetActive (false);
				SettingsPanel.SetActive (false);
				BattlesPlayPanel.SetActive (false);
				AdverturePlayPanel.SetActive (false);

			}
			break;
		}
		case 2:
		{
			SwitchImages (2);
			Wolf.SetActive (false);
			HomePanel.SetActive (false);
			InfoPanel.SetActive (false);
			UpgradeBtn.SetActive (true);
			OptionPanel.SetActive (true);
			UpgradePanel.SetActive (true);		
			BattelLevels.SetActive (false);
			SettingsPanel.SetActive (false);
			BattlesPlayPanel.SetActive (false);
			AdverturePlayPanel.SetActive (false);
			break;
		}
		case 3:
		{
			SwitchImages (0);
			Wolf.SetActive (false);
			HomePanel.SetActive (false);
			InfoPanel.SetActive (true);
			UpgradeBtn.SetActive (true);
			OptionPanel.SetActive (true);
			UpgradePanel.SetActive (false);		
			BattelLevels.SetActive (false);
			SettingsPanel.SetActive (false);
			BattlesPlayPanel.SetActive (false);
			AdverturePlayPanel.SetActive (false);
			break;
		}
		case 4:
		{
			SwitchImages (1);
			Debug.Log("show settings panel");
			Wolf.SetActive (false);
			HomePanel.SetActive (false);
			InfoPanel.SetActive (false);
			OptionPanel.SetActive (true);
			UpgradeBtn.SetActive (true);
			UpgradePanel.SetActive (false);		
			BattelLevels.SetActive (false);
			SettingsPanel.SetActive (true);
			BattlesPlayPanel.SetActive (false);
			AdverturePlayPanel.SetActive (false);
			break;
		}
		case 5:
		{
			SwitchPanel(6);
			break;
		}
		case 6:
		{
			SwitchImages(4);
			Wolf.SetActive (false);
			HomePanel.SetActive (false);
			InfoPanel.SetActive (false);
			OptionPanel.SetActive (false);
		    // The extra-levels button belongs to adventure only; case 7 hides it again.
		    moreLevelsBtn.SetActive(true);
			UpgradeBtn.SetActive (false);
			UpgradePanel.SetActive (false);		
			BattelLevels.SetActive (true);
			SettingsPanel.SetActive (false);
			BattlesPlayPanel.SetActive (false);
			AdverturePlayPanel.SetActive (true);
			break;
		}
		case 7:
		{
			SwitchImages (3);
			Wolf.SetActive (false);
			HomePanel.SetActive (false);
			InfoPanel.SetActive (false);
			OptionPanel.SetActive (false);
			UpgradeBtn.SetActive (false);
			UpgradePanel.SetActive (false);		
			BattelLevels.SetActive (true);
			moreLevelsBtn.SetActive(false);
			SettingsPanel.SetActive (false);
			BattlesPlayPanel.SetActive (true);
			AdverturePlayPanel.SetActive (false);
			break;
		}
		default:
		{
			Wolf.SetActive (true);
			HomePanel.SetActive (true);
			InfoPanel.SetActive (false);
			UpgradeBtn.SetActive (true);
			OptionPanel.SetActive (false);
			UpgradePanel.SetActive (false);		
			BattelLevels.SetActive (false);
			SettingsPanel.SetActive (false);
			BattlesPlayPanel.SetActive (false);
			AdverturePlayPanel.SetActive (false);
			break;
		}
		}
	}



	/// <summary>
	/// Replaces any old screenshot, captures a new one and waits frame by frame until the file
	/// appears. It then sends it with a text and the rate link through an Android ACTION_SEND
	/// intent started on Unity's current activity. Exceptions from the Java calls are logged
	/// instead of thrown.
	/// </summary>
	public IEnumerator ShareImage()
	{
		
		string text = "This Game is Awsome Play it ...";

		string url = Application.persistentDataPath+ "/ScreenShot.png";
		// A relative name is written under persistentDataPath on Android, which matches url. The file
		// is written only at the end of the frame, so the old one goes and the intent waits for the new.
		System.IO.File.Delete(url);
		Application.CaptureScreenshot("ScreenShot.png");
		while (!System.IO.File.Exists(url))
			yield return null;
		try
		{
			string AppLinkUrl = GlobalValues.rateUsLink;

			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + url);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			// setType is called again below, and the later image/png type is the one the intent
			// keeps.
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text + "\n" + AppLinkUrl);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");


			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);

		}
		catch (System.Exception e)
		{
			Debug.Log(e);
		}

	}
	/// <summary>
	/// Clicks always use the stored sound level as their volume.
	/// </summary>
	void PlaySound(AudioClip audio)
	{
		audiosource.volume = Database.DataBase.SoundLevel;
		audiosource.clip = audio;
		audiosource.Play ();
	}
	/// <summary>
	/// Only the image at index value gets the selected sprite. SwitchImages(2) over 5 images
	/// selects image 2 and resets 0, 1, 3 and 4. An out-of-range value leaves all of them
	/// unselected.
	/// </summary>
	void SwitchImages(int value)
	{
		for (int i = 0;i<PanelImages.Length;i++) 
		{
			if (i==value) 
			{
				PanelImages[i].sprite = panelSelectedSprites[1];
			}
			else
			{
				PanelImages[i].sprite = panelSelectedSprites[0];
			}
		}
	}
}
