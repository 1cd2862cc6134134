using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

#nullable disable
public sealed class Launcher
{
  /// <summary>
  /// Created when the type initialises, with initial ownership requested.
  /// </summary>
  private static readonly Mutex SingleInstance = new Mutex(true, ResourceStrings.DecodeString(604512214));

  private static void Main(string[] a)
  {
    // This argument makes startup throw at once.
    if (((IEnumerable<string>) a).Contains<string>(ResourceStrings.DecodeString(604512037)))
      throw new GameException(ResourceStrings.DecodeString(604512025));
    // The check runs only with DebugFlags.SingleInstanceOnly. WaitOne(0) does not block, so a
    // second instance exits immediately.
    if (DebugFlags.SingleInstanceOnly && !Launcher.SingleInstance.WaitOne(0, true))
      return;
    GameLogic gameLogic = new GameLogic();
    gameLogic.Initialize();
    // This loop has no exit, so Main ends only through an exception or the process ending inside
    // RunFrame.
    while (true)
      gameLogic.RunFrame();
  }
}
