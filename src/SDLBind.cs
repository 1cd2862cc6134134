/*
 * Wraps SDL and libvorbisfile handles for window and audio output. GameWindow exposes an SDL
 * window and renderer as an IRenderable target and answers window-state queries directly from SDL.
 * It also carries public input-state fields that it never writes itself. AudioStream decodes Ogg
 * Vorbis data into 16-bit samples and adds them, scaled and clamped, into an output buffer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using SDL2;

public sealed class GameWindow : IRenderable
{
	public readonly IntPtr WindowHandle;
	public readonly IntPtr RendererHandle;

	/// <summary>
	/// The size is cached and set only through SetSize, never read back from SDL, so it stays at
	/// its default until SetSize is called.
	/// </summary>
	private Vector2 m_size = default(Vector2);

	public bool IsActive;
	public Vector2 ViewSize;
	public Vector2 MouseDelta;
	public int ScrollDelta;
	public Vector2 DragStart;
	public bool IsDoubleClick;
	public bool IsCloseRequested;
	public float UiScale = 1f;
	public Vector2 CursorPosition = new Vector2(-1f, -1f);
	public HashSet<Key> PressedKeys = new HashSet<Key>();
	public HashSet<Key> HeldKeys = new HashSet<Key>();
	public HashSet<Key> ReleasedKeys = new HashSet<Key>();
	public HashSet<MouseButton> PressedButtons = new HashSet<MouseButton>();
	public HashSet<MouseButton> HeldButtons = new HashSet<MouseButton>();
	public Time LastClickTime = Time.MinValue;
	public List<char> TypedCharacters = new List<char>();
	
	public GameWindow(IntPtr window, IntPtr renderer)
	{
		WindowHandle = window;
		RendererHandle = renderer;
	}
	
	bool IRenderable.WantsSync()
	{
		return true;
	}
	
	public Vector2 GetSize()
	{
		return m_size;
	}

	Vector2 IRenderable.GetSize()
	{
		return GetSize();
	}
	
	public void SetSize(Vector2 position)
	{
		m_size = position;
	}
	
	public float GetWidth()
	{
		return GetSize().X;
	}
	
	public float GetHeight()
	{
		return GetSize().Y;
	}
	
	Index2 IRenderable.SizeAsIndexFloored()
	{
		// Floors each axis, so a width of 1279.6 becomes 1279.
		return GetSize().FlooredToInt();
	}
	
	void IRenderable.Activate()
	{
		RenderBridge.SetRenderTarget(this);
	}
	
	void IRenderable.SetTint(Color color)
	{
		RenderBridge.SetSpriteTint(this, color);
	}
	
	void IRenderable.BeginFrame()
	{
	}
	
	void IRenderable.EndFrame()
	{
	}

	public bool HasKeyboardFocus()
	{
		return (SDL.SDL_GetKeyboardFocus() == WindowHandle);
	}
	
	public bool IsVisible()
	{
		return (SDL.SDL_GetWindowFlags(WindowHandle) & (uint)SDL.SDL_WindowFlags.SDL_WINDOW_HIDDEN) == 0;
	}

	public bool IsFullscreen()
	{
		// SDL_WINDOW_FULLSCREEN_DESKTOP contains the SDL_WINDOW_FULLSCREEN bit, so a window set by
		// SetSolitaireFinished tests true here.
		return (SDL.SDL_GetWindowFlags(WindowHandle) & (uint)SDL.SDL_WindowFlags.SDL_WINDOW_FULLSCREEN) != 0;
	}

	public void SetFullscreen(bool useFullScreen)
	{
		// True selects desktop-resolution fullscreen; false returns to windowed mode.
		SDL.SDL_SetWindowFullscreen(WindowHandle, useFullScreen ? (uint)SDL.SDL_WindowFlags.SDL_WINDOW_FULLSCREEN_DESKTOP : 0);
	}

	public void Show()
	{
		SDL.SDL_ShowWindow(WindowHandle);
	}

	public void Hide()
	{
		SDL.SDL_HideWindow(WindowHandle);
	}

	public void Raise()
	{
		SDL.SDL_RaiseWindow(WindowHandle);
	}

	public Index2 GetDisplaySize()
	{
		return GameWindow.GetDisplayResolution(SDL.SDL_GetWindowDisplayIndex(WindowHandle));
	}
	
	public static Index2 GetDisplayResolution(int displayIx)
	{
		SDL.SDL_DisplayMode sdlDisplayMode;
		// On Mac, the first entry of the display's mode list is used instead of the desktop mode.
		if (GameEnvironment.PlatformKind == Platform.Mac) 
		{
			SDL.SDL_GetDisplayMode(displayIx, 0, out sdlDisplayMode);
		} 
		else 
		{
			SDL.SDL_GetDesktopDisplayMode(displayIx, out sdlDisplayMode);
		}
		return new Index2(sdlDisplayMode.w, sdlDisplayMode.h);
	}
}

public sealed class AudioStream : Renderer
{
	public IntPtr StreamHandle;
	public int Channels;
	private bool m_ended;
	public bool MeasurePeak;
	public float PeakLevel;

	public override unsafe void MixInto(short* bufferSoft, int needed, float masterVolume, bool loop, bool swapChannels)
	{
		// needed counts output shorts. Mono fills two output slots per decoded sample, so only
		// half as many samples are read.
		if (Channels == 1)
		{
			needed /= 2;
		}
		int bitstream;
		short[] read = new short[needed];
		for (int iRead = 0; iRead < needed; )
		{
			int sizeLeft = needed - iRead;
			int sizeRead;
			fixed (short* pRead = read)
			{
				// ov_read is asked for 16-bit signed little-endian samples. It returns a byte
				// count, zero at end of stream or a negative value on error, and halving that
				// count converts bytes to shorts.
				sizeRead = VorbisNative.ov_read(StreamHandle, (byte*)(pRead + iRead), sizeLeft * 2, 0, 2, 1, out bitstream);
			}
			if (sizeRead == 0)
			{
				// When looping, a seek to the start keeps filling the same buffer. Otherwise the
				// rest is zeroed and IsReady becomes true.
				if (loop)
				{
					VorbisNative.ov_time_seek(StreamHandle, 0d);
					continue;
				}
				m_ended = true;
				for (; iRead < needed; iRead++)
				{
					read[iRead] = 0;
				}
				break;
			}
			if (sizeRead < 0)
			{
				throw new GameException(ResourceStrings.DecodeString(604557890));
			}
			iRead += sizeRead / 2;
		}
		
		if (Channels == 1)
		{
			needed *= 2;
		}
		
		// Mix the decoded samples into the output buffer.
		for (int i = 0; i < needed; i++)
		{
			int a = bufferSoft[i];
			int b;
			if (Channels == 1) 
			{
				b = read[i / 2];
			} 
			else if (swapChannels) 
			{
				// Swaps each stereo pair: index 0 reads 1, index 1 reads 0, and index 2 reads 3.
				b = read[i + 1 - 2 * (i % 2)];
			} 
			else 
			{
				b = read[i];
			}
			b = (int)(b * masterVolume);
			
			// The sample is added to what the buffer already holds, which mixes streams together;
			// for example, 30000 plus 5000 clamps to 32767.
			bufferSoft[i] = (short)Utility.Clamp(a + b, -32768, 32767);
		}

		if (MeasurePeak)
		{
			int peak = 0;
			for (int i = 0; i < read.Length; i++)
			{
				peak = Math.Max(peak, Math.Abs((int)read[i]));
			}
			// Only decoded samples are measured, so a full-scale -32768 gives 1.0.
			PeakLevel = peak / 32768f;
		}
	}

	public override bool IsReady()
	{
		return m_ended;
	}

	public override void SetElapsed(double time)
	{
		VorbisNative.ov_time_seek(StreamHandle, time);
		m_ended = false;
	}

	public override double GetPlaybackPosition()
	{
		return VorbisNative.ov_time_tell(StreamHandle);
	}

	public override void Release()
	{
		// ov_clear runs first because it works on the memory that FreeHGlobal then releases.
		VorbisNative.ov_clear(StreamHandle);
		Marshal.FreeHGlobal(StreamHandle);
	}
}
