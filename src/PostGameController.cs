using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;

/// <summary>
/// Located on Canvas_PostGameController
/// Controls what the user sees after the game has ended
/// </summary>
public class PostGameController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
