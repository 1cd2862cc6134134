/*
 * Plain data holder for deck items, three quantities and hex cells; the item and cell arrays start
 * empty.
 */
using System;
using Math=System.Math;

public sealed class Layout {
		public DeckItem[] Items = new DeckItem[0];
		public int[] Quantities = new int[3];
		public Hex[] Cells = new Hex[0];
}
