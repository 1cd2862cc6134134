public static class SessionAccess {
	/// <summary>
	/// Read from GameLogic.Current on every call and never cached.
	/// </summary>
	public static GameSettings GetActiveSession() {
		return GameLogic.Current.Session;
	}
}
