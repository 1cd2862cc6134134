public sealed partial class SpriteSheets
{
    /// <summary>
    /// These three stay null until something assigns them, so readers cannot assume they are
    /// loaded.
    /// </summary>
    public Texture FirstTexture;

    public Texture SecondTexture;

    public Texture ThirdTexture;

    /// <summary>
    /// Each group below is created along with the registry and is never null at first. Replacing a
    /// field affects only later reads; references taken earlier keep the old group.
    /// </summary>
    public SpriteSheets.GateTextures Layout = new SpriteSheets.GateTextures();

    public SpriteSheets.CastleTextures Input = new SpriteSheets.CastleTextures();

    public SpriteSheets.AudioState Audio = new SpriteSheets.AudioState();

    public SpriteSheets.BuildingSprites Network = new SpriteSheets.BuildingSprites();

    public SpriteSheets.BuildingTextures Buildings = new SpriteSheets.BuildingTextures();

    public SpriteSheets.BannerFrames Scripts = new SpriteSheets.BannerFrames();

    public SpriteSheets.RenderState Render = new SpriteSheets.RenderState();

    public SpriteSheets.CameraState Camera = new SpriteSheets.CameraState();

    public SpriteSheets.AnimationState Animation = new SpriteSheets.AnimationState();

    public SpriteSheets.ParticleState Particles = new SpriteSheets.ParticleState();

    public SpriteSheets.EffectGraphics Effects = new SpriteSheets.EffectGraphics();

    public SpriteSheets.ResourceSprites Sound = new SpriteSheets.ResourceSprites();

    public SpriteSheets.HeroTextures Heroes = new SpriteSheets.HeroTextures();

    public SpriteSheets.AnimationSetCatalog Menu = new SpriteSheets.AnimationSetCatalog();
}
