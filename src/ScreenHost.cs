/// <summary>
/// Holds a stack of screens plus opacity, visibility, duration and a background change.
/// </summary>
public sealed class ScreenHost
{
	public SimpleStack<IScreen> Screens = new SimpleStack<IScreen>();

	public float Opacity;

	public ScreenStackChange Background = ScreenStackChange.CreateNone();

	public bool IsVisible;

	public float Duration;
}
