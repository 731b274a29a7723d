using UnityEngine;

/// <summary>
/// The player. isEating is true while the player eats a corpse.
/// </summary>
public class FPSController : MonoBehaviour
{
    public static bool isEating;
}
