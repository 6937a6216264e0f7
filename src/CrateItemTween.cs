/*
 * Bobs the object from Start by tweening its local Y toward _tweenDistance (an absolute target,
 * not an offset) and back forever, shaped by _tweenEase.
 */
using UnityEngine;

public class CrateItemTween : MonoBehaviour
{
    [SerializeField]
    private float _tweenDistance;
    [SerializeField]
    private float _tweenDuration;
    [SerializeField]
    private AnimationCurve _tweenEase;

    private void Start()
    {
        LeanTween.moveLocalY(gameObject, _tweenDistance, _tweenDuration).setLoopPingPong().setEase(_tweenEase);
    }
}
