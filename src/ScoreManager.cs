/*
 * Holds the team score and mirrors it into a TextMeshProUGUI label. It listens to GameManage's add
 * and subtract events. An add raises the score by a fixed 100, and a subtract lowers it by
 * _scoreSubtractValue and clamps at zero. TeamScore reads or writes the value without updating the
 * label.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    [SerializeField]
    private GameObject _scoreTMP;
    [SerializeField]
    private int _scoreSubtractValue;
    #region Getter and Setter
    private int _teamScore;
    public int TeamScore
    {
        get { return _teamScore; }
        set { _teamScore = value; }
    }
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        _scoreTMP.GetComponent<TextMeshProUGUI>().text = _teamScore.ToString();
        GameManage.instance.EventAddScore += AddScore;
        GameManage.instance.EventSubtractScore += SubtractScore;
    }


    void AddScore()
    {
        var oldValue = _teamScore;

        _teamScore += 100;

        // Writes every value from old+1 up to the new score, all within one frame, so only the
        // final value shows; e.g. 200 to 300 writes 201 through 300.
        while(oldValue != _teamScore)
        {
            oldValue += 1;
            _scoreTMP.GetComponent<TextMeshProUGUI>().text = oldValue.ToString();
        }
    }

    void SubtractScore()
    {
        // At zero nothing changes, not even the label; e.g. 30 minus 50 gives -20, which is
        // clamped to 0.
        if (_teamScore > 0)
        {
            Debug.Log("Subtract Score");
            _teamScore -= _scoreSubtractValue;

            if(_teamScore < 0)
            {
                _teamScore = 0;
            }

            _scoreTMP.GetComponent<TextMeshProUGUI>().text = _teamScore.ToString();
        }
    }
}
