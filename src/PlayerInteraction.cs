using UnityEngine;

/// <summary>
/// Put on player game object
/// Parent class for player interaction with chest and ship
/// </summary>
public class PlayerInteraction : MonoBehaviour
{
    //---------------------------VARS---------------------------//
    protected string _currentItem; // Item held by player

    //---------------------------PROPERTIES---------------------------//
    /// <summary>
    /// Getter and setter for Current Item
    /// </summary>
    public string CurrentItem
    {
        get { return _currentItem; }
        set { _currentItem = value; }
    }
    //---------------------------END OF PROPERTIES---------------------------//
}
