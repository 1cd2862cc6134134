/*
 * Exception type with the usual four constructors, including the protected one for serialization
 * that goes with the Serializable attribute.
 */
using System;
using System.Runtime.Serialization;

#nullable disable
[Serializable]
public sealed class GameLoadException : Exception
{
  public GameLoadException()
  {
  }

  public GameLoadException(string a)
    : base(a)
  {
  }

  public GameLoadException(string a, Exception b)
    : base(a, b)
  {
  }

  protected GameLoadException(SerializationInfo a, StreamingContext b)
    : base(a, b)
  {
  }
}
