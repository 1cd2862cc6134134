/// <summary>
/// A helicopter's hitbox class, which picks its movement sound.
/// </summary>
public enum AircraftClass
{
    Wheel,
    Jet,
    Transport,
    Light
}
