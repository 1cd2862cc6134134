/*
 * Draws the rectangle on the first 29 of every 58 calls, with one count shared by all callers.
 * RequestReset makes the count restart at 0 after the next call.
 */
#nullable disable
public static class LineThrottle
{
  private static int frameCounter;
  private static bool resetRequested;

  public static void DrawLimitedLine(Vector2 a, Vector2 b, Color c)
  {
    bool flag = LineThrottle.frameCounter < 29;
    ++LineThrottle.frameCounter;
    LineThrottle.frameCounter %= 58;
    if (flag)
      SpriteBatch.DrawRectangleVec(c, a, b);
    if (!LineThrottle.resetRequested)
      return;
    LineThrottle.frameCounter = 0;
    LineThrottle.resetRequested = false;
  }

  public static void RequestReset() => LineThrottle.resetRequested = true;
}
