/*
 * Tags a hair object with its style, reusing the same BeardType enum as beards.
 */
using UnityEngine;

public class Hair : MonoBehaviour
{
	public BeardType type;
}
