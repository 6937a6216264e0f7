using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Put on each ship image container (attach to child)
/// displays ship and its requested items in the UI
/// </summary>
public class UIShipBehavior : MonoBehaviour
{
    //---------------------------VARIABLES---------------------------//
    /// <summary>
    /// List of all broken items images.
    /// </summary>
    [SerializeField] private GameObject[] _brokenItemsArr = new GameObject[4];

    // Get every child image to edit in this list
    // Could use UI Manager to pass the broken item but hard coded here for convenience

    /// <summary>
    /// The following variables spawn in the ship sprite
    /// </summary>
    [SerializeField] private GameObject _shipSprite;

    /// <summary>
    /// Just like the _brokenItemsArr, this is the image that replaces the idle image when the player finished repairing the ship's item
    /// </summary>
    [SerializeField] private Sprite _itemFixedSprite;

    /// <summary>
    /// How long will the animation last
    /// </summary>
    [SerializeField] private float _tweenDuration;

    /// <summary>
    /// These variables are used for the ship's patience
    /// To implement timer functionality
    /// </summary>
    [SerializeField] private Slider _patienceBar;
    [SerializeField] private Image _patienceBarFill;
    [SerializeField][Tooltip("Add 3 seconds for delay")] private float _patienceValue;
    private float _patienceValueInitial;

    private bool _hasGameStarted;
    //---------------------------END OF VARIABLES---------------------------//

    //---------------------------UNITY FUNCS---------------------------//
    private void Start()
    {
        // Invoke UI Manager listener to activate when a Set Ship UI event happens
        GameManage.instance.EventInitializeRound += SetGameStart;

        UIManger.instance.EventShipUIItem += SetItems;
        UIManger.instance.EventShipUIIcon += SetShipIcon;
        UIManger.instance.EventFixItemUI += FixShipIcon;
        UIManger.instance.EventResetShipUI += ResetUI;

        // Sets the patience value at the start of the game
        _patienceValueInitial = _patienceValue;
        _patienceBar.value = _patienceValue;
    }

    // Update is called once per frame
    void Update()
    {
        SetShipPatience();
    }
    //---------------------------END OF UNITY FUNCS---------------------------//

    /// <summary>
    /// Animates the UI Item received from the ship
    /// Call this script before enabling the UI item
    /// </summary>
    /// <param name="UIItem">UI Item in game object</param>
    private void UIItemSpawnTween(GameObject UIItem)
    {
        LTSeq seq = LeanTween.sequence();

        seq.append(1.5f);

        seq.append(() =>
        {
            UIItem.SetActive(true);
        });

        // Pops in and out acts as a notification
        seq.append(LeanTween.scale(UIItem, new Vector3(0.2401912f, 0.2401912f, 0.2401912f), _tweenDuration).setEaseInOutCubic());
    }

    private void SetShipPatience()
    {
        if (_patienceValue > 0 && _hasGameStarted)
        {
            _patienceValue -= Time.deltaTime;
            if (_patienceValue >= _patienceValue - 3f)
            {
                _patienceBar.value = _patienceValue;
                _patienceBarFill.color = Color.Lerp(Color.red, Color.green, _patienceValue / _patienceValueInitial);
            }
            else return;
        }
        else if (_hasGameStarted)
        {
            _patienceValue = _patienceValueInitial;
            GameManage.instance.SubtractScore();
        }
    }

    private void SetGameStart()
    {
        _hasGameStarted = true;
    }

    /// <summary>
    /// Sets the ship image to the child container
    /// OVERRIDDEN IN CHILD CLASSES. Distrubutes work load by ensuring each player has one "Container"/"UIShipBehavior"
    /// </summary>
    /// <param name="sprite">Passed from Ship Behavior's ship data (ShipSO)</param>
    /// <param name="spawnPoint">If the spawn point is Right, the Left script will not be invoked, Right on the other hand will be</param>
    protected virtual void SetShipIcon(Sprite sprite, string spawnPoint)
    {
        _shipSprite.SetActive(true);
        _shipSprite.GetComponent<Image>().sprite = sprite;
    }

    /// <summary>
    /// Sets the UI ship items accordingly to the ship's selected items
    /// OVERRIDDEN IN CHILD CLASSES. Distrubutes work load by ensuring each player has one "Container"/"UIShipBehavior"
    /// </summary>
    /// <param name="sprite">Passed from Ship Behavior's ships' broken items data (BrokenItemsSO)</param>
    /// <param name="number">Passed from Ship Behavior's index</param>
    /// <param name="spawnPoint">If the spawn point is Right, the Left script will not be invoked, Right on the other hand will be</param>
    protected virtual void SetItems(Sprite sprite, int number, string spawnPoint)
    {
        if (_brokenItemsArr[number].activeSelf == false)
        {
            _brokenItemsArr[number].GetComponent<Image>().sprite = sprite;
            UIItemSpawnTween(_brokenItemsArr[number]);
        }
    }

    /// <summary>
    /// Replaces the normal ship item sprite with the fixed ship item sprite (yayyyy TT.TT)
    /// OVERRIDDEN IN CHILD CLASSES. Distrubutes work load by ensuring each player has one "Container"/"UIShipBehavior"
    /// </summary>
    /// <param name="spawnPoint">If the spawn point is Right, the Left script will not be invoked, Right on the other hand will be</param>
    /// <param name="number">Passed from Ship Behavior's index</param>
    protected virtual void FixShipIcon(string spawnPoint, int number)
    {
        _brokenItemsArr[number].GetComponent<Image>().sprite = _itemFixedSprite;
        AudioManager.instance.Drill();
    }

    /// <summary>
    /// Resets the UI after it had been used
    /// Also resets the ship patience bar to normal
    /// OVERRIDDEN IN CHILD CLASSES. Distrubutes work load by ensuring each player has one "Container"/"UIShipBehavior"
    /// </summary>
    /// <param name="spawnPoint">If the spawn point is Right, the Left script will not be invoked, Right on the other hand will be</param>
    protected virtual void ResetUI(string spawnPoint)
    {
        for (int i = 0; i < _brokenItemsArr.Length; i++)
        {
            if (_brokenItemsArr[i].activeSelf == true)
            {
                _brokenItemsArr[i].SetActive(false);
                _brokenItemsArr[i].transform.localScale = new Vector3(0.04617053f, 0.04617053f, 0.04617053f);
                _shipSprite.SetActive(false);
                _patienceValue = _patienceValueInitial;
            }
        }
    }
}
