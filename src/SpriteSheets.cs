public sealed partial class SpriteSheets
{
    /// <summary>
    /// Pixel, PIXEL, LINE_VERTICAL and RenderTarget read WhiteTexture on every access and have no
    /// setter, so assigning WhiteTexture changes what all four return.
    /// </summary>
    public Texture WhiteTexture; public Texture Pixel => WhiteTexture; public Texture PIXEL => WhiteTexture; public Texture LINE_VERTICAL => WhiteTexture; public Texture RenderTarget => WhiteTexture;

    public Texture SecondTexture;

    /// <summary>
    /// BlankTexture has no setter and returns whatever EmptyTexture holds at the time of the call.
    /// </summary>
    public Texture EmptyTexture; public Texture BlankTexture => EmptyTexture;

    /// <summary>
    /// Exports is built with the instance, and Radio returns that same object, so changes through
    /// either name are shared.
    /// </summary>
    public SpriteSheets.GateTextures Exports = new SpriteSheets.GateTextures(); public SpriteSheets.GateTextures Radio => Exports;

    /// <summary>
    /// Content and Overlays both forward to World, giving three names for one object.
    /// </summary>
    public SpriteSheets.CastleTextures World = new SpriteSheets.CastleTextures(); public SpriteSheets.CastleTextures Content => World; public SpriteSheets.CastleTextures Overlays => World;

    public SpriteSheets.AudioState Audio = new SpriteSheets.AudioState();

    public SpriteSheets.BuildingSprites Buttons = new SpriteSheets.BuildingSprites();

    public SpriteSheets.BuildingTextures Intro = new SpriteSheets.BuildingTextures();

    public SpriteSheets.BannerFrames TitleArt = new SpriteSheets.BannerFrames();

    /// <summary>
    /// SEMap forwards to the data field.
    /// </summary>
    public SpriteSheets.RenderState data = new SpriteSheets.RenderState(); public SpriteSheets.RenderState SEMap => data;

    public SpriteSheets.CameraState Solitaire = new SpriteSheets.CameraState();

    public SpriteSheets.AnimationState Story = new SpriteSheets.AnimationState();

    public SpriteSheets.ParticleState Terrain = new SpriteSheets.ParticleState(); public SpriteSheets.ParticleState EffectArt => Terrain;

    public SpriteSheets.EffectGraphics TerrainArt = new SpriteSheets.EffectGraphics();

    public SpriteSheets.ResourceSprites Ui = new SpriteSheets.ResourceSprites();

    /// <summary>
    /// Textures, Gui, textures and Hud all forward to Interface, so reassigning Interface retargets
    /// all four.
    /// </summary>
    public SpriteSheets.HeroTextures Interface = new SpriteSheets.HeroTextures(); public SpriteSheets.HeroTextures Textures => Interface; public SpriteSheets.HeroTextures Gui => Interface; public SpriteSheets.HeroTextures textures => Interface; public SpriteSheets.HeroTextures Hud => Interface;

    /// <summary>
    /// Effects forwards to Assets.
    /// </summary>
    public SpriteSheets.AnimationSetCatalog Assets = new SpriteSheets.AnimationSetCatalog(); public SpriteSheets.AnimationSetCatalog Effects => Assets;
}
