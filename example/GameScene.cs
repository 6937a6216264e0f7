/*
 * Builds every root object of the scene (managers, audio, spawn points and docks, three crates,
 * player 1 and the canvas UI) and fills each component's serialized fields through Set. Set finds
 * the field by reflection, walking up the class chain. The roots then go to EngineHost.Load, which
 * joins their subtrees and wakes them in list order, so every Set must happen before that call.
 * The helpers each create one subtree and return or fill it, and Art and Sound make named
 * placeholder assets. The ship prefabs and Player 2 are not in the roots; they are only handed
 * over through pooler.pools and _player2Prefab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// Does the Unity editor's part: builds the game's one scene in code, sets the serialized fields as
/// the Inspector would, and loads it into the engine stand-in. Art and sound are blank placeholders
/// named for what they are.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// The order fixes the crate x positions (-2, 0, 2). Item turns these names into the shared
    /// BrokenItemsSO array given to ships and UI panels.
    /// </summary>
    private static readonly string[] _items = { "Engine", "Wing", "Fuel Tank" };
    private static readonly string[] _colors = { "Red", "Blue", "Green" };
    private static readonly string[] _keys = { "Up", "Down", "Left", "Right" };
    /// <summary>
    /// Order matches IsometricCharacterRenderer's index, counter-clockwise from east. A move of (0,
    /// 1) is 90°, which rounds to index 2, "North".
    /// </summary>
    private static readonly string[] _directions = { "East", "North-East", "North", "North-West", "West", "South-West", "South", "South-East" };

    public static void Load()
    {
        // Made first: ShipManager subscribes to GameManage in Awake.
        var managers = new GameObject("Managers");
        managers.AddComponent<GameManage>();
        managers.AddComponent<UIManger>();
        var shipManager = managers.AddComponent<ShipManager>();
        var pooler = managers.AddComponent<ObjectPooler>();
        var scoreManager = managers.AddComponent<ScoreManager>();
        var timeManager = managers.AddComponent<TimeManager>();
        var playerManager = managers.AddComponent<PlayerManager>();
        var playerController = managers.AddComponent<UIPlayerController>();

        // Make adds the components in the order given, so AudioManager sits on the same object as
        // its AudioSource.
        GameObject audio = Make("Audio", null, 0f, 0f, typeof(AudioSource), typeof(AudioManager));
        // Range(1, 5) yields five clips, "Tinker 1" through "Tinker 5".
        Set(audio.GetComponent<AudioManager>(), "_tinker", Enumerable.Range(1, 5).Select(i => Sound("Tinker " + i)).ToArray());
        Set(audio.GetComponent<AudioManager>(), "_pip", Sound("Pip"));
        Set(audio.GetComponent<AudioManager>(), "_bellRing", Sound("Bell Ring"));
        Set(audio.GetComponent<AudioManager>(), "_buzzer", Sound("Buzzer"));
        Set(audio.GetComponent<AudioManager>(), "_countDownBeep", Sound("Countdown Beep"));
        Set(audio.GetComponent<AudioManager>(), "_error", Sound("Error"));
        GameObject bgm = Make("BGM", null, 0f, 0f, typeof(AudioSource), typeof(BGMBehavior));
        Set(bgm.GetComponent<BGMBehavior>(), "_bgmMain", Sound("Main Music"));
        Set(bgm.GetComponent<BGMBehavior>(), "_bgmFast", Sound("Fast Music"));

        // These three instances are shared by reference by every ship prefab and both held-item
        // panels.
        BrokenItemsSO[] items = _items.Select(Item).ToArray();

        // Ships come in from outside the level to the docks and leave the way they faced.
        GameObject leftPoint = new GameObject("Left SP");
        GameObject leftDock = new GameObject("Left Dock");
        GameObject rightPoint = new GameObject("Right SP");
        GameObject rightDock = new GameObject("Right Dock");
        // Spawn points at x = ±14 and docks at x = ±4, all at y = 3, so a ship covers 10 units to
        // reach its dock.
        leftPoint.transform.position = new Vector3(-14f, 3f, 0f);
        leftDock.transform.position = new Vector3(-4f, 3f, 0f);
        rightPoint.transform.position = new Vector3(14f, 3f, 0f);
        rightDock.transform.position = new Vector3(4f, 3f, 0f);
        Set(shipManager, "_spawnPointList", new List<SpawnPoint>
        {
            new SpawnPoint { spawnPointName = "Left SP", gameObject = leftPoint, dockGameObject = leftDock },
            new SpawnPoint { spawnPointName = "Right SP", gameObject = rightPoint, dockGameObject = rightDock }
        });
        var ships = new List<ShipSO>();
        // Replaces any existing pool list with one pool per colour, each of size 2.
        pooler.pools = new List<ObjectPooler.Pool>();
        foreach (string color in _colors)
        {
            var ship = ScriptableObject.CreateInstance<ShipSO>();
            ship.shipName = color + " Ship";
            ship.color = color;
            ship.sprite = Art(color + " Ship");
            ships.Add(ship);
            // Each colour gets its own prefab, but all of them share the same items array.
            pooler.pools.Add(new ObjectPooler.Pool { color = color, prefab = ShipPrefab(color, items), poolSize = 2 });
        }
        Set(shipManager, "_shipData", ships);

        // EngineHost.Load joins and wakes objects in this list order, with each root's children
        // after it.
        var roots = new List<GameObject> { managers, audio, bgm, leftPoint, leftDock, rightPoint, rightDock };
        for (int i = 0; i < items.Length; i++)
        {
            // x = -2 + 2i places the three crates at -2, 0 and 2.
            roots.Add(Crate(items[i].itemName, -2f + 2f * i));
        }
        // Player 1 is in the scene with _hasGameStarted false. Player 2 is built alike with its
        // own scripts and _hasGameStarted true, but is kept out of roots and stored on
        // PlayerManager instead.
        roots.Add(Player("Player 1", 0f, typeof(IsometricPlayerMovementController), typeof(Player1CrateInteraction), typeof(Player1ShipInteraction), false));
        Set(playerManager, "_player2Prefab", Player("Player 2", 2f, typeof(Player2CharacterBehavior), typeof(Player2CrateInteraction1), typeof(Player2ShipInteraction), true));

        var canvas = new GameObject("Canvas");
        roots.Add(canvas);
        GameObject score = Make("Score", canvas, -6f, 5f, typeof(TextMeshProUGUI));
        score.GetComponent<TextMeshProUGUI>().text = "0";
        Set(scoreManager, "_scoreTMP", score);
        Set(scoreManager, "_scoreSubtractValue", 60);
        GameObject timer = Make("Timer", canvas, 0f, 5f, typeof(TextMeshProUGUI));
        // "02:00" matches the 120 s _roundDuration set below, which is two minutes.
        timer.GetComponent<TextMeshProUGUI>().text = "02:00";
        GameObject countdown = Make("Countdown", canvas, 0f, 0f, typeof(Image));
        // Inactive, so EngineHost.Enable does not wake its components at load and Look does not
        // print it.
        countdown.SetActive(false);
        Set(timeManager, "_timer", timer.GetComponent<TextMeshProUGUI>());
        Set(timeManager, "_countdownStart", 3f);
        Set(timeManager, "_roundDuration", 120f);
        // One sprite per countdown step for the 3 s _countdownStart, then "Go".
        Set(timeManager, "_countDownSpriteArr", new[] { Art("3"), Art("2"), Art("1"), Art("Go") });
        Set(timeManager, "_countDownObj", countdown);

        ItemHeld(Make("Left Player Panel", canvas, -6f, -5f), "Left", typeof(Player1UIItemHeld), items);
        GameObject rightPanel = Make("Right Player Panel", canvas, 6f, -5f);
        ItemHeld(rightPanel, "Right", typeof(Player2UIItemHeld), items);
        // Wired while active, then deactivated, so its Player2UIItemHeld is not woken at load.
        // UIPlayerController receives it as _rightPlayer.
        rightPanel.SetActive(false);
        Set(playerController, "_rightPlayer", rightPanel);

        // ShipPanel looks this component up with GetComponent<UIShipBehavior>.
        ShipPanel(Make("Left Ship Panel", canvas, -6f, 4f, typeof(UILeftShipBehavior)), "Left");
        ShipPanel(Make("Right Ship Panel", canvas, 6f, 4f, typeof(UIRightShipBehavior)), "Right");

        GameObject go = Make("Go Button", canvas, 0f, -5f, typeof(Image), typeof(GoButtonTween));
        go.GetComponent<Image>().sprite = Art("Go");

        // Awake and OnEnable run inside this call, so every field must already hold its value.
        EngineHost.Load(roots.ToArray());
    }

    /// <summary>
    /// Built with no parent and never put in roots; it is only referenced from the pooler's pool
    /// list.
    /// </summary>
    private static GameObject ShipPrefab(string color, BrokenItemsSO[] items)
    {
        GameObject ship = Make(color + " Ship", null, 0f, 0f, typeof(SpriteRenderer), typeof(AudioSource), typeof(Collider2D), typeof(ShipBehavior));
        ship.tag = "Ship";
        ship.GetComponent<Collider2D>().isTrigger = true;
        // EngineHost counts an overlap when the centre distance is at most the sum of the radii,
        // so a 1.5 radius reaches that far plus the other collider's radius.
        ship.GetComponent<Collider2D>().radius = 1.5f;
        var behavior = ship.GetComponent<ShipBehavior>();
        Set(behavior, "_brokenItems", items);
        Set(behavior, "_shipTweenDuration", 2f);
        Set(behavior, "_shipIdle", Enumerable.Range(1, 3).Select(i => Sound("Ship Idle " + i)).ToArray());
        Set(behavior, "_shipLaunch", Sound("Ship Launch"));
        Set(behavior, "_shipLand", Sound("Ship Land"));
        return ship;
    }

    /// <summary>
    /// The crate sits at y = -1. Its children are local to it: the interact prompt at 1, the key
    /// prompt at 1.5 and the icon at 0.5 above.
    /// </summary>
    private static GameObject Crate(string item, float x)
    {
        GameObject crate = Make(item + " Crate", null, x, -1f, typeof(SpriteRenderer), typeof(Collider2D), typeof(CrateBehavior));
        crate.tag = "Crate";
        crate.GetComponent<SpriteRenderer>().sprite = Art("Crate");
        crate.GetComponent<Collider2D>().isTrigger = true;

        GameObject interact = Make(item + " Interact Prompt", crate, 0f, 1f, typeof(SpriteRenderer), typeof(CrateButtonTween));
        interact.GetComponent<SpriteRenderer>().sprite = Art("Interact");
        Set(interact.GetComponent<CrateButtonTween>(), "_buttonSprite", new[] { Art("Interact"), Art("Interact Pressed") });
        Set(interact.GetComponent<CrateButtonTween>(), "_tweenDelay", 0.3f);
        // Both prompts start hidden, so their components are not woken at load.
        interact.SetActive(false);

        GameObject prompt = Make(item + " Key Prompt", crate, 0f, 1.5f);
        var keys = new GameObject[4];
        for (int i = 0; i < keys.Length; i++)
        {
            // x = -0.75 + 0.5i spaces the four keys at -0.75, -0.25, 0.25 and 0.75.
            keys[i] = Make(item + " Key " + (i + 1), prompt, -0.75f + 0.5f * i, 0f, typeof(SpriteRenderer), typeof(CrateKeyObjectBehavior));
            var key = keys[i].GetComponent<CrateKeyObjectBehavior>();
            // Every key gets all four arrow sprites in _keys order. The pressed set goes in as a
            // List because FieldInfo.SetValue throws when the value does not fit the field's type.
            Set(key, "_keySprite", _keys.Select(Art).ToArray());
            Set(key, "_keyCorrectSprite", _keys.Select(k => Art(k + " Pressed")).ToList());
            Set(key, "_tweenTime", 0.1f);
        }
        prompt.SetActive(false);

        GameObject icon = Make(item + " Icon", crate, 0f, 0.5f, typeof(SpriteRenderer), typeof(CrateItemTween));
        icon.GetComponent<SpriteRenderer>().sprite = Art(item);
        Set(icon.GetComponent<CrateItemTween>(), "_tweenDistance", 0.7f);
        Set(icon.GetComponent<CrateItemTween>(), "_tweenDuration", 1f);
        // EaseInOut(0, 0, 1, 1) runs from 0 to 1 over unit time, easing at both ends.
        Set(icon.GetComponent<CrateItemTween>(), "_tweenEase", AnimationCurve.EaseInOut(0f, 0f, 1f, 1f));

        var behavior = crate.GetComponent<CrateBehavior>();
        Set(behavior, "_keyGO", keys);
        Set(behavior, "_crateItem", item);
        Set(behavior, "_keyInteractPrompt", interact);
        Set(behavior, "_keyObjectPrompt", prompt);
        return crate;
    }

    /// <summary>
    /// The given string is used both as the object's name and as its tag.
    /// </summary>
    private static GameObject Player(string tag, float x, Type movement, Type crate, Type ship, bool hasGameStarted)
    {
        GameObject player = Make(tag, null, x, -3f, typeof(Rigidbody2D), typeof(Collider2D), movement, crate, ship, typeof(PlayerInput));
        player.tag = tag;
        Set(player.GetComponent<IsometricPlayerMovementController>(), "movementSpeed", 5f);
        Set(player.GetComponent<IsometricPlayerMovementController>(), "_hasGameStarted", hasGameStarted);
        GameObject look = Make(tag + " Sprite", player, 0f, 0f, typeof(SpriteRenderer), typeof(IsometricCharacterRenderer));
        // Starts facing South, which is index 6 of _directionSprites.
        look.GetComponent<SpriteRenderer>().sprite = Art("South");
        Set(look.GetComponent<IsometricCharacterRenderer>(), "_directionSprites", _directions.Select(Art).ToArray());
        return player;
    }

    private static void ItemHeld(GameObject panel, string side, Type script, BrokenItemsSO[] items)
    {
        GameObject held = Make(side + " Held Item", panel, 0f, 0f, typeof(Image), script);
        held.GetComponent<Image>().sprite = Art("Empty Frame");
        // GetComponent<UIItemHeld> returns the script type passed in as script.
        Set(held.GetComponent<UIItemHeld>(), "_brokenSOList", items.ToList());
        // Stores the same sprite instance assigned just above as the frame to show when no item is
        // held.
        Set(held.GetComponent<UIItemHeld>(), "_emptyFrame", held.GetComponent<Image>().sprite);
    }

    private static void ShipPanel(GameObject panel, string side)
    {
        var behavior = panel.GetComponent<UIShipBehavior>();
        GameObject ship = Make(side + " Ship Image", panel, 0f, 0f, typeof(Image));
        ship.SetActive(false);
        // Four item slots at x = -1.5 + i, that is -1.5, -0.5, 0.5 and 1.5, all hidden at first.
        var items = new GameObject[4];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = Make(side + " Item " + (i + 1), panel, -1.5f + i, -1f, typeof(Image));
            items[i].transform.localScale = new Vector3(0.04617053f, 0.04617053f, 0.04617053f);
            items[i].SetActive(false);
        }
        // The slider gets a child fill Image, which is green at the start.
        GameObject patience = Make(side + " Patience", panel, 0f, -2f, typeof(Slider));
        GameObject fill = Make(side + " Patience Fill", patience, 0f, 0f, typeof(Image));
        fill.GetComponent<Image>().color = Color.green;
        Set(behavior, "_brokenItemsArr", items);
        Set(behavior, "_shipSprite", ship);
        Set(behavior, "_itemFixedSprite", Art("Fixed"));
        Set(behavior, "_tweenDuration", 0.3f);
        Set(behavior, "_patienceBar", patience.GetComponent<Slider>());
        Set(behavior, "_patienceBarFill", fill.GetComponent<Image>());
        Set(behavior, "_patienceValue", 40f);
    }

    /// <summary>
    /// A null parent leaves the object at the root, and x and y are then relative to the world
    /// rather than to a parent.
    /// </summary>
    private static GameObject Make(string name, GameObject parent, float x, float y, params Type[] components)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.localPosition = new Vector3(x, y, 0f);
        foreach (Type type in components)
        {
            // The component types are only known at run time, so the generic AddComponent<T> is
            // closed over each type and invoked by reflection.
            typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(gameObject, null);
        }
        return gameObject;
    }

    /// <summary>
    /// Sets a serialized field, as the Inspector does.
    /// </summary>
    private static void Set(object target, string field, object value)
    {
        // DeclaredOnly, applied at each level from the runtime type upward, also reaches private
        // fields declared in base classes. The most derived class that declares the name wins.
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
        // A misspelt field name stops Load with this exception instead of leaving the field unset.
        throw new ArgumentException(target.GetType().Name + " has no field " + field);
    }

    private static BrokenItemsSO Item(string name)
    {
        // The item's sprite has the same name as the crate icon's sprite but is a separate
        // instance, since Art makes a new one on each call.
        var item = ScriptableObject.CreateInstance<BrokenItemsSO>();
        item.itemName = name;
        item.sprite = Art(name);
        return item;
    }

    private static Sprite Art(string name)
    {
        // Each call returns a new Sprite, so Art("Go") for the countdown and for the Go button are
        // two distinct objects.
        return new Sprite { name = name };
    }

    private static AudioClip Sound(string name)
    {
        return new AudioClip { name = name };
    }
}
