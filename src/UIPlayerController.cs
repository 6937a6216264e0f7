using UnityEngine;

/// <summary>
/// Shows the right player's UI once a second player joins
/// </summary>
public class UIPlayerController : MonoBehaviour
{
    [SerializeField] private GameObject _rightPlayer;

    private void Start()
    {
        GameManage.instance.EventPlayerJoined += PlayerJoined;
    }

    private void PlayerJoined()
    {
        _rightPlayer.SetActive(true);
    }
}
