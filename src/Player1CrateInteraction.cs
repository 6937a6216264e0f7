using UnityEngine;

/// <summary>
/// Inherits from Player Crate Interactions
/// For Player 1 
/// </summary>
public class Player1CrateInteraction : PlayerCrateInteraction
{
    /// <summary>
    /// Sets the item that is passed from the crate
    /// Implements polymorphism
    /// </summary>
    /// <param name="item">item from crate in a string</param>
    /// <param name="player">player name from crate in a string</param>
    public override void SetActiveItem(string item, string player) // Sets the item held from the crate
    {
        if (player == "Player 1") // Filters out which chest is allowed to be picked up by the character
        {
            base.SetActiveItem(item, player); // Sets the item Player 1 is holding
        }
    }
}
