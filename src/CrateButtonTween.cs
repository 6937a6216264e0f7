/*
 * Flashes a button icon while its object is active. A coroutine started in OnEnable shows the
 * second sprite after _tweenDelay, the first after another, then waits again and starts itself
 * anew. OnDisable stops it, so re-enabling begins a fresh cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrateButtonTween : MonoBehaviour
{
    [SerializeField]
    private Sprite[] _buttonSprite = new Sprite[2];
    [SerializeField]
    private float _tweenDelay;

    private void OnEnable()
    {
        StartCoroutine(ButtonIconTween());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator ButtonIconTween()
    {
        yield return new WaitForSeconds(_tweenDelay);
        gameObject.GetComponent<SpriteRenderer>().sprite = _buttonSprite[1];
        yield return new WaitForSeconds(_tweenDelay);
        gameObject.GetComponent<SpriteRenderer>().sprite = _buttonSprite[0];
        yield return new WaitForSeconds(_tweenDelay);
        StartCoroutine(ButtonIconTween());
    }
}
