/*
 * Counts two hexes as passable when the board finds no line-of-sight blocker between them.
 */
using System;
using Math=System.Math;

public static class MapExtensions {
		public static bool IsPassable(this BattleState board, Hex a, Hex b) {
			return !board.FindLineOfSightBlocker(a, b).HasValue();
		}
}
