/*
 * Tracks the current level's kill targets and shows the completion panel as a win or a loss.
 * GlobalValues.currentGameType picks the mode: 0 has up to ten per-animal targets, 1 has a single
 * battle target, and 2 hides the target list. Start sets the targets and starts coroutines that
 * add one list row per target. Update then compares the GlobalValues kill counts with the targets
 * each frame and refreshes the rows. On the first frame all targets are met, it may unlock the
 * next level, shows the panel and raises onlevelComplete; a death before that shows the panel as a
 * fail.
 */
using Database;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class LevelCompletionManager : MonoBehaviour {

	public Text levelNoText;
	public Sprite[] TargetSprites;
	public GameObject target_ListChild, target_ListParrent;
	private LevelManager levelmanager;
	private List<Text> targetObject_textList;
	private bool is_LevelCompleted;
	public GameObject levelCompletePanel, Next_LevelBtn;
	/// <summary>
	/// Kill target per animal index; zero means that animal has no goal and gets no list row.
	/// </summary>
	private int[] objectTargetToInstentiated;

	public delegate void OnLevelComplete ();
	/// <summary>
	/// Static, so handlers stay subscribed across scenes; each instance raises it at most once.
	/// </summary>
	public static event OnLevelComplete onlevelComplete;
	
	void Awake () {
		is_LevelCompleted = false;
		if (GlobalValues.currentGameType != 2) {
			levelmanager = new LevelManager ();
			targetObject_textList = new List<Text> ();
		} else {
			// Mode 2 has no targets, so levelmanager and the text list stay null, and Update never
			// reads them in this mode.
			target_ListParrent.transform.parent.gameObject.SetActive(false);
		}
		levelCompletePanel.SetActive (false);
		GlobalValues.is_PlayerDead = false;


	
	}


    

    void Start() {
        // Mode 0 copies ten targets from row 1 of the adventure table, zeroes ten kill counters
        // and shows CurrentLevel plus one, so level 0 reads "Level 1"; mode 1 zeroes one counter.
        if (GlobalValues.currentGameType == 0) {

            //*******For Adventure Levels*******//
            objectTargetToInstentiated = new int[10];
            for (int index = 0; index < 10; index++) {
                objectTargetToInstentiated [index] = levelmanager.GenrateAdventureLevel [1, index];
            }

            //for global variable
            GlobalValues.current_AnimalKilledCount = new int[10];

            //Modify level text
            levelNoText.text = "Level " + (GlobalValues.CurrentLevel + 1);

            StartCoroutine (genrateAdventureTargetList ());

        } else if (GlobalValues.currentGameType == 1) {

            //for battle levels
            GlobalValues.current_AnimalKilledCount = new int[1];

            //Modify level text
            levelNoText.text = "Battle " + (GlobalValues.CurrentLevel + 1);
            StartCoroutine (genrateBattleTargetList ());

        }
	}

	void Update () {
		//for adventure Levels checking target and modifing level complete or fail
		if (GlobalValues.currentGameType == 0) {
			//check if all target comlpetd
			bool is_AllTargetComplete = true;
			int count = 0;
			// count advances only for animals with a target, so it matches row order: targets
			// {0,3,0,5,...} put animal 1's text in row 0 and animal 3's text in row 1.
			for (int i = 0; i < objectTargetToInstentiated.Length; i++) {
				if (objectTargetToInstentiated [i] > 0) {
					if (GlobalValues.get_AnimalKilled (i) < objectTargetToInstentiated [i]) {
						is_AllTargetComplete = false;
					}
					if (targetObject_textList.Count > 0) {
						targetObject_textList [count].text =GlobalValues.get_AnimalKilled(i) + " / " + objectTargetToInstentiated [i];
					}
					count++;
				}
			}

			//check if all target completed..............//
			if (is_AllTargetComplete && !is_LevelCompleted) {

				// Unlocks the next level only when the player beat the highest unlocked one;
				// finishing level 4 with 4 unlocked stores 5, while replaying level 2 changes
				// nothing.
				if (GlobalValues.CurrentLevel == Database.DataBase.get_AdeventureLevelsUnlocked) {
					Database.DataBase.AdventureLevelLock = GlobalValues.CurrentLevel + 1;
				}
				if (!levelCompletePanel.activeInHierarchy) {
					levelCompletePanel.GetComponentsInChildren<Text> (true) [1].text = "Level Complete";
				}

                    Next_LevelBtn.SetActive (true);
				
				// Raised only on the first completed frame, guarded by is_LevelCompleted.
				if (onlevelComplete != null)
					onlevelComplete ();
				levelCompletePanel.SetActive (true);
				is_LevelCompleted = true;
				
			}

			//check if player is dead
			if (GlobalValues.is_PlayerDead && !is_LevelCompleted) {
				// This branch leaves is_LevelCompleted unset, so it runs again every frame while
				// the player stays dead.
				Next_LevelBtn.SetActive (false);
				levelCompletePanel.GetComponentsInChildren<Text> (true) [1].text = "Level Fail";
				levelCompletePanel.SetActive (true);
				
			}
		} else if (GlobalValues.currentGameType == 1) {

			//for battle levels
			if (GlobalValues.get_AnimalKilled (0) >= levelmanager.GenrateBattleLevels [10]) {
				// Battle levels have one goal, the kill count stored at index 10 of the battle
				// table; this guard limits the unlock and the event to one frame.
				if (!is_LevelCompleted) {
					if (GlobalValues.CurrentLevel == Database.DataBase.get_BattleLevelsUnlocked) {
						Database.DataBase.BattleLevelLock = GlobalValues.CurrentLevel + 1;
					}
					if (!levelCompletePanel.activeInHierarchy) {
						levelCompletePanel.GetComponentsInChildren<Text> (true) [1].text = "Level Complete";
					}
					Next_LevelBtn.SetActive (true);
					levelCompletePanel.SetActive (true);
					is_LevelCompleted = true;
					
					if (onlevelComplete != null)
						onlevelComplete ();
				}
			}
			
			//check if player is dead
			if (GlobalValues.is_PlayerDead && !is_LevelCompleted) {
				Next_LevelBtn.SetActive (false);
				levelCompletePanel.GetComponentsInChildren<Text> (true) [1].text = "Level Fail";
				levelCompletePanel.SetActive (true);
				
			}

			//level info text modification
			if (targetObject_textList.Count > 0) {
				targetObject_textList [0].text = GlobalValues.get_AnimalKilled (0) + " / " + levelmanager.GenrateBattleLevels [10];
			}
		}
	}
	
	IEnumerator genrateBattleTargetList () {
		GameObject gob = GameObject.Instantiate (target_ListChild) as GameObject;
		yield return gob;
		gob.transform.SetParent (target_ListParrent.transform);

        // The yield above delays parenting by one frame; the scale is reset because SetParent
        // keeps world scale by default, which would rescale the row under the list.
        gob.transform.localScale = Vector3.one;
		gob.GetComponentInChildren<Image> ().sprite = TargetSprites [GlobalValues.CurrentLevel];
		gob.GetComponentInChildren<Text> ().text = "0 / " +levelmanager.GenrateBattleLevels[10];
		targetObject_textList.Add (gob.GetComponentInChildren<Text> ());
		
	}
	
	IEnumerator genrateAdventureTargetList () {
        for (int i = 0; i < 10; i++)
        {
            if (objectTargetToInstentiated[i] > 0)
            {
                StartCoroutine(startCreatingAdventureList(i));
            }
        }
		yield return null;
	}

	IEnumerator startCreatingAdventureList (int spriteIndex) {
		GameObject gob = GameObject.Instantiate (target_ListChild) as GameObject;
		yield return gob;
		gob.transform.SetParent (target_ListParrent.transform);

        gob.transform.localScale = Vector3.one;
		gob.GetComponentInChildren<Image> ().sprite = TargetSprites [spriteIndex];
		gob.GetComponentInChildren<Text> ().text = "0 / " + objectTargetToInstentiated [spriteIndex];
		targetObject_textList.Add (gob.GetComponentInChildren<Text> ());
		
	}
}
