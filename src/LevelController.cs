using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton holding every level's objective and the one being played.
/// </summary>
public class LevelController : MonoBehaviour
{
	public static LevelController instance;
	public int taskCounter;
	public List<LevelObjective> allLevelObjective;
	public LevelObjective currentLevelObjective;
	public Task currentTask;
	public bool freemode;

	void Awake()
	{
		// One instance lives across scenes; a duplicate is destroyed.
		if (instance != null && instance != this) Destroy(gameObject);
		else { instance = this; DontDestroyOnLoad(gameObject); }
	}

	/// <summary>
	/// Starts a normal level: a copy of its objective (index is one-based) and its first task, then
	/// the animation scene, which moves on to the task.
	/// </summary>
	public void LevelButtonClicked(int index)
	{
		SoundController.instance.BackgroundMusicPlay();
		currentLevelObjective = LevelForFreeMode.DeepCopy(allLevelObjective[index - 1]);
		currentTask = currentLevelObjective.allTask[0];
		freemode = false;
		Utility.GAME_PLAY = "GamePlay";
		SceneManagement.instance.LoadScene(Utility.ANIMATION);
	}
}
