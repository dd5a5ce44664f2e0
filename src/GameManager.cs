using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game play scene: the tools and their buttons, the buy pop-ups, the Done button, the cuttable
/// pieces, and the pointer that drives the current tool.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance;
	public event Action<string> OnCompletePurchaseTool;

	// One entry per Utility.Tool, in its order.
	public List<Tools> allTools;
	public List<Button> allUiTools;
	public List<GameObject> buyPopUps;

	public Transform beardParent;
	public List<BeardDetails> allBeardDetails = new List<BeardDetails>();
	public Transform popUpParent;
	public GameObject cameraPosition;
	public Button doneButton;
	Tools currentTool;

	void Awake()
	{
		instance = this;
	}

	public int TotalCoin
	{
		get { return PlayerPrefs.GetInt(Utility.COIN, 0); }
		set { PlayerPrefs.SetInt(Utility.COIN, value); }
	}

	/// <summary>
	/// Pointer down selects the current tool, holding it shaves, release lets it go.
	/// </summary>
	void Update()
	{
		if (currentTool == null)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			currentTool.IsSelected = true;
		}
		else if (Input.GetMouseButton(0))
		{
			currentTool.Shaving();
		}
		if (Input.GetMouseButtonUp(0))
		{
			currentTool.OnDeselect();
		}
	}

	public void BuyTool(string toolName)
	{
		if (OnCompletePurchaseTool != null)
		{
			OnCompletePurchaseTool(toolName);
		}
	}

	/// <summary>
	/// Lists the children of beardParent that carry a Beard or a Hair, by name and type.
	/// </summary>
	public void GetAllBeardDetails()
	{
		allBeardDetails.Clear();
		for (int i = 0; i < beardParent.childCount; i++)
		{
			GameObject piece = beardParent.GetChild(i).gameObject;
			Beard beard = piece.GetComponent<Beard>();
			Hair hair = piece.GetComponent<Hair>();
			if (beard != null || hair != null)
			{
				allBeardDetails.Add(new BeardDetails { name = piece.name, type = beard != null ? beard.type : hair.type });
			}
		}
	}

	/// <summary>
	/// Pauses the game under the buy pop-up of that tool; ShopItem sets time running again.
	/// </summary>
	public void ShowBuyPopUp(int tool)
	{
		popUpParent.gameObject.SetActive(true);
		Time.timeScale = 0;
		Instantiate(buyPopUps[tool], popUpParent);
	}

	public void SelectTool(int tool)
	{
		for (int i = 0; i < allTools.Count; i++)
		{
			allTools[i].gameObject.SetActive(i == tool);
		}
		currentTool = allTools[tool];
	}

	/// <summary>
	/// Makes every tool button clickable again; the button just clicked then marks itself.
	/// </summary>
	public void AllUitoolsDeactivate()
	{
		foreach (Button button in allUiTools)
		{
			button.interactable = true;
		}
	}

	public void CanClickDoneButton()
	{
		doneButton.interactable = true;
	}
}
