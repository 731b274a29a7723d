/*
 * Loads GameScene in the background and shows its progress on a fill image. Start begins the load;
 * Update then copies the load's progress into progressBarFill, finding the image named
 * ProgressBarFill if none is assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingScene : MonoBehaviour {
	AsyncOperation async;
	public Image progressBarFill;
	// Use this for initialization
	void Start () {
		StartCoroutine (LoadALevel ("GameScene"));
	}
	
	// Update is called once per frame
	void Update () {
		if (async != null) {
			
			if (progressBarFill == null) {
				progressBarFill = GameObject.Find ("ProgressBarFill").GetComponent<Image> ();
			} else {
				progressBarFill.fillAmount = async.progress;
			}
		}
	}


	IEnumerator LoadALevel(string levelName) {
		async = Application.LoadLevelAsync(levelName);
		yield return async;
	}


}
