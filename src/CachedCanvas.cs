/*
 * Keeps one lazily built render target per canvas, at the logical size or half of it, and rebuilds
 * it when that size changes. RenderWithClear builds and clears the target, while TakeTarget only
 * returns an existing one; both mark it as used. Each call of the static ReleaseStale ages every
 * live canvas and frees any target not used for more than two calls. A static set tracks the
 * canvases that hold a target.
 */
using System.Collections.Generic;
using System.Linq;

#nullable disable
public sealed class CachedCanvas
{
  private Index2 size;
  public bool UseFiltering;
  public bool AlwaysFullSize;
  private Index2 targetSize;
  private int idleFrames;
  private TextureSprite target;
  private static readonly bool DebugLog;
  /// <summary>
  /// Holds each canvas from target creation until ReleaseTarget, so ReleaseStale can reach it; the
  /// set keeps it referenced in the meantime.
  /// </summary>
  private static HashSet<CachedCanvas> liveCanvases = new HashSet<CachedCanvas>();

  public CachedCanvas()
    : this(Index2.Zero)
  {
  }

  public CachedCanvas(Index2 a, bool b = false, bool c = false)
  {
    this.Resize(a);
    this.UseFiltering = b;
    this.AlwaysFullSize = c;
  }

  public Index2 GetSize() => this.size;

  private void SetSize(Index2 a) => this.size = a;

  public int GetWidth() => this.GetSize().X;

  public int GetHeight() => this.GetSize().Y;

  public bool HasTarget() => this.target != null;

  public void Resize(Index2 a)
  {
    // Even sizes let the half-size target be exactly half, for example 640×360 gives 320×180.
    // Resizing keeps the old target, and the next RenderWithClear sees the size change and
    // rebuilds it.
    if (a.X % 2 != 0 || a.Y % 2 != 0)
      throw new GameException(ResourceStrings.DecodeString(604516665));
    this.SetSize(a);
  }

  public TextureSprite TakeTarget(bool a)
  {
    // With a true, a target whose size no longer matches also throws, so RenderWithClear must run
    // first.
    if (this.NeedsRebuild(a))
      throw new GameException(ResourceStrings.DecodeString(604516718));
    this.idleFrames = 0;
    return this.target;
  }

  public TextureSprite RenderWithClear(Color a)
  {
    Index2 desiredSize = this.GetTargetSize();
    if (desiredSize != this.targetSize)
    {
      this.ReleaseTarget();
      if (CachedCanvas.DebugLog)
        Log.Write(ResourceStrings.DecodeString(604517086));
    }
    if (this.target == null)
    {
      // A canvas built with the default constructor has size zero and fails here until it is
      // resized.
      if (desiredSize.X <= 0 || desiredSize.Y <= 0)
        throw new GameException(ResourceStrings.DecodeString(604516909));
      this.target = RenderBridge.CreateFontAtlas(desiredSize.X, desiredSize.Y, this.GetSize().X, this.GetSize().Y, this.UseFiltering);
      this.targetSize = desiredSize;
      CachedCanvas.liveCanvases.Add(this);
      if (CachedCanvas.DebugLog)
        Log.Write(ResourceStrings.DecodeString(604516876));
    }
    this.idleFrames = 0;
    using (SpriteBatch.SaveState())
    {
      SpriteBatch.SetTarget(this.target);
      SpriteBatch.ClearTarget(a);
    }
    return this.target;
  }

  public bool NeedsRebuild(bool a)
  {
    if (a && this.GetTargetSize() != this.targetSize)
      return true;
    return this.target == null;
  }

  private Index2 GetTargetSize()
  {
    if (this.AlwaysFullSize)
      return this.GetSize();
    // When GameLogic.UseFullSizeRenderTargets() is false, the target is half the logical size.
    if (!GameLogic.UseFullSizeRenderTargets())
      return this.GetSize() / 2;
    return this.GetSize();
  }

  public static void ReleaseStale()
  {
    // Loops over a copy because ReleaseTarget removes entries from the set during the loop.
    foreach (CachedCanvas c in CachedCanvas.liveCanvases.ToArray<CachedCanvas>())
    {
      ++c.idleFrames;
      // Each use resets the counter to 0, so a target survives two calls and is freed on the third
      // call without use.
      if (c.idleFrames > 2)
      {
        c.ReleaseTarget();
        if (CachedCanvas.DebugLog)
          Log.Write(ResourceStrings.DecodeString(604516977));
      }
    }
    if (!CachedCanvas.DebugLog)
      return;
    Log.WriteValue(ResourceStrings.DecodeString(604516941), CachedCanvas.liveCanvases.Count);
  }

  private void ReleaseTarget()
  {
    if (this.target != null)
    {
      RenderBridge.DisposeFontAtlas(this.target);
      this.target = null;
    }
    CachedCanvas.liveCanvases.Remove(this);
  }
}
