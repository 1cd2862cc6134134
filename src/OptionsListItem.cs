/*
 * Describes one choice in a pop-up list: the label shown, whether it is the current choice, and
 * the action run when it is picked. OptionsScreen builds these and passes them to
 * OptionsListScreen.
 */
using System;

//============================================================================================================
//	The data for an item in a selectable list.
//============================================================================================================
public sealed class OptionsListItem
{
	public string Label;
	public bool IsChecked;
	/// <summary>
	/// Serializers that honor NonSerialized skip the callback, so a deserialized item has a null
	/// Callback.
	/// </summary>
	[NonSerialized]
	public Action Callback;

	public OptionsListItem() { }

	public OptionsListItem(string label, bool isChecked, Action callback) { Label = label; IsChecked = isChecked; Callback = callback; }

	private string ComposeString() => string.Format(ResourceStrings.DecodeString(604511143), Label, IsChecked, Callback);

	public override string ToString() => ComposeString();
}
