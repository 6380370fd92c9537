using UnityEngine;

/// <summary>
/// Marks the end of a race; progress runs from the StartPoint to here.
/// </summary>
public class FinishPoint : MonoBehaviour
{
}
