/// <summary>
/// The effect played when an ability hits.
/// </summary>
public enum AbilityCategory
{
    Shot = 0,
    Burst = 1,
    Flame = 2,
    Laser = 3,
    Artillery = 4,
    Cannon = 5,
    HeavyCannon = 6,
    Missile = 7,
    Crush = 8,
}
