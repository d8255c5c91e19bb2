using UnityEngine;

/// <summary>
/// The type of Character.defence.
/// </summary>
public class Defence : MonoBehaviour
{
}
