using UnityEngine;

/// <summary>
/// Marks the ball (tagged Challenge_Data.TAG_BALL, with a Rigidbody2D kinematic until it is released).
/// </summary>
public class Challenge_Ball : MonoBehaviour
{
}
