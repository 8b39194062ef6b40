using UnityEngine;

/// <summary>
/// Common base of the game's MonoBehaviours.
/// </summary>
public class Base : MonoBehaviour
{
}
