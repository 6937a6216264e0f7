using UnityEngine;

/// <summary>
/// Pulses the button scale back and forth
/// </summary>
public class GoButtonTween : MonoBehaviour
{
    private void Start()
    {
        LeanTween.scale(this.gameObject, new Vector3(2f, 10f, 2f), 1.5f).setEaseInQuad().setLoopPingPong();
    }
}
