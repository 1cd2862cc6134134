/// <summary>
/// Bundles one texture array per unit animation, fixed at construction in readonly fields. The
/// constructor fills each missing array from other constructor arguments, so no field is null
/// afterwards. Arrays with no fallback, and chains where nothing was supplied, get their own new
/// empty array. A fallback hands over the same array object, so several fields can share one
/// instance.
/// </summary>
public sealed class UnitAnimationSet
{
    public readonly Texture[] Idle, Walk, Run, Crouch, Fire, Reload, Death, Recover, Shoot, Salute, Hit, Build, Repair, Capture, Deploy, Aim, Guard, Fall, Land, Climb, Crawl, Jump, Dance, Wave, Cheer, Sleep, Cover, Hide, Throw, Drop, Sit, Kneel, Panic, Victory, Retreat, Spawn, Pose, Flee, Stunned, Rest, Alert, Burning;
    /// <summary>
    /// The two properties differ only in case: lowercase frames returns Idle, while capitalised
    /// Frames returns Walk.
    /// </summary>
    public Texture[] frames => Idle;
    public Texture[] Frames => Walk;

    public UnitAnimationSet (Texture[] Idle = null, Texture[] Walk = null, Texture[] Run = null, Texture[] Crouch = null, Texture[] Fire = null, Texture[] Reload = null, Texture[] Death = null, Texture[] Recover = null, Texture[] Shoot = null, Texture[] Salute = null, Texture[] Hit = null, Texture[] Build = null, Texture[] Repair = null, Texture[] Capture = null, Texture[] Deploy = null, Texture[] Aim = null, Texture[] Guard = null, Texture[] Fall = null, Texture[] Land = null, Texture[] Climb = null, Texture[] Crawl = null, Texture[] Jump = null, Texture[] Dance = null, Texture[] Wave = null, Texture[] Cheer = null, Texture[] Sleep = null, Texture[] Cover = null, Texture[] Hide = null, Texture[] Throw = null, Texture[] Drop = null, Texture[] Sit = null, Texture[] Kneel = null, Texture[] Panic = null, Texture[] Victory = null, Texture[] Retreat = null, Texture[] Spawn = null, Texture[] Pose = null, Texture[] Flee = null, Texture[] Stunned = null, Texture[] Rest = null, Texture[] Alert = null, Texture[] Burning = null)
    {
        this.Idle = Idle ?? new Texture[0];
        // Fallbacks read the constructor parameters, not fields set above. If only Idle is passed,
        // Walk, Run, Crouch, Fire, Reload, Death, Recover, Alert and Burning all receive that same
        // Idle array. Shoot and the other fields without a chain get empty arrays.
        this.Walk = Walk ?? Idle ?? new Texture[0];
        this.Run = Run ?? Idle ?? new Texture[0];
        this.Crouch = Crouch ?? Idle ?? new Texture[0];
        this.Fire = Fire ?? Walk ?? Idle ?? new Texture[0];
        // Reload tries the Run argument before Idle, so passing Run alone gives Reload that Run
        // array even when no Idle is passed.
        this.Reload = Reload ?? Run ?? Idle ?? new Texture[0];
        this.Death = Death ?? Idle ?? new Texture[0];
        this.Recover = Recover ?? Death ?? Idle ?? new Texture[0];
        this.Shoot = Shoot ?? new Texture[0];
        this.Salute = Salute ?? new Texture[0];
        this.Hit = Hit ?? new Texture[0];
        this.Build = Build ?? new Texture[0];
        this.Repair = Repair ?? new Texture[0];
        this.Capture = Capture ?? new Texture[0];
        this.Deploy = Deploy ?? new Texture[0];
        // Aim and Guard both fall back on the Deploy argument, so with Deploy given and neither of
        // them, all three hold one array.
        this.Aim = Aim ?? Deploy ?? new Texture[0];
        this.Guard = Guard ?? Deploy ?? new Texture[0];
        this.Fall = Fall ?? new Texture[0];
        this.Land = Land ?? Fall ?? new Texture[0];
        this.Climb = Climb ?? new Texture[0];
        this.Crawl = Crawl ?? new Texture[0];
        this.Jump = Jump ?? new Texture[0];
        this.Dance = Dance ?? new Texture[0];
        this.Wave = Wave ?? new Texture[0];
        this.Cheer = Cheer ?? new Texture[0];
        this.Sleep = Sleep ?? new Texture[0];
        this.Cover = Cover ?? new Texture[0];
        this.Hide = Hide ?? new Texture[0];
        this.Throw = Throw ?? new Texture[0];
        this.Drop = Drop ?? new Texture[0];
        this.Sit = Sit ?? new Texture[0];
        this.Kneel = Kneel ?? new Texture[0];
        this.Panic = Panic ?? new Texture[0];
        this.Victory = Victory ?? new Texture[0];
        // Retreat and Flee both borrow the Victory argument when they are not passed themselves.
        this.Retreat = Retreat ?? Victory ?? new Texture[0];
        this.Spawn = Spawn ?? new Texture[0];
        this.Pose = Pose ?? new Texture[0];
        this.Flee = Flee ?? Victory ?? new Texture[0];
        this.Stunned = Stunned ?? new Texture[0];
        this.Rest = Rest ?? new Texture[0];
        this.Alert = Alert ?? Idle ?? new Texture[0];
        this.Burning = Burning ?? Walk ?? Idle ?? new Texture[0];
    }
}
