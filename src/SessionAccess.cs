public static class SessionAccess {
	/// <summary>
	/// Read from GameLogic.Instance on every call and never cached.
	/// </summary>
	public static GameSettings GetActiveSession() {
		return GameLogic.Instance.Settings;
	}
}
