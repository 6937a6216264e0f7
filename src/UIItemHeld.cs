using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Put on the player image to display which item they are currently holding
/// </summary>
public class UIItemHeld : MonoBehaviour
{
    /// <summary>
    /// The SOs that holds all the items. Contains the name and sprite
    /// </summary>
    [SerializeField] private List<BrokenItemsSO> _brokenSOList = new List<BrokenItemsSO>();

    /// <summary>
    /// The image when the player is holding nothing
    /// </summary>
    [SerializeField] private Sprite _emptyFrame;

    /// <summary>
    /// Subscribes to the UI Manager events when the game starts
    /// EventPlayerItemGet passes the item name from CrateBehavior
    /// EventResetUI is raised when the player gives the item away
    /// </summary>
    private void Start()
    {
        UIManger.instance.EventPlayerItemGet += SetImage;
        UIManger.instance.EventResetUI += ResetImage;
    }

    /// <summary>
    /// Loops through the item SO array and sets the image to the image passed from the Crate Chest when the players chest interactions are opened
    /// OVERRIDDEN IN CHILD CLASSES. Distrubutes work load by ensuring one player has one UIItemHeld. 
    /// </summary>
    /// <param name="text">Passed from the crate: The name of the item</param>
    /// <param name="player">Use Tag. Chest contains a player variable with that player's tags</param>
    protected virtual void SetImage(string text, string player)
    {
        // Loops through SO array and finds a matching item name
        // from the crate's item and replaces the idle image with
        // the item sprite
        for (int i = 0; i < _brokenSOList.Count; i++)
        {
            if (_brokenSOList[i].itemName == text)
            {
                GetComponent<Image>().sprite = _brokenSOList[i].sprite;
            }
        }
    }

    /// <summary>
    /// Called when the item has been given to the ship
    /// Sets the image of the item to the "Empty" image
    /// OVERRIDDEN IN CHILD CLASSES. Distrubutes work load by ensuring one player has one UIItemHeld.
    /// </summary>
    /// <param name="player">Invoke to ensure only the right player's item needs to be removed.</param>
    protected virtual void ResetImage(string player)
    {
        GetComponent<Image>().sprite = _emptyFrame;
    }
}
