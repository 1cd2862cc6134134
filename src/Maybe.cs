using System;
using System.Collections.Generic;

/// <summary>
/// An optional value. The default instance is None, and so is a null reference converted from T.
/// </summary>
public struct Maybe<T> : IEnumerable<T>
{
    private readonly T value;
    private readonly bool hasValue;

    private Maybe(T value)
    {
        this.value = value;
        hasValue = true;
    }

    public static Maybe<T> Just(T value) => new Maybe<T>(value);

    public bool HasValue() => hasValue;

    /// <summary>
    /// Throws InvalidOperationException when there is no value.
    /// </summary>
    public T GetValue()
    {
        if (!hasValue)
        {
            throw new InvalidOperationException();
        }
        return value;
    }

    public bool TryGetValue(out T result)
    {
        result = value;
        return hasValue;
    }

    public T GetValueOrDefault(T fallback) => hasValue ? value : fallback;

    /// <summary>
    /// This when it has a value, otherwise the other Maybe.
    /// </summary>
    public Maybe<T> OrElse(Maybe<T> other) => hasValue ? this : other;

    public void IfPresent(Action<T> action)
    {
        if (hasValue)
        {
            action(value);
        }
    }

    public Maybe<R> Map<R>(Func<T, R> selector) => hasValue ? Maybe<R>.Just(selector(value)) : default(Maybe<R>);

    /// <summary>
    /// Yields the value once when present, nothing otherwise.
    /// </summary>
    public IEnumerator<T> GetEnumerator()
    {
        if (hasValue)
        {
            yield return value;
        }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

    public static implicit operator Maybe<T>(MaybeHelper none) => default(Maybe<T>);

    public static implicit operator Maybe<T>(T value) => value == null ? default(Maybe<T>) : new Maybe<T>(value);

    public static bool operator ==(Maybe<T> a, Maybe<T> b) => a.Equals(b);

    public static bool operator !=(Maybe<T> a, Maybe<T> b) => !a.Equals(b);

    /// <summary>
    /// Two Nones are equal; two values are equal when T's default comparer says so.
    /// </summary>
    public bool Equals(Maybe<T> other)
    {
        if (hasValue != other.hasValue)
        {
            return false;
        }
        return !hasValue || EqualityComparer<T>.Default.Equals(value, other.value);
    }
}
