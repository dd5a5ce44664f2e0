using UnityEngine;

/// <summary>
/// The tool list's scroll view; the free mode sets how many tool buttons it holds.
/// </summary>
public class ScrollController : MonoBehaviour
{
	public int noOfItems;
}
