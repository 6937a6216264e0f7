using UnityEngine;

/// <summary>
/// Put on the player game object
/// Handles interaction with the ship
/// </summary>
public class PlayerShipInteraction : PlayerInteraction
{
    //---------------------------VARS---------------------------//
    private GameObject _nearestShip;
    //---------------------------END OF VARS---------------------------//

    //---------------------------UNITY FUNCS---------------------------//
    /// <summary>
    /// Add listener at the start of the game
    /// </summary>
    private void Start()
    {
        UIManger.instance.EventPlayerItemGet += SetItem;
    }
    /// <summary>
    /// Assigns the ship game object if the player is nearby
    /// </summary>
    /// <param name="col"></param>
    private void OnTriggerEnter2D(Collider2D col) // Check if player is close to the ship
    {
        if (col.CompareTag("Ship"))
        {
            _nearestShip = col.gameObject;
        }
    }
    /// <summary>
    /// Remove ship game object when player goes out of range
    /// </summary>
    /// <param name="col"></param>
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("Ship"))
        {
            _nearestShip = null;
        }
    }
    //---------------------------END OF UNITY FUNCS---------------------------//

    //---------------------------FUNCTIONS---------------------------//
    /// <summary>
    /// Gives item to ship if requirements are met and destroys the ship
    /// </summary>
    private void OnInteract()
    {
        if (_nearestShip != null) // Check if the player is in vicinity of the ship
        {
            _nearestShip.GetComponent<ShipBehavior>().FixItem(_currentItem, this.gameObject.tag); // Gives item to correct ship
            _currentItem = null; // Removes item from player
            this.GetComponent<PlayerCrateInteraction>().CurrentItem = null; // Removes item from player in the Chest Interaction script
        }
    }
    /// <summary>
    /// Sets the item requested by the ship
    /// </summary>
    /// <param name="item">item in string</param>
    /// <param name="player">player in string</param>
    protected virtual void SetItem(string item, string player) // Sets the item requested by the ship
    {
        _currentItem = item;
    }
    //---------------------------END OF FUNCTIONS---------------------------//
}
