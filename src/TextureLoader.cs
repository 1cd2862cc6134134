/*
 * Turns sprite art on disk into GPU textures in two stages. LoadFrames hands out placeholder
 * Texture objects at once and queues their SpriteAnimation on the render state, and ProcessQueue
 * later fills those same objects in place. Before uploading, NeedsReload rebuilds a full-size and
 * a downsampled ImageArchive cache from .atex or .psd art when the cache is missing or older than
 * the art, reading per-sprite options from a .cropinfo.txt file beside it. A background task then
 * reads the cache for the current camera mode and streams it through a blocking queue to the
 * calling thread, which creates the native textures and runs the update callback between steps.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using SDL2;

public static class TextureLoader
{
    /// <summary>
    /// Suffixes tried for each extensionless frame name. When both files exist with equal write
    /// times, .atex wins, because only a strictly newer timestamp replaces the earlier match.
    /// </summary>
    static string[] PsdArtExtensions = new[] { ".atex", ".psd" };
    /// <summary>
    /// Static lock shared by every thread, so only one native image decode runs at a time.
    /// </summary>
    static object DecompressionLock = new object();

    public static Texture CreateSolidTexture(Color tint)
    {
        // The tint is packed to bytes and written as one RGBA pixel, so the result is a 1x1
        // texture.
        PixelColor packedTint = tint.Packed();
        var whiteTexture = RenderBridge.CreateTextureFromImage(new PixelImage(PixelFormat.RGBA, 1, 1, new byte[] { packedTint.R, packedTint.G, packedTint.B, packedTint.A }));

        if (DebugFlags.Enabled)
            RenderBridge.GetNativeApi().SetTextureDebugName(whiteTexture.BackendTextureObject, "GetWhiteTexture");

        return whiteTexture;
    }

    public static Texture Load(string virtPath, PixelFormat type)
    {
        // Wraps LoadFrames with a single frame named after the path. The returned texture is still
        // a placeholder with a zero size and no backend object until ProcessQueue uploads it.
        return LoadFrames(virtPath, new[] { virtPath }, type)[0];
    }

    public static Texture[] LoadFrames(string virtPath, string[] spriteFrames, PixelFormat type)
    {
        // Names must come without an extension, since NeedsReload appends .atex and .psd itself.
        // Any name for which GetExtension finds a suffix is rejected before anything is queued.
        foreach (var frameName in spriteFrames) {
            if (System.IO.Path.GetExtension(frameName) != string.Empty) {
                // This is just a rough heuristic that isn't guaranteed to catch all cases where you use a dot in a sprite name
                throw new System.ArgumentException($"'{frameName}' is not allowed to have a file extension. Note that you're allowed to have a dot in the middle of the sprite name, so it might just not be an extension.");
            }
        }
        var task = new SpriteAnimation {
            Name = virtPath,
            Frames = spriteFrames.Select(name => new TextureFrameSource(name, CreateNotLoadedTexture(type, name))).ToArray(),
        };

        // The animation goes on both lists: ProcessQueue clears NewTextureLoadingTasks after each
        // pass, while TextureLoadingTasks keeps it.
        RenderBridge.GetRenderState().TextureLoadingTasks.Add(task);
        RenderBridge.GetRenderState().NewTextureLoadingTasks.Add(task);

        return task.Frames.Select(i => i.Texture).ToArray();
    }

    /// <summary>
    /// A zero BackendTextureObject marks the texture as not yet uploaded, and ProcessQueue tests
    /// exactly that.
    /// </summary>
    private static Texture CreateNotLoadedTexture(PixelFormat imageType, Maybe<string> diskName) {
        return new Texture {
            Size = Vector2.Zero,
            ImageSizeInPixels = Index2.Zero,
            BackendTextureObject = IntPtr.Zero,
            IsAdditivelyBlended = false,
            ImageType = imageType,
            DiskFilename = diskName,
        };
    }

    public static bool NeedsReload(SpriteAnimation src)
    {
        // With the disk cache flag off, nothing is rebuilt and the existing cache is read as it
        // is.
        if (!DebugFlags.CreateDiskCache)
            return false;

        DateTime cacheTimestamp;
        bool isCacheFound = ImageArchive.TryReadHeader(src.Name, out cacheTimestamp);
        // First pass finds the newest write time across every frame's art files, so one edited
        // frame rebuilds the whole animation's cache.
        DateTime latestSourceTimestamp = DateTime.MinValue;
        foreach (var sprite in src.Frames) {
            foreach (var extension in PsdArtExtensions) {
                var path = Path.Combine(GameConstants.ContentRoot, sprite.DiskName + extension);
                if (File.Exists(path)) {
                    var timestamp = File.GetLastWriteTime(path);
                    if (timestamp > latestSourceTimestamp) {
                        latestSourceTimestamp = timestamp;
                    }
                }
            }
        }

        // The cache is kept only if its header exists and no art file is newer than its timestamp.
        if (isCacheFound && latestSourceTimestamp <= cacheTimestamp)
            return false;

        var archive = new ImageArchive();
        var downsampledArchive = new ImageArchive();
        foreach (var sprite in src.Frames) {
            string pngFilepath = null;
            DateTime pngTimestamp = DateTime.MinValue;
            foreach (var extension in PsdArtExtensions) {
                var path = Path.Combine(GameConstants.ContentRoot, sprite.DiskName + extension);
                if (File.Exists(path)) {
                    var timestamp = File.GetLastWriteTime(path);
                    if (timestamp > pngTimestamp) {
                        pngFilepath = path;
                        pngTimestamp = timestamp;
                    }
                }
            }
            // A frame with neither an .atex nor a .psd file stops the whole rebuild with a
            // GameException.
            if (pngFilepath == null) {
                throw new GameException("Couldn't find an art file among real directories for virt path '" + sprite.DiskName + "'.");
            }

            var cropInfoExclusiveEnd = pngFilepath + ".cropinfo.txt";
            bool clearAlphaChannel = false;
            bool alphaMaskClear = true;
            Vector2 drawingOrigin = Vector2.Zero;
            int animationSpeed = 0;
            if (File.Exists(cropInfoExclusiveEnd)) {
                // Each line is lowercased and trimmed, then matched against the options in order,
                // so one line sets at most one option. For example "origin 0.5,1" sets the drawing
                // origin to (0.5, 1) using invariant-culture parsing, and a malformed origin is
                // ignored.
                foreach (var line in from l in File.ReadAllLines(cropInfoExclusiveEnd) select l.ToLowerInvariant().Trim()) {
                    if (line.Contains("clear-alpha-mask")) {
                        clearAlphaChannel = true;
                    } else if (line.Contains("ignore-alpha")) {
                        alphaMaskClear = false;
                    } else if (line.StartsWith("origin ")) {
                        var values = line.Substring(7).Split(',');
                        Vector2 resultOrigin = default(Vector2);
                        if (values.Length == 2 && float.TryParse(values[0], CultureInfo.InvariantCulture, out resultOrigin.X) && float.TryParse(values[1], CultureInfo.InvariantCulture, out resultOrigin.Y)) {
                            drawingOrigin = resultOrigin;
                        }
                    } else if (line.StartsWith("animation-speed ")) {
                        // A failed parse leaves animationSpeed at 0, because TryParse writes 0 to
                        // its out argument when it fails.
                        int.TryParse(line.Substring(16), out animationSpeed);
                    }
                }
            }

            PixelImage image;
            if (pngFilepath.EndsWith(".atex")) {
                image = LoadBitmap(pngFilepath, alphaMaskClear);
            } else if (pngFilepath.EndsWith(".psd")) {
                // The ignore-alpha option applies only to .atex files, and a .psd with that option
                // throws.
                if (!alphaMaskClear) {
                    throw new GameException("Tried to ignore alpha mask, but we don't support ignoring alpha when loading PSDs yet.");
                }
                image = PsdImage.LoadRgbaImage(pngFilepath);
            } else {
                throw new UnsupportedShapeException();
            }

            // The culling bounds default to the whole image. For a PSD, two or more vertical
            // guides replace the X span with their min and max, and horizontal guides do the same
            // for Y. For example, vertical guides at 10, 50 and 30 give X from 10 to 50.
            var guidesRange = Range2.WithSize(Index2.Zero, image.Size);
            if (pngFilepath.EndsWith(".psd")) {
                var guides = PsdImage.ReadGuideFile(pngFilepath);
                var cameraBoxV = guides.Where(guide => guide.Image == GuideOrientation.Vertical).Select(guide => (int)guide.ToTiles()).ToArray();
                var cameraBoxH = guides.Where(guide => guide.Image == GuideOrientation.Horizontal).Select(guide => Y2psd(image.GetHeight(), guide)).ToArray();
                if (cameraBoxV.Length >= 2) {
                    guidesRange = new Range2(new Index2(cameraBoxV.Min(), guidesRange.Start.Y), new Index2(cameraBoxV.Max(), guidesRange.End.Y));
                }
                if (cameraBoxH.Length >= 2) {
                    guidesRange = new Range2(new Index2(guidesRange.Start.X, cameraBoxH.Min()), new Index2(guidesRange.End.X, cameraBoxH.Max()));
                }
            }

            Vector2 collisionCenterPixels = Vector2.Zero;
            // For creature and world art in RGBA, the collision center is the mean position of
            // pixels that are exactly opaque magenta (255,0,255,255). With width 8, byte offset 40
            // is pixel 10, which is (2,1). With no such pixel the center stays at zero.
            if ((sprite.DiskName.Contains("definitions/creatures") || sprite.DiskName.Contains("definitions/world")) && image.Format == PixelFormat.RGBA) {
                int count = 0;
                for (int i = 0; i < image.Pixels.Length; i += 4) {
                    byte r = image.Pixels[i + 0];
                    byte g = image.Pixels[i + 1];
                    byte b = image.Pixels[i + 2];
                    byte a = image.Pixels[i + 3];
                    if (r == 255 && g == 0 && b == 255 && a == 255) {
                        collisionCenterPixels += new Vector2((i / 4) % image.GetWidth(), (i / 4) / image.GetWidth());
                        count++;
                    }
                }
                if (count > 0) {
                    collisionCenterPixels /= count;
                }
            }

            // For single-channel textures, only the first byte of each RGBA pixel is kept, giving
            // one byte per pixel.
            if (sprite.Texture.ImageType == PixelFormat.R) {
                var newData = new byte[image.GetWidth() * image.GetHeight()];
                for (int i = 0; i < newData.Length; i++) {
                    newData[i] = image.Pixels[i * 4];
                }
                image = new PixelImage(PixelFormat.R, image.Size, newData);
            }

            if (clearAlphaChannel) {
                for (int i = 3; i < image.Pixels.Length; i += 4) {
                    image.Pixels[i] = 0;
                }
            }

            // Pass 0 writes the full-size entry and pass 1 the downsampled one, so both archives
            // hold one entry per frame in frame order. ProcessQueue relies on that order when it
            // matches entries to frames by index.
            for (int f = 0; f < 2; f++) {
                bool isFullSize = f == 0;
                var dir = isFullSize ? archive : downsampledArchive;
                var frame = new InputState();
                dir.Entries.Add(frame);

                frame.Bounds = guidesRange;
                frame.CollisionCenter = collisionCenterPixels;
                frame.DrawingOrigin = drawingOrigin;
                frame.AnimationSpeed = animationSpeed;
                if (isFullSize) {
                    frame.Target = image;
                    frame.Cell = image.Size;
                } else {
                    frame.Target = image.Downsample();
                    // The downsampled cell size is the full size with odd sides rounded up to
                    // even.
                    frame.Cell = new Index2(WriteableEvenNumber(image.Size.X), WriteableEvenNumber(image.Size.Y));
                }
            }
        }

        // Full size is stored for CameraMode.Default and the downsampled copy for
        // CameraMode.ZoomedOut, and CpuWorker later reads the one for the current mode.
        archive.Save(src.Name, CameraMode.Default);
        downsampledArchive.Save(src.Name, CameraMode.ZoomedOut);

        // True tells ProcessQueue to re-upload this animation even if its textures already have
        // backend objects.
        return true;
    }

    /// <summary>
    /// Adds the low bit, so odd values round up and even ones stay: 5 becomes 6 and 4 stays 4.
    /// </summary>
    static int WriteableEvenNumber(int n) => n + (n & 1);

    public static bool ProcessPending()
    {
        return ProcessQueue(() => { }, onTextureLoaded: _ => { });
    }

    /// <summary>
    /// Runs on a worker task and reads each queued archive for one camera mode. The finally block
    /// always posts null, even when a load throws, so the consumer loop ends and the exception
    /// surfaces through the awaited task.
    /// </summary>
    static void CpuWorker(CameraMode mode, List<SpriteAnimation> newTextureLoadingTasks, BlockingCollection<WorkItem> gpuQueue)
    {
        try {
            foreach (var src in newTextureLoadingTasks) {
                var sourceData = ImageArchive.Load(src.Name, mode);
                gpuQueue.Add(new WorkItem { Source = src, Data = sourceData });
            }
        } finally {
            gpuQueue.Add(null);
        }
    }

    public static bool ProcessQueue(Action update, Action<Texture> onTextureLoaded)
    {
        // The camera mode is read once, on the calling thread, and the worker uses it for the
        // whole pass.
        var cameraMode = GameLogic.GetCameraMode();
        bool anyTextureNeeded = false;
        var newTextureLoadingTasks = new List<SpriteAnimation>();
        foreach (var src in RenderBridge.GetRenderState().NewTextureLoadingTasks) {
            // NeedsReload runs on the calling thread for every new animation before the worker
            // starts, so cache rebuilds happen before any archive is read.
            bool needsRebuildDiskCache = NeedsReload(src);
            var needs = src.Frames.Any(n => n.Texture.BackendTextureObject == IntPtr.Zero) || needsRebuildDiskCache;
            if (needs) {
                newTextureLoadingTasks.Add(src);
            }
        }

        using (var queue = new BlockingCollection<WorkItem>()) {
            var worker = Task.Run(() => CpuWorker(cameraMode, newTextureLoadingTasks, queue));

            // Collect new textures from CPU workers.
            while (true) {
                // The 4 ms timeout keeps update() running at least once per wait while the worker
                // is still reading from disk.
                var hasResult = queue.TryTake(out var newTexture, 4);
                update();
                if (hasResult) {
                    if (newTexture == null) { // Worker finished.
                        break;
                    }
                    for (int i = 0; i < newTexture.Data.Entries.Count; i++) {
                        var frameSourceData = newTexture.Data.Entries[i];
                        var texture = newTexture.Source.Frames[i].Texture;
                        update();
                        // On a reload, the previous native texture is destroyed before the same
                        // Texture object receives its new one.
                        if (texture.BackendTextureObject != IntPtr.Zero) {
                            RenderBridge.GetNativeApi().DestroyTexture(texture.BackendTextureObject);
                        }
                        update();
                        texture.Size = frameSourceData.Cell.ToVector2();
                        texture.ImageSizeInPixels = frameSourceData.Target.Size;
                        texture.BackendTextureObject = RenderBridge.GetNativeApi().CreateTexture(texture.ImageType, frameSourceData.Target.Pixels, (uint)frameSourceData.Target.GetWidth(), (uint)frameSourceData.Target.GetHeight());
                        texture.CullingInPixels = frameSourceData.Bounds;
                        texture.CollisionCenterPixels = frameSourceData.CollisionCenter;
                        texture.DrawingOrigin = frameSourceData.DrawingOrigin;
                        texture.AnimationSpeed = frameSourceData.AnimationSpeed;

                        update();
                        if (DebugFlags.Enabled) {
                            string label = $"Sprite {newTexture.Source.Frames[i].DiskName}";
                            RenderBridge.GetNativeApi().SetTextureDebugName(texture.BackendTextureObject, label);
                        }

                        // Set once per uploaded frame. It decides both the return value and
                        // whether the render state is reset.
                        anyTextureNeeded = true;
                        onTextureLoaded(texture);
                        update();
                    }
                }
            }
            // Waits for the worker after its null sentinel and rethrows any exception it raised.
            worker.GetAwaiter().GetResult();
        }

        // Every animation queued before this pass is dropped from the new list, including those
        // that needed no upload.
        RenderBridge.GetRenderState().NewTextureLoadingTasks.Clear();
        if (anyTextureNeeded) {
            RenderBridge.ResetRenderState();
        }
        return anyTextureNeeded;
    }

    public static PixelImage LoadBitmap(string virtpath, bool alphaMaskClear)
    {
        // An image that fails to load turns into a GameException here, while TryLoadSurface
        // returns an empty Maybe.
        var image = TryLoadSurface(virtpath, alphaMaskClear);
        if (!image.HasValue()) {
            throw new GameException("ImageSharp got confused by the (virtual)file " + virtpath);
        }
        return image.GetValue();
    }

    public static unsafe Maybe<PixelImage> TryLoadSurface(string virtpath, bool alphaMaskClear)
    {
        PixelImage image;

        lock (DecompressionLock) {
            var surface = (SDL.SDL_Surface*)SdlImageNative.Load(virtpath);
            if (surface == null) {
                return MaybeHelper.None;
            }

            var format = (SDL.SDL_PixelFormat*)surface->format;
            // SDL's ABGR8888 is a packed 32-bit format, so on little-endian hosts its bytes sit in
            // memory as R, G, B, A, which matches PixelFormat.RGBA.
            if (format->format != SDL.SDL_PIXELFORMAT_ABGR8888) {
                var oldSurface = surface;
                surface = (SDL.SDL_Surface*)SDL.SDL_ConvertSurfaceFormat((IntPtr)surface, SDL.SDL_PIXELFORMAT_ABGR8888, 0);
                SDL.SDL_FreeSurface((IntPtr)oldSurface);
            }

            // Rows must have no padding, so that one contiguous copy of pitch times height bytes
            // is the whole image.
            if (surface->pitch != surface->w * 4) {
                throw new GameException("Unexpected pitch when loading a PNG and converting it into raw data.");
            }

            var pixelData = new byte[surface->pitch * surface->h];
            Marshal.Copy(surface->pixels, pixelData, 0, pixelData.Length);

            image = new PixelImage(PixelFormat.RGBA, surface->w, surface->h, pixelData);

            SDL.SDL_FreeSurface((IntPtr)surface);
        }

        // The flip and alpha pass touch only managed bytes, so they run outside the lock.
        image.FlipVertical();
        if (alphaMaskClear) {
            ClearTheAlphaPxLikeTheGameDid(image);
        }

        return image;
    }

    /// <summary>
    /// Multiplies each color channel by alpha with integer division and leaves alpha unchanged. For
    /// example, r = 200 and a = 128 give 200 * 128 / 255 = 100.
    /// </summary>
    static void ClearTheAlphaPxLikeTheGameDid(PixelImage image)
    {
        int width = image.GetWidth();
        int height = image.GetHeight();
        byte[] cols = image.Pixels;
        for (int i = 0; i < width * height; ++i) {
            byte r = cols[i * 4 + 0];
            byte g = cols[i * 4 + 1];
            byte b = cols[i * 4 + 2];
            byte a = cols[i * 4 + 3];
            r = (byte)(r * a / 255);
            g = (byte)(g * a / 255);
            b = (byte)(b * a / 255);
            cols[i * 4 + 0] = r;
            cols[i * 4 + 1] = g;
            cols[i * 4 + 2] = b;
            cols[i * 4 + 3] = a;
        }
    }

    /// <summary>
    /// Mirrors a horizontal guide position against the image height: with height 100, a guide at 20
    /// gives row 100 - 20 - 1 = 79.
    /// </summary>
    static int Y2psd(int height, PsdGuide guide) => (int)(height - guide.ToTiles() - 1f);

    /// <summary>
    /// Carries one animation and its loaded archive from the worker to the calling thread, where a
    /// null item means the worker is done.
    /// </summary>
    private sealed class WorkItem
    {
        public SpriteAnimation Source;
        public ImageArchive Data;
    }
}
