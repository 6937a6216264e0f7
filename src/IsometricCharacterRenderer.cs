using UnityEngine;

/// <summary>
/// Put on the player's sprite child
/// Turns the character to face one of eight directions from its movement
/// </summary>
public class IsometricCharacterRenderer : MonoBehaviour
{
    /// <summary>
    /// One sprite per direction, counter-clockwise from east: E, NE, N, NW, W, SW, S, SE
    /// </summary>
    [SerializeField] private Sprite[] _directionSprites = new Sprite[8];

    /// <summary>
    /// Shows the sprite of the direction nearest the vector's angle
    /// A zero vector keeps the last facing
    /// </summary>
    /// <param name="direction">movement vector from IsometricPlayerMovementController</param>
    public void SetDirection(Vector2 direction)
    {
        if (direction.magnitude < 0.01f)
        {
            return;
        }

        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        int index = (Mathf.RoundToInt(angle / 45f) + 8) % 8;
        GetComponent<SpriteRenderer>().sprite = _directionSprites[index];
    }
}
