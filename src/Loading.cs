/*
 * Animates a "LOADING" label and, after timeToLoadScene seconds, starts an async scene load. A
 * stored value of 2 selects Splash; any other value, including an unset key (read as 0), selects
 * Playground.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
public class Loading : MonoBehaviour {
	public Text loadingText;
	public float timeToLoadScene = 3f;
	IEnumerator Start (){
		StartCoroutine (LoadingTextAnim());
		yield return new WaitForSeconds (timeToLoadScene);
		if (PlayerPrefs.GetInt ("GetPlayerComboCar") == 2) {
			SceneManager.LoadSceneAsync ("Splash");

		} else {
			SceneManager.LoadSceneAsync ("Playground");

		}
	}
	/// <summary>
	/// Adds one dot every half second up to three, then clears the label and restarts itself.
	/// </summary>
	IEnumerator LoadingTextAnim(){
		loadingText.text = "LOADING";
		for (int i = 0; i < 3; i++) {
			loadingText.text +=  ".";
			yield return  new WaitForSeconds (0.5f);
		}
		loadingText.text = string.Empty;
		StartCoroutine (LoadingTextAnim());
	}
}
