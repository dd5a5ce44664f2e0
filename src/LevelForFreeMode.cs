/*
 * Runs the free-mode button. Free mode counts as unlocked once bought for 1000 coins or once the
 * level key ending in 20 is set. When it is unlocked, a click picks a random level, deep-copies
 * its objective into LevelController and loads the free-mode scene. When it is locked, a click
 * opens the purchase canvas, whose buttons call UnlockNow or KeepPlaying.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using TouchScript.Gestures;

public class LevelForFreeMode : MonoBehaviour
{
	public GameObject lockObj;
	public GameObject unlockObj;
	public static LevelForFreeMode instance;
	public bool isUnlocked;

	void Start()
	{
		isUnlocked = Convert.ToBoolean(PlayerPrefs.GetInt(Utility.FREE_MODE, 0)) || Convert.ToBoolean(PlayerPrefs.GetInt(Utility.LEVEL_NUMBER + "20", 0));
		lockObj.SetActive(!isUnlocked);
	}

	int randomLevel;

	public void OnClick()
	{
		SoundController.instance.ButtonClickAudio();
		Debug.Log("jmfljslfej");
		if (isUnlocked)
		{
			// The integer Range excludes its upper bound, so this yields 6 to 19, and
			// LevelButtonClicked then subtracts one, reading entries 5 to 18.
			randomLevel = UnityEngine.Random.Range(6, 20);
			LevelButtonClicked(randomLevel);
		}
		else
		{
			freeModeCanvas.SetActive(true);
		}

	}

	public void LevelButtonClicked(int index)
	{
		SoundController.instance.BackgroundMusicPlay();

		// Working on a copy leaves the template objective in allLevelObjective unchanged while its
		// tasks are played.
		LevelController.instance.currentLevelObjective = DeepCopy(LevelController.instance.allLevelObjective[index - 1]);
		LevelController.instance.currentTask = LevelController.instance.currentLevelObjective.allTask[0];
		SceneManagement.instance.LoadScene(Utility.FREE_MODE);
		LevelController.instance.freemode = true;
		Utility.GAME_PLAY = Utility.FREE_MODE;
	}

	public static T DeepCopy<T>(T item)
	{
		// Round-trips the object through BinaryFormatter, so every type in its graph must be
		// marked serializable or Serialize throws.
		BinaryFormatter formatter = new BinaryFormatter();
		MemoryStream stream = new MemoryStream();
		formatter.Serialize(stream, item);
		stream.Seek(0, SeekOrigin.Begin);
		T result = (T)formatter.Deserialize(stream);
		stream.Close();
		return result;
	}
	public GameObject freeModeCanvas, notEnoughCoinPanel, LevelSelectionCanvas;
	public void UnlockNow()
	{
		if (LevelSelectionCanvas.GetComponent<LevelSelection>().TotalCoin >= 1000)
		{
			isUnlocked = true;
			lockObj.SetActive(!isUnlocked);
			LevelSelectionCanvas.GetComponent<LevelSelection>().TotalCoin -= 1000;

			// The saved flag is what Start checks, so the unlock survives a reload.
			PlayerPrefs.SetInt(Utility.FREE_MODE, 1);
			freeModeCanvas.SetActive(false);
		}
		else
		{
			notEnoughCoinPanel.SetActive(true);
		}
	}

	public void KeepPlaying()
	{
		freeModeCanvas.SetActive(false);
	}
}
