using System;
using UnityEngine.Tilemaps;

namespace UnityEngine
{
    /// <summary>
    /// A Rule Tile that allows rotations and mirrors of the rules.
    /// For Isometric Grid Layout
    /// </summary>
    [Serializable]
    [CreateAssetMenu(fileName = "New Isometric Rule Tile", menuName = "Tiles/Isometric Rule Tile")]
    public class IsometricRuleTile : RuleTile
    {
    }
}
