using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tutorial: one hint per step; it goes away after its last step.
/// </summary>
public class TutorialController : MonoBehaviour
{
	public static TutorialController instance;
	public int tutorialstep;
	public List<GameObject> stepHints;

	void Awake()
	{
		instance = this;
	}

	public void TaskTutorials()
	{
		stepHints[tutorialstep].SetActive(false);
		tutorialstep++;
		if (tutorialstep < stepHints.Count)
		{
			stepHints[tutorialstep].SetActive(true);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
