/*
 * Lets a second player join once: on the first frame Space is held, it sets a flag and spawns the
 * player-two prefab through PlayerInput.Instantiate.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerManager : MonoBehaviour
{
    [SerializeField]
    private GameObject _player2Prefab;
    private bool _hasPlayerTwoJoined;

    // Update is called once per frame
    void Update()
    {
        if (!_hasPlayerTwoJoined)
        {
            if (Input.GetKey(KeyCode.Space))
            {
                _hasPlayerTwoJoined = true;
                PlayerInput.Instantiate(_player2Prefab);
            }
        }
    }
}
