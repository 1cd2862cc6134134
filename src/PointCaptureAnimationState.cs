//============================================================================================================
//	A data container for the animation state of the icon representing who holds a zone.
//============================================================================================================
public sealed class PointCaptureAnimationState
{
	/// <summary>
	/// Elapsed and Duration are stored as given; nothing here clamps them or relates one to the
	/// other.
	/// </summary>
	public float Elapsed;
	public float Duration;
	public Team CapturingTeam;
	/// <summary>
	/// DelegateCache's GetCaptureSession and GetActiveSession both return this field.
	/// </summary>
	public Session CaptureSession;

	public PointCaptureAnimationState() { }

	/// <summary>
	/// Assigns all four fields with no checks. The parameterless constructor leaves them at their
	/// default values.
	/// </summary>
	public PointCaptureAnimationState(float elapsed, float duration, Team capturingTeam, Session captureSession) { Elapsed = elapsed; Duration = duration; CapturingTeam = capturingTeam; CaptureSession = captureSession; }

	/// <summary>
	/// Formats all four fields through a decoded resource format string.
	/// </summary>
	private string ComposeString() => string.Format(ResourceStrings.DecodeString(604511925), new object[] { Elapsed, Duration, CapturingTeam, CaptureSession });

	public override string ToString() => ComposeString();
}
