using UnityEngine;

/// <summary>
/// The round's objective; the game-over flow rewards the player when it is completed.
/// </summary>
public class ObjectiveManager : MonoBehaviour
{
    public bool isObjectiveCompleted;
}
