using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Singleton through which every script changes scene.
/// </summary>
public class SceneManagement : MonoBehaviour
{
	public static SceneManagement instance;

	void Awake()
	{
		// One instance lives across scenes; a duplicate is destroyed.
		if (instance != null && instance != this) Destroy(gameObject);
		else { instance = this; DontDestroyOnLoad(gameObject); }
	}

	public void LoadScene(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
	}

	/// <summary>
	/// The shop opens over game play, which stays loaded beneath it.
	/// </summary>
	public void LoadShopSceneFromGamePlay(string sceneName)
	{
		SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
	}
}
