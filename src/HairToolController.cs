using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hair-cut task of the free mode: holds its tool buttons and counts the short hairs to cut.
/// </summary>
public class HairToolController : MonoBehaviour
{
	public List<GameObject> uiTools;
	public GameObject allShortHairParent;
	public int totalShortHair;

	public void Countinghair()
	{
		totalShortHair = allShortHairParent.transform.childCount;
	}
}
