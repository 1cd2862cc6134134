/// <summary>
/// Pairs a native handle with a Texture, both fixed at construction.
/// </summary>
public sealed class NavNode {
    public readonly nint Handle;
    public readonly Texture Texture;

    public NavNode(nint handle, Texture texture) {
        this.Handle = handle;
        this.Texture = texture;
    }
}
