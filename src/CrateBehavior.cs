/*
 * Runs a crate's key-combo minigame. Trigger callbacks track which players stand on the crate.
 * PlayerSelect claims it for one player, shuffles the four direction names and shows them on the
 * prompt's children. Each CheckPressedButton call compares one input against the next expected
 * direction, with _buttonCounter as the shared progress index. A wrong key resets progress, while
 * finishing all four hands _crateItem to the active player and frees the crate; everything is also
 * reset once both players have left.
 */
using System;
using UnityEngine;

public class CrateBehavior : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _keyGO = new GameObject[4];

    [SerializeField]
    private string _crateItem;
    /// <summary>
    /// Shuffled in place on each claim, so each shuffle starts from the previous order rather than
    /// this initial one.
    /// </summary>
    private string[] _keyCombo = { "Up", "Down", "Left", "Right"};

    [SerializeField]
    private GameObject _keyInteractPrompt;
    [SerializeField]
    private GameObject _keyObjectPrompt;

    [SerializeField]
    private GameObject _activePlayer; 

    private GameObject _p1;
    private GameObject _p2;

    private int _buttonCounter;

    /// <summary>
    /// OnTriggerStay2D keeps switching the interact prompt on, so Update hides it again each frame
    /// while a player holds the crate.
    /// </summary>
    private void Update()
    {
        if(_activePlayer != null)
        {
            _keyInteractPrompt.SetActive(false);
        }
    }

    private void OnTriggerStay2D(Collider2D col) // trigger enabled when player is standing on crate
    {
        // Each player is stored separately so the exit handler can tell whether someone is still
        // standing on the crate.
        if(col.CompareTag("Player 1"))
        {
            _keyInteractPrompt.SetActive(true);
            _p1 = col.gameObject;
        }

        if (col.CompareTag("Player 2"))
        {
            _keyInteractPrompt.SetActive(true);
            _p2 = col.gameObject;
        }
    }

    private void OnTriggerExit2D(Collider2D col)// trigger disabled when player has left crate
    {
        if (col.CompareTag("Player 1"))
        {
            _p1 = null;
            
            // The minigame is abandoned only when the other player is gone too: progress, active
            // player and both prompts are cleared.
            if(_p2 == null)
            {
                _keyInteractPrompt.SetActive(false);
                _activePlayer = null;
                _buttonCounter = 0;
                _keyObjectPrompt.SetActive(false);
            }
        }

        if (col.CompareTag("Player 2"))
        {
            _p2 = null;

            if (_p1 == null)
            {
                _keyInteractPrompt.SetActive(false);
                _activePlayer = null;
                _buttonCounter = 0;
                _keyObjectPrompt.SetActive(false);
            }

        }
    }

    private void ShuffleKeyCombo()
    {
        // Swaps each position i with a random position r from 0 to 3, possibly itself; e.g.
        // Up,Down,Left,Right with i=0, r=2 gives Left,Down,Up,Right.
        for(int i = 0; i < _keyCombo.Length; i++)
        {
            var r = UnityEngine.Random.Range(0, _keyCombo.Length);
            var tmp = _keyCombo[r];
            _keyCombo[r] = _keyCombo[i];
            _keyCombo[i] = tmp;
        }

        for(int i = 0; i < _keyCombo.Length; i++)
        {
            // Child i of the prompt shows _keyCombo[i], so prompt children must be in the same
            // order as the combo.
            if(_keyObjectPrompt.transform.GetChild(i) != null)
            {
                _keyObjectPrompt.transform.GetChild(i).GetComponent<CrateKeyObjectBehavior>().SetSprite(_keyCombo[i]);
            }
        }
    }

    public void PlayerSelect(GameObject player)
    {
        // A second player's request is ignored while another player holds the crate.
        if (_activePlayer == null)
        {
            _activePlayer = player;
            _keyInteractPrompt.SetActive(false);
            _keyObjectPrompt.SetActive(true);
            AudioManager.instance.Pip();
            ShuffleKeyCombo();
        } 
     }

    public void CheckPressedButton(string input)
    {
        // The expected key is _keyCombo[_buttonCounter]; on a match, the matching prompt child
        // switches to its highlighted sprite and progress advances.
        if (_keyCombo[_buttonCounter].Equals(input) && _buttonCounter <= _keyCombo.Length)
        {
            _keyObjectPrompt.transform.GetChild(_buttonCounter).gameObject.GetComponent<CrateKeyObjectBehavior>().CorrectInput(input);
            _buttonCounter++;

            // E.g. after the fourth correct key the counter reaches 4, the combo length.
            if (_buttonCounter == _keyCombo.Length)
            {
                // The first step gives the item and frees the crate at once; the prompt hides 0.15
                // s later, so the last highlighted key stays visible briefly.
                LTSeq sequence = LeanTween.sequence();
                sequence.append(() => 
                {
                    // The tag tells the receiver which player got the item.
                    _activePlayer.GetComponent<PlayerCrateInteraction>().SetActiveItem(_crateItem, _activePlayer.tag);
                    _keyInteractPrompt.SetActive(true);
                    _buttonCounter = 0;
                    _activePlayer = null;
                });

                sequence.append(0.15f);
                sequence.append(() => 
                {
                    _keyObjectPrompt.SetActive(false);
                });
            }
        }

        else
        {
            // On a wrong key, progress restarts at the first key and every prompt is redrawn with
            // its plain sprite, undoing highlights; the order is not reshuffled.
            AudioManager.instance.ErrorSound();
            _buttonCounter = 0;
            for(int i = 0; i < _keyCombo.Length; i++)
            {
                if (_keyObjectPrompt.transform.GetChild(i) != null)
                {
                    _keyObjectPrompt.transform.GetChild(i).GetComponent<CrateKeyObjectBehavior>().SetSprite(_keyCombo[i]);
                }
            }
        }
    }
}
