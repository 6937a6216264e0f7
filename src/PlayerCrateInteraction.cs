using UnityEngine;

/// <summary>
/// Put on the player game object
/// Handles interaction with crate
/// </summary>
public class PlayerCrateInteraction : PlayerInteraction
{
    // //---------------------------VARS---------------------------//
    protected GameObject _activeCrate; // The crate that the player is currently interacting with
    protected GameObject _nearestCrate; // The crate that is closest to the player (prep for interaction)
    // //---------------------------END OF VARS---------------------------//

    // //---------------------------UNITY FUNCS---------------------------//
    /// <summary>
    /// Nullify variables when game starts
    /// </summary>
    private void Start()
    {
        _activeCrate = null;
        _nearestCrate = null;
    }
    /// <summary>
    /// Assign crate to variable when player is in vicinity
    /// </summary>
    /// <param name="col">collision object</param>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Crate"))
        {
            _nearestCrate = col.gameObject;
        }
    }
    /// <summary>
    /// Remove crate when player exits the vicinity of the crate
    /// </summary>
    /// <param name="col">collision object</param>
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("Crate"))
        {
            if (col.gameObject == _activeCrate)
            {
                _activeCrate = null;
            }
            if (col.gameObject == _nearestCrate)
            {
                _nearestCrate = null;
            }
        }
    }
    // //---------------------------END OF UNITY FUNCS---------------------------//

    // //---------------------------FUNCTIONS---------------------------//
    /// <summary>
    /// Called from the PlayerInput with event type Button Input
    /// Set crate to active if player selected the crate, sends information to crate logic of how the player selected it
    /// </summary>
    private void OnInteract()
    {
        if (_nearestCrate != null)
        {
            _activeCrate = _nearestCrate;
            _activeCrate.GetComponent<CrateBehavior>().PlayerSelect(this.gameObject);
        }
    }
    /// <summary>
    /// Called from the Player Input with event type Button Input
    /// Sends signal to verify if pressed button is the right button
    /// </summary>
    private void OnDpadUp()
    {
        if (_activeCrate != null)
        {
            _activeCrate.GetComponent<CrateBehavior>().CheckPressedButton("Up");
        }
    }
    /// <summary>
    /// Called from the Player Input with event type Button Input
    /// Sends signal to verify if pressed button is the right button
    /// </summary>
    private void OnDpadDown()
    {
        if (_activeCrate != null)
        {
            _activeCrate.GetComponent<CrateBehavior>().CheckPressedButton("Down");
        }
    }
    /// <summary>
    /// Called from the Player Input with event type Button Input
    /// Sends signal to verify if pressed button is the right button
    /// </summary>
    private void OnDpadLeft()
    {
        if (_activeCrate != null)
        {
            _activeCrate.GetComponent<CrateBehavior>().CheckPressedButton("Left");
        }
    }
    /// <summary>
    /// Called from the Player Input with event type Button Input
    /// Sends signal to verify if pressed button is the right button
    /// </summary>
    private void OnDpadRight()
    {
        if (_activeCrate != null)
        {
            _activeCrate.GetComponent<CrateBehavior>().CheckPressedButton("Right");
        }
    }
    /// <summary>
    /// Set item passed from crate
    /// </summary>
    /// <param name="item">Item from chest</param>
    /// <param name="player">Player tag</param>
    public virtual void SetActiveItem(string item, string player)
    {
        _currentItem = item;
        UIManger.instance.ItemGet(item, this.gameObject.tag); // Passes the information to UI Manager so it can display the item sprite
    }
    // //---------------------------END OF FUNCTIONS---------------------------//
}
