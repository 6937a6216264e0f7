// Stand-in for the Unity packages that the game's scripts use: uGUI (UnityEngine.UI), TextMeshPro
// (TMPro), the Input System (UnityEngine.InputSystem) and the Tilemap rule tiles. Written from
// their calls; images, sliders and texts show through EngineHost.Look.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.Tilemaps;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;

        internal override string Show()
        {
            return string.Format(CultureInfo.InvariantCulture, "image {0} colour ({1:0.00}, {2:0.00}, {3:0.00})", sprite?.name, color.r, color.g, color.b);
        }
    }

    public class Slider : Behaviour
    {
        public float value;

        internal override string Show() { return string.Format(CultureInfo.InvariantCulture, "slider {0:0.00}", value); }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;

        internal override string Show() { return "text " + text; }
    }
}

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// The value of an action, handed to its On&lt;Action&gt; message.
    /// </summary>
    public class InputValue
    {
        private readonly object _value;

        public InputValue(object value) { _value = value; }

        public T Get<T>() { return (T)_value; }
    }

    /// <summary>
    /// A player's input. The host delivers its actions with SendMessage.
    /// </summary>
    public class PlayerInput : MonoBehaviour
    {
        private static readonly List<PlayerInput> _joined = new List<PlayerInput>();

        /// <summary>
        /// The players in the scene, in the order they joined.
        /// </summary>
        public static IReadOnlyList<PlayerInput> all { get { return _joined.Where(p => p.gameObject.activeInHierarchy).ToList(); } }

        public static new PlayerInput Instantiate(GameObject prefab)
        {
            return Object.Instantiate(prefab).GetComponent<PlayerInput>();
        }

        private void OnEnable()
        {
            if (!_joined.Contains(this))
            {
                _joined.Add(this);
            }
        }
    }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : ScriptableObject { }
}

namespace UnityEngine
{
    /// <summary>
    /// A tile that picks its sprite by rules on its neighbours.
    /// </summary>
    public class RuleTile : TileBase
    {
        /// <summary>
        /// Type of neighbour tile that the rules check.
        /// </summary>
        public virtual Type m_NeighborType { get { return typeof(RuleTile); } }
    }

    public class HexagonalRuleTile : RuleTile { }
}
