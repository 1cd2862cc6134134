/// <summary>
/// Mutable box around a struct value; implicitly converts back, throwing on a null holder.
/// </summary>
public sealed class ValueHolder<T0> where T0 : struct
{
  private T0 value;

  public ValueHolder(T0 value)
  {
    this.value = value;
  }

  public void Set(T0 value)
  {
    this.value = value;
  }

  public static implicit operator T0(ValueHolder<T0> holder) => holder.value;
}
