/*
 * Holds a save's name, timestamp and tint colour as plain fields.
 */
using System;

public sealed class SaveRecord
{
	public string Name;

	public DateTime Timestamp;

	public Color Tint;
}
