using UnityEngine;

/// <summary>
/// Marks the scene's ad object; the scripts look it up with FindObjectOfType and the ad calls go through ConsoliGSSUtills.
/// </summary>
public class AdsController : MonoBehaviour {
}
