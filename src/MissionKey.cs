/// <summary>
/// Strong type for mission identifiers.
/// </summary>
public sealed class MissionKey : EntityBase {
	public readonly MissionID Id;

	public MissionKey(MissionID id) {
		this.Id = id;
	}

	/// <summary>
	/// Equality depends only on Id. Null or any other type gives false.
	/// </summary>
	public override bool Equals(object obj) {
		var rhs = obj as MissionKey;
		return rhs != null && rhs.Id == Id; 
	}

	/// <summary>
	/// The hash matches Equals, so equal keys collide in hashed collections.
	/// </summary>
	public override int GetHashCode() {
		return Id.GetHashCode();
	}
}
