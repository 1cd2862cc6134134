/// <summary>
/// Pairs a hex cell and a vector position with two outcomes and an ability, which are set through
/// the full constructor or left at their defaults; ToString formats all five fields through a
/// resource format string.
/// </summary>
public sealed class UnitPlacement {
		public Hex Cell;
		public Vector2 Position;
		public Outcome2 From;
		public Outcome2 To;
		public UnitAbility Ability;

		public UnitPlacement() {}

		public UnitPlacement(Hex hex, Vector2 pos, Outcome2 ra, Outcome2 rc, UnitAbility uab) {
				this.Cell = hex;
				this.Position = pos;
				this.From = ra;
				this.To = rc;
				this.Ability = uab;
		}

		private string Describe() {
				return string.Format(ResourceStrings.DecodeString(604511810), this.Cell, this.Position, this.From, this.To, this.Ability);
		}

		public override string ToString() {
				return this.Describe();
		}
}
