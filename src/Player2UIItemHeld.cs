/*
 * Passes the held-item image updates to the base class only when they are tagged "Player 2"; calls
 * for other players are ignored.
 */
using UnityEngine;

/// <summary>
/// Inherits from UIItemHeld
/// For Player 2
/// </summary>
public class Player2UIItemHeld : UIItemHeld
{
    protected override void SetImage(string text, string player)
    {
        if (player == "Player 2")
        {
            base.SetImage(text, player);
        }
    }

    protected override void ResetImage(string player)
    {
        if (player == "Player 2")
        {
            base.ResetImage(player);
        }
    }
}
