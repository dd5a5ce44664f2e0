using UnityEngine;

/// <summary>
/// Camera rotation around the face; the free mode sets which angles it may turn and clamp.
/// </summary>
public class RotateFace : MonoBehaviour
{
	public bool canRotateXAngle;
	public bool canClampYAngle;
}
