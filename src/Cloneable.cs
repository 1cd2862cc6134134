/// <summary>
/// A type that can make an independent copy of itself.
/// </summary>
public interface Cloneable<T>
{
    T Clone();
}
