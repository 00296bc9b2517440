using UnityEngine;

/// <summary>
/// Marks a pin that a rope's line can run to. Has no members.
/// </summary>
public class Weight : MonoBehaviour {

}
