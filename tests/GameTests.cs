/*
 * Drives the whole game through typed commands. The constructor points EngineHost's output at a
 * StringWriter and loads a fresh scene. Play runs commands through Program.Run and returns only
 * what that batch printed, and Look parses the `look` listing into Shown records. GoTo, Walk,
 * Fetch and RepairShip chain commands into player 1's errands and keep its believed position in _x
 * and _y, so a test that moves player 1 by raw commands must not call GoTo afterwards. Waits add
 * up within a test, since every Play advances the same running scene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the start's scene with its typed commands and reads what `look` prints, one test a job.
/// </summary>
public class GameTests
{
    /// <summary>
    /// After a leading number a line holds the name, `at (x, y)`, `scale (sx, sy)`, a kind word
    /// (sprite, image, slider or text) and its payload; group 4 keeps only the x scale, group 5 the
    /// payload before any colour, and group 6 the colour triple without brackets.
    /// </summary>
    private static readonly Regex _shown = new Regex(@"^\s*[\d.]+ (.+) at \(([-\d.]+), ([-\d.]+)\) scale \(([-\d.]+), [-\d.]+\): (?:sprite|image|slider|text) ?(.*?)(?: colour \((.*)\))?$");
    /// <summary>
    /// The order sets each crate's place on the lane at y −1, since Fetch walks to x = −2 + 2i:
    /// Engine at −2, Wing at 0, Fuel Tank at 2.
    /// </summary>
    private static readonly string[] _items = { "Engine", "Wing", "Fuel Tank" };
    /// <summary>
    /// Play clears this before each batch, so reading it directly, as after SpawnFromPool, gives
    /// only what was printed since the last Play began.
    /// </summary>
    private readonly StringWriter _out = new StringWriter();
    /// <summary>
    /// Player 1's position as GoTo believes it, starting at (0, −3); only GoTo updates it.
    /// </summary>
    private float _x;
    private float _y = -3f;

    private class Shown
    {
        public string Name;
        public float X;
        public float Y;
        public float Scale;
        public string What;
        public string Colour;
    }

    public GameTests()
    {
        EngineHost.Out = _out;
        GameScene.Load();
    }

    private string Play(params string[] commands)
    {
        _out.GetStringBuilder().Clear();
        foreach (string command in commands)
        {
            Program.Run(command);
        }
        return _out.ToString();
    }

    private List<Shown> Look()
    {
        return Play("look").Split('\n').Select(l => _shown.Match(l.TrimEnd())).Where(m => m.Success).Select(m => new Shown
        {
            Name = m.Groups[1].Value,
            X = float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture),
            Y = float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture),
            Scale = float.Parse(m.Groups[4].Value, CultureInfo.InvariantCulture),
            What = m.Groups[5].Value,
            Colour = m.Groups[6].Value
        }).ToList();
    }

    private Shown Find(string name)
    {
        return Look().FirstOrDefault(s => s.Name == name);
    }

    private static int Count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    private static string Wait(float seconds)
    {
        return "wait " + seconds.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Walks player 1 along one axis at a time, crossing between lanes away from the crates' row.
    /// </summary>
    private void GoTo(float x, float y)
    {
        // Leaving the crate lane goes vertical first and reaching it goes horizontal first, so
        // sideways walks never run along y −1: from (0, −3) to (2, −1) it walks 2 east, then 2
        // north.
        if (_y == -1f)
        {
            Walk(0f, y - _y);
            Walk(x - _x, 0f);
        }
        else
        {
            Walk(x - _x, 0f);
            Walk(0f, y - _y);
        }
        _x = x;
        _y = y;
    }

    private void Walk(float dx, float dy)
    {
        // GoTo always passes one of dx and dy as zero, so the size of their sum is the walk's
        // length. At five units a second the wait is length / 5: dx −4 sends `p1 Movement -1 0`,
        // waits 0.8 s and then stops.
        float distance = Math.Abs(dx + dy);
        if (distance > 0.01f)
        {
            Play($"p1 Movement {Math.Sign(dx)} {Math.Sign(dy)}", Wait(distance / 5f), "p1 Movement 0 0");
        }
    }

    /// <summary>
    /// Takes the item out of its crate by entering the combo shown.
    /// </summary>
    private void Fetch(string item)
    {
        GoTo(-2f + 2f * Array.IndexOf(_items, item), -1f);
        // Interact opens the crate's combo, which the next Look lists as `<item> Key 1` to `<item>
        // Key 4`, each showing a direction.
        Play("p1 Interact");
        List<Shown> shown = Look();
        foreach (int key in Enumerable.Range(1, 4))
        {
            Play("p1 Dpad" + shown.Single(s => s.Name == item + " Key " + key).What);
        }
        // 0.2 s spans the two 0.1 s steps after which the crate test sees the item held and the
        // last key hidden.
        Play("wait 0.2");
    }

    /// <summary>
    /// Repairs the ship at the dock at dockX, shown on the given ship panel (the "Right SP" ship is on
    /// the left one), checking after each item that just as many icons are ticked.
    /// </summary>
    private string RepairShip(string panel, float dockX)
    {
        string played = "";
        // Each icon's payload is an item name from _items, read once before any repair.
        List<string> needed = Look().Where(s => s.Name.StartsWith(panel + " Item ")).Select(s => s.What).ToList();
        Assert.InRange(needed.Count, 1, 4);
        for (int i = 0; i < needed.Count; i++)
        {
            Fetch(needed[i]);
            Assert.Equal(needed[i], Find("Left Held Item").What);
            // The interact spot of both docks is at y 2.2.
            GoTo(dockX, 2.2f);
            played += Play("p1 Interact", "wait 0.1");
            Assert.Contains("Tinker 1", played);
            // Each delivery must tick exactly one more icon, i + 1 after the zero-based i-th item,
            // and leave the held slot showing Empty Frame again.
            Assert.Equal(i + 1, Look().Count(s => s.Name.StartsWith(panel + " Item ") && s.What == "Fixed"));
            Assert.Equal("Empty Frame", Find("Left Held Item").What);
        }
        return played;
    }

    [Fact]
    public void CountdownShowsItsSpritesThenStartsTheRound()
    {
        int subtracted = 0;
        GameManage.instance.EventSubtractScore += () => subtracted++;
        // Reads fall halfway through each second of the count: 0.5, 1.5, 2.5 and 3.5 s show 3, 2,
        // 1 and Go.
        string played = Play("wait 0.5");
        var sprites = new List<string>();
        for (int i = 0; i < 4; i++)
        {
            sprites.Add(Find("Countdown").What);
            played += Play("wait 1");
        }
        Assert.Equal(new[] { "3", "2", "1", "Go" }, sprites);
        // Three beeps all come before the buzzer, and one landing plays per dock.
        Assert.Equal(3, Count(played, "Audio plays Countdown Beep"));
        Assert.True(played.LastIndexOf("Countdown Beep") < played.IndexOf("Audio plays Buzzer"));
        Assert.Contains("BGM plays Main Music", played);
        Assert.Equal(2, Count(played, "plays Ship Land"));
        // By 5.1 s the countdown object is gone, and no score has been taken during it.
        Play("wait 0.6");
        Assert.Null(Find("Countdown"));
        Assert.Equal(0, subtracted);
    }

    [Fact]
    public void TimerCountsDownPlaysFastMusicOnceAndEndsTheRound()
    {
        int ended = 0;
        GameManage.instance.EventEndRound += () => ended++;
        // At 3.6 s the clock reads 01:59. Up to 61.6 s no fast music plays, and between 61.6 and
        // 101.6 s it starts exactly once.
        Play("wait 3.6");
        Assert.Equal("01:59", Find("Timer").What);
        Assert.DoesNotContain("Fast Music", Play("wait 58"));
        Assert.Equal(1, Count(Play("wait 40"), "BGM plays Fast Music"));
        // Movement is held until 123.6 s and then for one more second. Over that second the clock
        // stays at 00:00 and player 1 does not move, and the end event has fired once.
        Play("p1 Movement 1 0", "wait 22");
        Shown stopped = Find("Player 1 Sprite");
        Play("p1 Movement 1 0", "wait 1");
        Assert.Equal("00:00", Find("Timer").What);
        Assert.Equal(stopped.X, Find("Player 1 Sprite").X);
        Assert.Equal(1, ended);
    }

    [Fact]
    public void PlayerMovesAfterTheStartAtItsSpeedFacingEightWays()
    {
        // Movement held through 3.2 s leaves player 1 at x 0, so the countdown locks it. Then 0.4
        // s at five units a second carries it 2 east.
        Play("p1 Movement 1 0", "wait 3.2");
        Assert.Equal(0f, Find("Player 1 Sprite").X);
        Play("p1 Movement 1 0", "wait 0.4", "p1 Movement 0 0", "wait 0.2");
        Shown east = Find("Player 1 Sprite");
        Assert.Equal((2f, -3f, "East"), (east.X, east.Y, east.What));
        // One unit along the diagonal in 0.2 s puts 0.71 on each axis: 2 − 0.71 = 1.29 and −3 +
        // 0.71 = −2.29. Exact equality means the listing rounds positions to two decimals.
        Play("p1 Movement -1 1", "wait 0.2", "p1 Movement 0 0");
        Shown northWest = Find("Player 1 Sprite");
        Assert.Equal((1.29f, -2.29f, "North-West"), (northWest.X, northWest.Y, northWest.What));
    }

    [Fact]
    public void SecondPlayerJoinsOnceWithItsPanel()
    {
        Assert.Contains("player 2 has not joined", Play("p2 Interact"));
        Assert.Contains("unknown command: jump", Play("jump"));
        Assert.Null(Find("Right Held Item"));
        // Pressing space twice joins player 2 only once, with one sprite and the right held slot.
        Play("press space", "press space");
        Assert.Equal("Empty Frame", Find("Right Held Item").What);
        Assert.Equal(1, Look().Count(s => s.Name == "Player 2 Sprite"));
        Play("p2 Movement 0 1", "wait 0.2");
        // One unit in 0.2 s at five units a second brings player 2 to y −2.
        Assert.Equal(-2f, Find("Player 2 Sprite").Y);
    }

    [Fact]
    public void CrateGivesItsItemAfterFourRightKeysAndAWrongKeyRestarts()
    {
        Play("wait 3.5");
        GoTo(0f, -1f);
        Assert.NotNull(Find("Wing Interact Prompt"));
        Assert.Contains("Audio plays Pip", Play("p1 Interact"));
        List<string> keys = Enumerable.Range(1, 4).Select(k => Find("Wing Key " + k).What).ToList();
        Assert.Equal(new[] { "Down", "Left", "Right", "Up" }, keys.OrderBy(k => k));
        Assert.Null(Find("Wing Interact Prompt"));

        Play("p1 Dpad" + keys[0]);
        // Any direction but the second key counts as wrong, keys[0] included. After the error the
        // same four keys show in the same order, so the combo restarts but is not redrawn.
        string wrong = keys.First(k => k != keys[1]);
        Assert.Contains("Audio plays Error", Play("p1 Dpad" + wrong));
        Assert.Equal(keys, Enumerable.Range(1, 4).Select(k => Find("Wing Key " + k).What));

        // A pressed key shows its Pressed sprite and sits lower than at rest.
        float restY = Find("Wing Key 1").Y;
        string played = Play("p1 Dpad" + keys[0], "wait 0.1");
        Assert.Contains("Audio plays Tinker", played);
        Assert.Equal(keys[0] + " Pressed", Find("Wing Key 1").What);
        Assert.True(Find("Wing Key 1").Y < restY);
        Play(keys.Skip(1).Select(k => "p1 Dpad" + k).Concat(new[] { "wait 0.1" }).ToArray());
        Assert.Equal("Wing", Find("Left Held Item").What);
        // The item is held 0.1 s after the last key while key 4 still shows; 0.1 s later the combo
        // is hidden and Interact opens a new one.
        Assert.NotNull(Find("Wing Key 4"));
        Play("wait 0.1");
        Assert.Null(Find("Wing Key 4"));
        Assert.Contains("Audio plays Pip", Play("p1 Interact"));

        keys = Enumerable.Range(1, 4).Select(k => Find("Wing Key " + k).What).ToList();
        // After half a combo the player leaves and comes back. The combo shown after the new
        // Interact is then accepted in full without an Error.
        Play("p1 Dpad" + keys[0], "p1 Dpad" + keys[1]);
        GoTo(0f, -3f);
        GoTo(0f, -1f);
        Play("p1 Interact");
        keys = Enumerable.Range(1, 4).Select(k => Find("Wing Key " + k).What).ToList();
        Assert.DoesNotContain("Error", Play(keys.Select(k => "p1 Dpad" + k).ToArray()));
    }

    [Fact]
    public void ShipsArriveFromTheirPoolsAndShowOnTheirPanels()
    {
        // At 4 s no ship is listed yet; by 9 s both have docked, at x ±4 and y 3.7.
        Play("wait 4");
        Assert.Null(Find("Left Item 1"));
        string played = Play("wait 5");
        Assert.Equal(2, Count(played, "plays Ship Idle"));
        List<Shown> shown = Look();
        Shown right = shown.Single(s => s.Name.EndsWith("Ship(Clone)") && s.X == 4f);
        Shown left = shown.Single(s => s.Name.EndsWith("Ship(Clone)") && s.X == -4f);
        Assert.Equal((3.7f, 3.7f), (right.Y, left.Y));
        // The panels are crossed: the ship at x 4 shows on the left panel and the one at x −4 on
        // the right, which is why RepairShip pairs "Left" with dock x 4.
        Assert.Equal(right.What, shown.Single(s => s.Name == "Left Ship Image").What);
        Assert.Equal(left.What, shown.Single(s => s.Name == "Right Ship Image").What);
        // A ship's sprite name is its object name without the "(Clone)" that Instantiate appends.
        Assert.Equal(right.What, right.Name.Replace("(Clone)", ""));
        Assert.Contains(shown, s => s.Name == "Left Item 1" && _items.Contains(s.What) && s.Scale == 0.24f);

        // An unknown pool colour gives null and a warning line.
        Assert.Null(ObjectPooler.instance.SpawnFromPool("Purple", new Vector3(), null, null, null));
        Assert.Contains("Warning: Pool with color Purple does not exist!", _out.ToString());
    }

    [Fact]
    public void RepairedShipScoresLeavesAndIsReplaced()
    {
        Play("wait 6");
        string played = RepairShip("Left", 4f) + Play("wait 3.6");
        Assert.Contains("Bell Ring", played);
        Assert.Contains("plays Ship Launch", played);
        Assert.Contains("plays Ship Land", played);
        List<Shown> shown = Look();
        Assert.Equal("100", shown.Single(s => s.Name == "Score").What);
        // After 3.6 s the score is 100 and the repaired ship and its icons are gone. A ship is
        // listed at x 4 again only 2.5 s later, though a landing already plays in the 3.6 s.
        Assert.DoesNotContain(shown, s => s.Name.StartsWith("Left Item ") || (s.Name.EndsWith("Ship(Clone)") && s.X == 4f));
        Play("wait 2.5");
        Assert.Contains(Look(), s => s.Name.EndsWith("Ship(Clone)") && s.X == 4f);
    }

    [Fact]
    public void PatienceDrainsAndCostsScoreButNeverBelowZero()
    {
        Play("wait 13");
        Shown bar = Find("Right Patience");
        // At 13 s the right ship's patience bar reads about 30.
        Assert.InRange(float.Parse(bar.What, CultureInfo.InvariantCulture), 29.9f, 30.1f);
        Assert.Equal("0.25, 0.75, 0.00", Find("Right Patience Fill").Colour);
        RepairShip("Left", 4f);
        Play("wait 0.1");
        Assert.Equal("100", Find("Score").What);
        // Time.time counts host frames, so this waits until 43.2 s whatever the repair walk cost.
        // By then 60 points are lost and the right bar reads between 39.8 and 40.
        Play(Wait(43.2f - Time.time));
        Assert.Equal("40", Find("Score").What);
        Assert.InRange(float.Parse(Find("Right Patience").What, CultureInfo.InvariantCulture), 39.8f, 40f);
        // After 45 s more the score shows 0, not a negative value.
        Play("wait 45");
        Assert.Equal("0", Find("Score").What);
    }

    [Fact]
    public void PromptsBlinkBobAndPulse()
    {
        // Six looks 0.2 s apart at the Fuel Tank crate (2, −1). The prompt switches between two
        // sprites, the icon's y takes more than two values within −0.5 to −0.3, and the Go
        // button's scale takes more than two within 1 to 2.
        Play("wait 3.5");
        GoTo(2f, -1f);
        var blink = new HashSet<string>();
        var bob = new HashSet<float>();
        var pulse = new HashSet<float>();
        for (int i = 0; i < 6; i++)
        {
            List<Shown> shown = Look();
            blink.Add(shown.Single(s => s.Name == "Fuel Tank Interact Prompt").What);
            bob.Add(shown.Single(s => s.Name == "Fuel Tank Icon").Y);
            pulse.Add(shown.Single(s => s.Name == "Go Button").Scale);
            Play("wait 0.2");
        }
        Assert.Equal(new[] { "Interact", "Interact Pressed" }, blink.OrderBy(s => s));
        Assert.True(bob.Min() >= -0.5f && bob.Max() <= -0.3f && bob.Count > 2);
        Assert.True(pulse.Min() >= 1f && pulse.Max() <= 2f && pulse.Count > 2);
    }

    /// <summary>
    /// An empty type used only as a rule tile's type argument.
    /// </summary>
    private class Stone
    {
    }

    [Fact]
    public void RuleTilesReportTheirNeighbourType()
    {
        // A tile generic over Stone reports Stone as its neighbour type, not RuleTile.
        Assert.Equal(typeof(Stone), ScriptableObject.CreateInstance<IsometricRuleTile<Stone>>().m_NeighborType);
        Assert.Equal(typeof(Stone), ScriptableObject.CreateInstance<HexagonalRuleTile<Stone>>().m_NeighborType);
        Assert.IsAssignableFrom<RuleTile>(ScriptableObject.CreateInstance<IsometricRuleTile>());
    }

    [Fact]
    public void PooledShipComesBackEmptyFacingItsNewDock()
    {
        Play("wait 6");
        List<GameObject> docked = ObjectPooler.instance.poolDict.Values.SelectMany(q => q).Where(s => s.activeSelf).ToList();
        // The ship at "Right SP" is the one the "Left" panel and dock x 4 serve.
        GameObject ship = docked.Single(s => s.GetComponent<ShipBehavior>().SpawnPoint.spawnPointName == "Right SP");
        Queue<GameObject> pool = ObjectPooler.instance.poolDict.Values.Single(q => q.Contains(ship));
        // Pool keys are colours and are compared with ShipSO.color below.
        List<string> colours = docked.Select(s => ObjectPooler.instance.poolDict.Single(p => p.Value.Contains(s)).Key).ToList();
        FieldInfo shipData = typeof(ShipManager).GetField("_shipData", BindingFlags.Instance | BindingFlags.NonPublic);
        var data = (List<ShipSO>)shipData.GetValue(ShipManager.instance);

        // The right dock's next ship comes from the pool that neither docked ship is from.
        shipData.SetValue(ShipManager.instance, data.Where(d => !colours.Contains(d.color)).ToList());
        RepairShip("Left", 4f);
        Play("wait 3.6");
        Assert.False(ship.activeSelf);

        // The left dock's next ship is this one: its pool sends it first and its data is the only one.
        while (pool.Peek() != ship)
        {
            // Rotating the queue keeps the other ships in order and brings ship to the front.
            pool.Enqueue(pool.Dequeue());
        }
        // With only this ship's data, repairing the other ship makes ship the next arrival at the
        // left dock.
        shipData.SetValue(ShipManager.instance, data.Where(d => d.shipName == ship.GetComponent<ShipBehavior>().ShipName).ToList());
        RepairShip("Right", -4f);
        Play("wait 9");
        Assert.True(ship.activeSelf);
        // After 9 s ship is active again at the other dock, with rotation y 0.
        Assert.Equal(0f, ship.transform.localRotation.eulerAngles.y);
        var asked = (List<BrokenItemsSO>)typeof(ShipBehavior).GetField("_activeBrokenItemsList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ship.GetComponent<ShipBehavior>());
        // Its request list is as long as the right panel's icon list, so nothing from its first
        // visit is left over.
        Assert.Equal(Look().Count(s => s.Name.StartsWith("Right Item ")), asked.Count);
        Assert.Contains("Bell Ring", RepairShip("Right", -4f) + Play("wait 3.6"));
        Assert.False(ship.activeSelf);
    }
}
