/*
 * Holds the saved game settings for misère play and for which domino orientations each player may
 * place, on top of the shared Options. Orientation choices are stored per player index as
 * HORIZONTAL, VERTICAL or BOTH. A player with no entry reads as BOTH because that code is 0.
 */
using GameBackend2D;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CramGame_Domineering
{
    [Serializable]
    public class CramOptions : Options
    {
        /// <summary>
        /// These codes also serve as menu dropdown indices and differ from the GameRules
        /// orientation constants; IsMoveAllowed translates between the two.
        /// </summary>
        public const int HORIZONTAL = 1;
        public const int VERTICAL = 2;
        public const int BOTH = 0;
        public bool IsMissere { get; set; }
        Dictionary<int, int> _playerIndexToAvailableMoves;

        public CramOptions()
        {
            _playerIndexToAvailableMoves = new Dictionary<int, int>();
        }

        public void ToggleMissere()
        {
            if (this.IsMissere)
            {
                IsMissere = false;
            }
            else
            {
                IsMissere = true;
            }
        }

        public int SetPlayerAvailableMoves(int moveType, int index)
        {
            if (!IsIndexWithinPlayerBounds(index))
                return -1;
            if (moveType != HORIZONTAL && moveType != VERTICAL && moveType != BOTH)
                return -1;
            // Remove then Add replaces an existing entry, and Remove does nothing when the index
            // has none.
            _playerIndexToAvailableMoves.Remove(index);
            _playerIndexToAvailableMoves.Add(index, moveType);
            return 0;
        }

        public int GetPlayerAvailableMoves(int index)
        {
            if (!IsIndexWithinPlayerBounds(index))
                return -1;
            int moveType;
            _playerIndexToAvailableMoves.TryGetValue(index, out moveType);
            return moveType;
        }

        public bool IsMoveAllowed(int moveType, int index)
        {
            if (!IsIndexWithinPlayerBounds(index) || (moveType != HORIZONTAL && moveType != VERTICAL && moveType != BOTH))
                throw new ArgumentOutOfRangeException();
            int availableMoves;
            _playerIndexToAvailableMoves.TryGetValue(index, out availableMoves);
            // A player set to BOTH is allowed either orientation. Asking about BOTH itself is true
            // only for a player set to BOTH.
            if (availableMoves == moveType || availableMoves == BOTH)
            {
                return true;
            }
            return false;
        }
    }

}
