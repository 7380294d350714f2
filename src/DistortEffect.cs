using UnityEngine;

/// <summary>
/// The Main Camera's distortion: the camera's renderer hands DistortStrength to its material.
/// </summary>
public class DistortEffect : MonoBehaviour {
	public float DistortStrength;
}
