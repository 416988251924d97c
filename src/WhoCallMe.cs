using UnityEngine;

/// <summary>
/// Holds what a button stands for, set on it in the scene: the item a confirm button confirms, or
/// the scene a scene button loads.
/// </summary>
public class WhoCallMe : MonoBehaviour
{
    public string who;
}
