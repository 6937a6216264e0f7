/*
 * Passes the held-item image updates to the base class only when they are tagged "Player 1"; calls
 * for other players are ignored.
 */
using UnityEngine;

/// <summary>
/// Inherits from UIItemHeld
/// For Player 1
/// </summary>
public class Player1UIItemHeld : UIItemHeld
{
    protected override void SetImage(string text, string player)
    {
        if (player == "Player 1")
        {
            base.SetImage(text, player);
        }
    }

    protected override void ResetImage(string player)
    {
        if (player == "Player 1")
        {
            base.ResetImage(player);
        }
    }
}
