using UnityEngine;

/// <summary>
/// Object that holds all information about a ship
/// All ships use this similar data structure to, in the future,
/// be able to alter ship data in one script and have them affect
/// the others
/// </summary>
[CreateAssetMenu(fileName = "Data", menuName = "Scriptable Objects/Ship", order = 1)]
public class ShipSO : ScriptableObject
{
    /// <summary>
    /// Name of the ship. 
    /// Used to check what ship the player
    /// will interact with for each customer.
    /// </summary>
    public string shipName;

    /// <summary>
    /// Color of the ship
    /// </summary>
    public string color;

    /// <summary>
    /// Sprite of the ship
    /// </summary>
    public Sprite sprite;
}
