/*
 * Drives the round clock from Update. While _countdownStart is above zero it only counts down.
 * Once it reaches zero, it raises InitializeRound once and counts _roundDuration down, showing
 * minutes:seconds. It raises TimeRunningOut once at 60 seconds or less, and EndRound once at zero,
 * with a flag guarding each event. Separately, Start plays a LeanTween sequence of four countdown
 * images, with three beeps and a buzzer one second apart. Nothing in code links that sequence to
 * _countdownStart, so the two stay in step only through the inspector values.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TimeManager : MonoBehaviour
{
    [Header("Text Mesh Pro")]
    [SerializeField]
    private TextMeshProUGUI _timer;


    [Space(10)]
    [Header("Float")]
    [SerializeField]
    private float _countdownStart;
    [SerializeField][Tooltip("Round duration in Seconds")]
    private float _roundDuration;

    [SerializeField]
    private Sprite[] _countDownSpriteArr = new Sprite[4];
    [SerializeField]
    private GameObject _countDownObj;

    private System.TimeSpan time;
    private bool _hasGameStarted;
    private bool _isTimeRunningOut;
    private bool _hasRoundEnded;

    public static TimeManager instance { get; private set; }
    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Get countdown animation.
        UpdateCountdownSprite();
    }

    // Update is called once per frame
    void Update()
    {
        if(_countdownStart > 0)
        {
            _countdownStart -= Time.deltaTime;
        }

        else if(_countdownStart <= 0)
        {
            
            // Get Event.Invoke InitializeRound 
            if(_hasGameStarted == false)
            {
                GameManage.instance.InitializeRound();
                _hasGameStarted = true;
            }

            // Decrements stop once the duration reaches zero; the last frame can leave it slightly
            // below zero, which the <= 0 checks allow for.
            if(_roundDuration > 0)
            {
                _roundDuration -= Time.deltaTime;
                time = System.TimeSpan.FromSeconds(_roundDuration);
                // The backslash escapes the colon in the TimeSpan custom format, and seconds are
                // truncated; e.g. 125.4 s shows "02:05".
                _timer.text = time.ToString(@"mm\:ss");
            }

            // A duration of 60 s or less makes this fire on the first round frame.
            if((_roundDuration <= 60) && (_isTimeRunningOut == false))
            {
                GameManage.instance.TimeRunningOut();
                _isTimeRunningOut = true;
            }

        }

        // Fires once, on the first frame time reaches zero.
        if ((_roundDuration <= 0) && (_hasRoundEnded == false))
        {
            // Get Event.Invoke EndRound()
            GameManage.instance.EndRound();
            // The check sits outside the countdown branch, so a _roundDuration of 0 raises
            // EndRound on the very first frame, before InitializeRound.
            _hasRoundEnded = true;
        }
    }

    void UpdateCountdownSprite()
    {
        // Timeline: image 0 and beep, wait 1 s, image 1 and beep, wait 1 s, image 2 and beep, wait
        // 1 s, image 3 and buzzer, wait 1.5 s, then hide; 4.5 s in total.
        LTSeq sequence = LeanTween.sequence();

        sequence.append(() => {
            _countDownObj.SetActive(true);
            _countDownObj.GetComponent<Image>().sprite = _countDownSpriteArr[0];
            AudioManager.instance.TimerBeep();
        });

        sequence.append(1);
        sequence.append(() => {
            _countDownObj.GetComponent<Image>().sprite = _countDownSpriteArr[1];
            AudioManager.instance.TimerBeep();
        });

        sequence.append(1);
        sequence.append(() => {
            _countDownObj.GetComponent<Image>().sprite = _countDownSpriteArr[2];
            AudioManager.instance.TimerBeep();
        });

        sequence.append(1);
        sequence.append(() => {
            _countDownObj.GetComponent<Image>().sprite = _countDownSpriteArr[3];
            AudioManager.instance.Buzzer();
        });

        sequence.append(1.5f);
        sequence.append(() =>
        {
            _countDownObj.SetActive(false);
        });
    }
}
