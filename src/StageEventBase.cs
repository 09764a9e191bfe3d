using UnityEngine;

/// <summary>
/// Base of the stage pieces' moving parts; isStop holds them still.
/// </summary>
public class StageEventBase : MonoBehaviour
{
	public bool isStop;
}
