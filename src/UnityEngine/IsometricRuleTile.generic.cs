using System;
using UnityEngine.Tilemaps;

namespace UnityEngine
{
    /// <summary>
    /// A Rule Tile that allows rotations and mirrors of the rules.
    /// For Isometric Grid Layout
    /// </summary>
    public class IsometricRuleTile<T> : IsometricRuleTile
    {
        /// <summary>
        /// Type of neighbor Tile that should be checked.
        /// </summary>
        public sealed override Type m_NeighborType { get { return typeof(T); } }
    }
}
