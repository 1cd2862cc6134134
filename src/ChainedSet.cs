/// <summary>
/// A membership test over T. Implementers supply Matches; Contains and the other name ask the
/// same question.
/// </summary>
public interface ChainedSet<T>
{
    bool Matches(T item);

    bool Contains(T item) => Matches(item);
}
