using UnityEngine;

/// <summary>
/// Object that holds all information about broken ship items
/// that the player must fix before shloop returns to Perseid
/// </summary>
[CreateAssetMenu(fileName = "Data", menuName = "Scriptable Objects/Broken Items", order = 2)]
public class BrokenItemsSO : ScriptableObject
{
    /// <summary>
    /// Tag of the item
    /// Needed to compare it to the item
    /// given by the player
    /// </summary>
    public string itemName;

    /// <summary>
    /// Sprite of the broken item
    /// Used in the UI
    /// </summary>
    public Sprite sprite;
}
