/*
 * Player-two movement controller that raises GameManage's player-joined event whenever its object
 * is enabled.
 */
using UnityEngine;

public class Player2CharacterBehavior : IsometricPlayerMovementController
{
    private void OnEnable()
    {
        GameManage.instance.PlayerJoined();
    }
}
