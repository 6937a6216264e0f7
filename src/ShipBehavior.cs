using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts a new ship in the given SpawnPoint with the given ship data
/// Ship will spawn similar to the NPC (tweening), and give the player
/// a random set of items to find (at least one item).
/// </summary>
public class ShipBehavior : MonoBehaviour
{
    /// <summary>
    /// All item description ScriptableObjects associated with the game
    /// </summary>
    [SerializeField] private BrokenItemsSO[] _brokenItems = new BrokenItemsSO[3];

    /// <summary>
    /// All item description ScriptableObjects that are with current ship
    /// </summary>
    private List<BrokenItemsSO> _activeBrokenItemsList = new List<BrokenItemsSO>(4);

    /// <summary>
    /// List of Booleans to check
    /// current status of all fixed items
    /// </summary>
    private List<bool> _fixedItemsList = new List<bool>();

    // VARIABLES
    private string _shipName;
    private Sprite _shipSprite;
    private SpawnPoint _spawnPoint;
    [SerializeField] private float _shipTweenDuration;
    [Header("Ship SFX")]
    [SerializeField] private AudioClip[] _shipIdle = new AudioClip[3];
    [SerializeField] private AudioClip _shipLaunch;
    [SerializeField] private AudioClip _shipLand;
    private AudioSource _audioSource;

    // PROPERTIES
    public string ShipName { get { return _shipName; } set { _shipName = value; } }
    public Sprite ShipSprite { get { return _shipSprite; } set { _shipSprite = value; } }
    public SpawnPoint SpawnPoint { get { return _spawnPoint; } set { _spawnPoint = value; } }


    private void OnEnable()
    {
        _audioSource = GetComponent<AudioSource>();
    }
    /// <summary>
    /// Initial setup for there to be a ship present.
    /// Adds ship sprite, a number of items, and a docking site.
    /// </summary>
    public void ShipSpawn()
    {
        AddBrokenItems();
        GetComponent<SpriteRenderer>().sprite = _shipSprite;
        if (_spawnPoint.spawnPointName == "Right SP")
        {
            this.transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
        else
        {
            this.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        LTSeq seq = LeanTween.sequence();

        seq.append(() =>
        {
            LeanTween.move(this.gameObject, _spawnPoint.dockGameObject.transform.position, _shipTweenDuration);
            _audioSource.clip = _shipLand;
            _audioSource.Play();
        });
        seq.append(_shipTweenDuration);
        seq.append(() =>
        {
            LeanTween.moveLocalY(this.gameObject, 3.7f, 3f);
            int clipID = Random.Range(0, 3);
            _audioSource.clip = _shipIdle[clipID];
            _audioSource.Play();
        });
        seq.append(3f);

        _spawnPoint.isOccupied = true;
        UIManger.instance.SetShipIcon(_shipSprite, _spawnPoint.spawnPointName);
    }

    /// <summary>
    /// Checks which item all lists in regards to if the item is broken
    /// and needs to be fixed by the player. Also checks how many items
    /// the player needs to fix before spawning in a ship.
    /// 
    /// Currently up to 4 items that need to be fixed
    /// </summary>
    private void AddBrokenItems()
    {
        _activeBrokenItemsList.Clear();
        _fixedItemsList.Clear();
        int amountOfBrokenItems = Random.Range(0, 4);
        for (int i = 0; i <= amountOfBrokenItems; i++)
        {
            int itemNo = Random.Range(0, _brokenItems.Length);

            _activeBrokenItemsList.Add(_brokenItems[itemNo]);
            _fixedItemsList.Add(false);
            UIManger.instance.SetShipItem(_brokenItems[itemNo].sprite, i, _spawnPoint.spawnPointName);
        }
    }
    /// <summary>
    /// Tweens the ship away, adds a point to the player's score,
    /// hides the ship and spawns in a new ship
    /// </summary>
    private void Despawn()
    {
        LTSeq seq = LeanTween.sequence();

        seq.append(() =>
        {
            LeanTween.moveLocalY(this.gameObject, 4.05f, 3f);
            GameManage.instance.AddScore();
            AudioManager.instance.BellRing();
        });
        seq.append(3f);
        seq.append(() =>
        {
            _audioSource.clip = _shipLaunch;
            _audioSource.Play();
            if (_spawnPoint.spawnPointName == "Right SP")
            {
                Debug.Log(_spawnPoint.spawnPointName);
                LeanTween.moveLocal(this.gameObject, new Vector3(-12.93f, 0.57f, -6.511f), 0.5f);
            }
            else
            {
                LeanTween.moveLocal(this.gameObject, new Vector3(9.63f, 0.25f, -6.511f), 0.5f);
            }
        });
        seq.append(0.5f);
        seq.append(() =>
        {
            _spawnPoint.isOccupied = false;
            this.gameObject.SetActive(false);
            UIManger.instance.ResetShipUI(_spawnPoint.spawnPointName);
            GameManage.instance.SpawnShip();
        });
    }
    /// <summary>
    /// Checks if all items on the list are fixed
    /// If yes, despawns and spawns in a new ship
    /// </summary>
    /// <param name="player">the player's current collider tag</param>
    private void CheckAllFixedItems(string player)
    {
        int fixedItemsCount = 0;
        for (int i = 0; i < _fixedItemsList.Count; i++)
        {
            if (_fixedItemsList[i] == true)
            {
                fixedItemsCount++;
                UIManger.instance.ResetUI(player);
                UIManger.instance.FixItemUI(_spawnPoint.spawnPointName, i);
            }
        }
        if (fixedItemsCount == _fixedItemsList.Count)
        {
            Despawn();
        }
    }

    /// <summary>
    /// Fixes an item on the list, if it is on the list and has not been fixed yet
    /// Called by the player if they travel within a certain distance of the ship
    /// and press the interaction button while holding an item
    /// </summary>
    /// <param name="item">item held by player</param>
    public void FixItem(string item, string player)
    {
        for(int i = 0; i < _activeBrokenItemsList.Count; i++)
        {
            if(_activeBrokenItemsList[i].itemName == item && _fixedItemsList[i] == false)
            {
                _fixedItemsList[i] = true;
                CheckAllFixedItems(player);
                return;
            }
        }
    }
}
