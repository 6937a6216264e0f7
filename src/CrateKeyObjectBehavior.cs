/*
 * Draws one key of a crate combo. SetSprite shows the plain arrow for a direction name.
 * CorrectInput shows the highlighted arrow, plays a tinker sound and nudges the key down and back.
 * Both map Up, Down, Left and Right to indexes 0 to 3, so the inspector sprite lists must be
 * filled in that order. An unknown name leaves SetSprite's sprite unchanged; CorrectInput only
 * logs it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;

public class CrateKeyObjectBehavior : MonoBehaviour
{
    [SerializeField]
    private Sprite[] _keySprite= new Sprite[4];
    [SerializeField]
    [Space(10)]
    private List<Sprite> _keyCorrectSprite= new List<Sprite>(4);
    [Space(10)]
    [SerializeField]
    private float _tweenTime;

    private void ButtonPressTween()
    {
        // Moves to 0.1 below the current world Y and, with one ping-pong loop, returns once; the
        // start height is read when the call is made.
        LeanTween.moveY(gameObject, gameObject.transform.position.y - 0.1f, _tweenTime).setLoopPingPong(1);
    }

    public void SetSprite(string direction)
    {
        switch(direction)
        {
            case "Up":
                GetComponent<SpriteRenderer>().sprite = _keySprite[0];
                break;

            case "Down":
                GetComponent<SpriteRenderer>().sprite = _keySprite[1];
                break;

            case "Left":
                GetComponent<SpriteRenderer>().sprite = _keySprite[2];
                break;

            case "Right":
                GetComponent<SpriteRenderer>().sprite = _keySprite[3];
                break;
        }
    }

    public void CorrectInput(string input)
    {
        // The tween runs before the switch, so even an unmatched input moves the key.
        ButtonPressTween();
        switch(input)
        {
            case "Up":
                GetComponent<SpriteRenderer>().sprite = _keyCorrectSprite[0];
                AudioManager.instance.Tinker();
                break;

            case "Down":
                GetComponent<SpriteRenderer>().sprite = _keyCorrectSprite[1];
                AudioManager.instance.Tinker();
                break;

            case "Left":
                GetComponent<SpriteRenderer>().sprite = _keyCorrectSprite[2];
                AudioManager.instance.Tinker();
                break;

            case "Right":
                GetComponent<SpriteRenderer>().sprite = _keyCorrectSprite[3];
                AudioManager.instance.Tinker();
                break;

            default:
                Debug.Log("Default");
                break;
        }
    }
}
