/*
 * Shows a level button as locked or unlocked from a saved flag keyed by the object's name, and on
 * click passes that name, parsed as a level number, to LevelController.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TouchScript.Gestures;

public class Level : MonoBehaviour
{
	public GameObject lockObj;
	public GameObject unlockObj;
	public bool isUnlocked;

	void Start ()
	{
		isUnlocked = Convert.ToBoolean(PlayerPrefs.GetInt (Utility.LEVEL_NUMBER + gameObject.name, 0));
		lockObj.SetActive (!isUnlocked);
		unlockObj.SetActive(isUnlocked);
	}

	public void OnClick()
	{
		SoundController.instance.ButtonClickAudio ();
			int i = int.Parse(gameObject.name);
			LevelController.instance.LevelButtonClicked(i);
	}
}
