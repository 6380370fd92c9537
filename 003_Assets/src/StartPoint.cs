using UnityEngine;

/// <summary>
/// Marks where a level's character is spawned and where a race's progress starts.
/// </summary>
public class StartPoint : MonoBehaviour
{
}
