using UnityEngine;

/// <summary>
/// Component with no members; LevelScript holds a field of it.
/// </summary>
public class Timer : MonoBehaviour
{
}
