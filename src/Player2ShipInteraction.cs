using UnityEngine;

/// <summary>
/// Inherits from PlayerShipInteraction
/// </summary>
public class Player2ShipInteraction : PlayerShipInteraction
{
    protected override void SetItem(string item, string player) // Sets the item requested by the ship
    {
        if (player.Equals(this.gameObject.tag) == true)
        {
            base.SetItem(item, player);
        }
    }
}
