/*
 * Moves a player's Rigidbody2D from Input System movement input, but only during a round. Start
 * subscribes to GameManage's round start and end events, which toggle _hasGameStarted. OnMovement
 * stores the input vector only while that flag is set. FixedUpdate turns the stored axes into a
 * physics move each step and passes the velocity to the child renderer to choose a facing.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class IsometricPlayerMovementController : MonoBehaviour
{
    [SerializeField]
    private float movementSpeed;

	private IsometricCharacterRenderer isoRenderer;
	private Rigidbody2D rbody;


    private float _xAxis;
    private float _yAxis;

    [SerializeField]
    private bool _hasGameStarted;

    void Awake()
    {
        rbody = GetComponent<Rigidbody2D>();
        isoRenderer = GetComponentInChildren<IsometricCharacterRenderer>();
    }

    void Start()
    {
        // Relies on GameManage.instance, which is set in that object's Awake.
        GameManage.instance.EventInitializeRound += ActivateMovement;
        GameManage.instance.EventEndRound += DeactivateMovement;
    }

    // Fixed update is called in sync with physics
    private void FixedUpdate()
	{
        // Calculate movement.
        Vector2 position = rbody.position;

        // Clamping stops diagonals from moving faster: (1,1), length 1.414, becomes about
        // (0.707,0.707) before scaling by speed.
        Vector2 direction = Vector2.ClampMagnitude(new Vector2(_xAxis, _yAxis), 1f) * movementSpeed;
        
        // E.g. speed 3 and fixedDeltaTime 0.02 give 0.06 units per step at full input.
        Vector2 newPosition = position + direction * Time.fixedDeltaTime;

        // Set the new player direction
        isoRenderer.SetDirection(direction);

        rbody.MovePosition(newPosition);
	}

    private void ActivateMovement()
    {
        _hasGameStarted = true;
    }

    private void DeactivateMovement()
    {
        _hasGameStarted = false;
        // Input is ignored once the flag is false, so the axes are cleared here or the last input
        // would keep moving the player.
        _xAxis = 0f;
        _yAxis = 0f;
    }

    /// <summary>
    /// Receives the Movement action through PlayerInput's message callbacks, named On plus the
    /// action name.
    /// </summary>
    void OnMovement(InputValue value)
    {
        if (_hasGameStarted)
        {
            _xAxis = value.Get<Vector2>().x;
            _yAxis = value.Get<Vector2>().y;
        }
    }
}
