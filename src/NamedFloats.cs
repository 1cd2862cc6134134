using System.Collections.Generic;

/// <summary>
/// One shared, mutable table of floats keyed by string.
/// </summary>
public static class NamedFloats
{
	public static Dictionary<string, float> Values = new Dictionary<string, float> ();
}
