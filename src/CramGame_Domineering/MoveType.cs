/*
 * The two directions a placed piece can lie in: horizontal or vertical.
 */
using UnityEngine;

namespace CramGame_Domineering
{
    public enum MoveType { HORIZONTAL, VERTICAL }
}
