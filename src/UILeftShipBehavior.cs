/*
 * Passes each ship UI event to the base handlers only when the spawn point is "Right SP". This
 * container therefore shows just the ship docked there, and events for other spawn points are
 * ignored.
 */
using UnityEngine;

/// <summary>
/// Inherits from UIShipBehavior
/// Only reacts to ships at the "Right SP" spawn point
/// </summary>
public class UILeftShipBehavior : UIShipBehavior
{
    protected override void SetShipIcon(Sprite sprite, string spawnPoint)
    {
        if (spawnPoint == "Right SP")
        {
            base.SetShipIcon(sprite, spawnPoint);
        }
    }

    /// <summary>
    /// The number picks a slot in the base item image array, so it must be a valid index there.
    /// </summary>
    protected override void SetItems(Sprite sprite, int number, string spawnPoint)
    {
        if (spawnPoint == "Right SP")
        {
            base.SetItems(sprite, number, spawnPoint);
        }
    }

    protected override void FixShipIcon(string spawnPoint, int number)
    {
        if (spawnPoint == "Right SP")
        {
            base.FixShipIcon(spawnPoint, number);
        }
    }

    protected override void ResetUI(string spawnPoint)
    {
        if (spawnPoint == "Right SP")
        {
            base.ResetUI(spawnPoint);
        }
    }
}
