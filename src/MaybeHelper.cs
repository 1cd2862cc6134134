/*
 * Builds Maybe values: Some throws ArgumentNullException on null; None is cast to Maybe elsewhere.
 */
using System;

public struct MaybeHelper
{
  public static readonly MaybeHelper None;

  public static Maybe<T> Some<T>(T item)
  {
    if (item == null)
      throw new ArgumentNullException(ResourceStrings.DecodeString(604534510));
    return Maybe<T>.Just(item);
  }
}
