/*
 * Shows one tool button as locked or unlocked from a PlayerPrefs flag keyed by the tool's enum
 * name, and refreshes it when GameManager announces a purchase. A click opens the buy popup or
 * selects the tool.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ToolDetails : MonoBehaviour
{
	public Utility.Tool toolName;
	public bool isUnlocked;
	public GameObject lockObj;

	void OnEnable()
	{
		Set(toolName.ToString());
		GameManager.instance.OnCompletePurchaseTool += Set;
	}

	void OnDisable()
	{
		GameManager.instance.OnCompletePurchaseTool -= Set;
	}

	public void OnClick()
	{
		SoundController.instance.ButtonClickAudio();
		if (!isUnlocked)
		{
			GameManager.instance.ShowBuyPopUp((int) toolName);
		}
		else
		{
			GameManager.instance.SelectTool((int) toolName);
			GameManager.instance.AllUitoolsDeactivate();
			// This comes after the GameManager calls, so this button ends up non-interactable
			// whatever they reset.
			GetComponent<Button>().interactable = false;
		}

		if (TutorialController.instance != null)
		{
			TutorialController.instance.TaskTutorials();
		}
	}

	void Set(string toolName)
	{
		// The purchase event reaches every button, so only the button whose tool name matches
		// reloads its flag.
		if (toolName == this.toolName.ToString())
		{
			isUnlocked = Convert.ToBoolean(PlayerPrefs.GetInt( toolName, 0));
			if (lockObj != null)
			{
				lockObj.SetActive(!isUnlocked);
			}
		}
	}
}
