/// <summary>
/// An immutable game command of one of three kinds: deploy, use ability or end turn. It is built
/// only through the static factories and converted to and from bytes with Write and Read. Fields
/// that a kind does not use hold placeholders such as UnitType.Invalid, UnitID.Invalid, -1 or
/// Hex.Zero. Write emits a tag byte and then the kind's fields, and Read reads them back in the
/// same order and rebuilds the command through the matching factory.
/// </summary>
public sealed class SessionCommand {
    public readonly CommandKind Kind;
    public readonly Team Owner;
    public readonly UnitType UnitKind;
    public readonly int Value;
    public readonly UnitID SourceUnit;
    public readonly Hex Location;

    private SessionCommand( CommandKind Kind , Team Owner , UnitType UnitKind , int Value , UnitID SourceUnit , Hex Location ) {
        this.Owner = Owner;
        this.Kind = Kind;
        this.UnitKind = UnitKind;
        this.Value = Value;
        this.SourceUnit = SourceUnit;
        this.Location = Location;
    }
    public static SessionCommand CreateDeploy( Team Team , UnitType UnitType , Hex TargettedHex ) {
        // Deploys built here carry GameConstants.DefaultTeamIndex as their Value, and Read
        // rebuilds every deploy this way.
        return CreateDeployWithValue( Team , UnitType , TargettedHex , GameConstants.DefaultTeamIndex );
    }
    public static SessionCommand CreateDeployWithValue( Team Team , UnitType UnitType , Hex TargettedHex , int AbilityIndex ) {
        return new SessionCommand( CommandKind.Deploy , Team , UnitType , AbilityIndex , UnitID.Invalid , TargettedHex );
    }
    public static SessionCommand CreateUseAbility( Team Team , UnitID UnitID , int AbilityIndex , Hex TargettedHex ) {
        return new SessionCommand( CommandKind.UseAbility , Team , UnitType.Invalid , AbilityIndex , UnitID , TargettedHex );
    }
    public static SessionCommand CreateEndTurn( Team Team ) {
        return new SessionCommand( CommandKind.EndTurn , Team , UnitType.Invalid , -1 , UnitID.Invalid , Hex.Zero );
    }
    public string Describe() {
        // Only ability commands show the unit number, ability index and target hex; the other
        // kinds show just the owner and kind.
        if ( Kind == CommandKind.UseAbility ) {
            return $"{Owner} {Kind} {SourceUnit.Number} {Value} r{Session.DescribeHex(Location)}";
        }
        return $"{Owner} {Kind}";
    }
    public void Write( ByteWriter W ) {
        switch ( Kind ) {
            case CommandKind.Deploy:
                // A deploy writes no Value, so after a round trip its Value is the default that
                // CreateDeploy sets.
                W.WriteByte( 0 );
                W.WriteByte( (byte) Owner );
                W.WriteUShort( (ushort) UnitKind );
                W.WriteHexChecked( Location );
                break;
            case CommandKind.UseAbility:
                W.WriteByte( 1 );
                W.WriteByte( (byte) Owner );
                W.WriteInt( SourceUnit.Number );
                // Value is written as one byte, so only indices 0 to 255 read back unchanged; 300
                // would read back as 44.
                W.WriteByte( (byte) Value );
                W.WriteHexChecked( Location );
                break;
            case CommandKind.EndTurn:
                W.WriteByte( 2 );
                W.WriteByte( (byte) Owner );
                break;
            default:
                throw new UnsupportedShapeException();
        }
    }
    public static SessionCommand Read( ByteReader R ) {
        // The tag byte is cast straight to CommandKind, so the tags 0, 1 and 2 that Write emits
        // must match the values of Deploy, UseAbility and EndTurn.
        CommandKind Kind = (CommandKind) R.ReadByte();
        switch ( Kind ) {
            case CommandKind.Deploy: {
                byte Team = R.ReadByte();
                UnitType UnitType = (UnitType) R.ReadUInt16();
                Hex Hex = R.ReadShortHex();
                return SessionCommand.CreateDeploy( (Team) Team , UnitType , Hex );
            }
            case CommandKind.UseAbility: {
                byte Team = R.ReadByte();
                UnitID UnitID = new UnitID( R.ReadInt32() );
                int AbilityIndex = R.ReadByte();
                Hex Hex = R.ReadShortHex();
                return SessionCommand.CreateUseAbility( (Team) Team , UnitID , AbilityIndex , Hex );
            }
            case CommandKind.EndTurn:
                return SessionCommand.CreateEndTurn( (Team) R.ReadByte() );
            default:
                throw new UnsupportedShapeException();
        }
    }
}
