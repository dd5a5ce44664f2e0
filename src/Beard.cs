/*
 * Holds a beard's style type and color as data set on a GameObject.
 */
using UnityEngine;

public class Beard : MonoBehaviour
{
    public BeardType type;
    public BeardColor color;
}
