/*
 * Loads HomeScene in the background; once loading starts, Update finds the image named
 * ProgressBarFill and then fills it with the load's progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SplashScreen : MonoBehaviour {

	Image ProgressBar;
	AsyncOperation async;

	// Use this for initialization
	
	void Start () {
		StartCoroutine (LoadLevel ());
	}

	void Update () {
		if (async != null) {
			if (ProgressBar == null) {
				ProgressBar = GameObject.Find ("ProgressBarFill").GetComponent<Image> ();
			} else {
				ProgressBar.fillAmount = async.progress;
			}
		}

	}

	IEnumerator LoadLevel() {
		
		async = Application.LoadLevelAsync( "HomeScene" );
		yield return async;
	}
}
