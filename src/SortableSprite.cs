/*
 * Describes one drawable sprite: its sorting layer, position, texture, tint, mirroring and
 * optional bounds or mask. Static factories fill the fields for common cases. Card sprites record
 * the active save slot and their source info. General and rotated sprites are lifted 40 units.
 * Overlay and health-bar sprites start hidden and carry an optional mask. `WithOwner` rebinds the
 * owning slot in place, and `Display` draws a single sprite immediately.
 */
using System.Collections.Generic;

public sealed class SortableSprite
{
    public SortingLayer Layer;
    /// <summary>
    /// Defaults that apply when a factory doesn't set them: sub-layer Normal and Scale 1.
    /// </summary>
    public SortingSubLayer SubLayer = SortingSubLayer.Normal;
    public Vector2 Position;
    public Texture Image;
    public Vector2 BasePosition;
    public float Rotation;
    public Vector2 Origin;
    public Color Tint;
    public Maybe<SaveFileInfo> Target = (Maybe<SaveFileInfo>)MaybeHelper.None;
    public Mirror Flip;
    public Maybe<Bounds2> Bounds = (Maybe<Bounds2>)MaybeHelper.None;
    public bool IsVisible;
    public bool KeepOnScreen;
    public float Depth;
    public float Scale = 1f;
    public Maybe<Texture> Overlay = (Maybe<Texture>)MaybeHelper.None;
    public Maybe<SpriteInfo> Source = (Maybe<SpriteInfo>)MaybeHelper.None;

    /// <summary>
    /// Position and BasePosition both start at `basePosition`. The texture comes from the given
    /// info, which is also kept as Source. Target is the slot table's active slot at the moment of
    /// creation.
    /// </summary>
    public static SortableSprite ForCard(SortingLayer sorting, SpriteInfo reinfType, Vector2 basePosition)
    {
        return new SortableSprite
        {
            Layer = sorting,
            Position = basePosition,
            Image = reinfType.Sprite,
            BasePosition = basePosition,
            Rotation = 0,
            Tint = Color.White,
            Flip = Mirror.None,
            IsVisible = true,
            KeepOnScreen = false,
            Depth = 0,
            Target = (Maybe<SaveFileInfo>)GameAccessors.GetSlotTable().ActiveSlot,
            Source = (Maybe<SpriteInfo>)reinfType
        };
    }

    public static SortableSprite Create(
        SortingLayer sortingLayer,
        Vector2 basePosition,
        SortingSubLayer subLayer,
        Texture sprite,
        Vector2 spritePosition,
        Mirror mirror,
        float alpha,
        bool snapToPixel,
        float parallax)
    {
        return new SortableSprite
        {
            Layer = sortingLayer,
            Position = (basePosition + new Vector2(0, -40)),
            SubLayer = subLayer,
            Image = sprite,
            BasePosition = spritePosition,
            Rotation = 0,
            Tint = Color.White.WithAlpha(alpha),
            Flip = mirror,
            IsVisible = true,
            KeepOnScreen = snapToPixel,
            Depth = parallax,
        };
    }

    public static SortableSprite CreateRotated(
        SortingLayer sortingLayer,
        Vector2 basePosition,
        SortingSubLayer subLayer,
        Texture sprite,
        Vector2 spritePosition,
        Mirror mirror,
        float alpha,
        bool snapToPixel,
        float parallax,
        float spriteAngle,
        Vector2 spriteFlip)
    {
        return new SortableSprite
        {
            Layer = sortingLayer,
            Position = (basePosition + new Vector2(0, -40)),
            SubLayer = subLayer,
            Image = sprite,
            BasePosition = spritePosition,
            Rotation = spriteAngle,
            Origin = spriteFlip,
            Tint = Color.White.WithAlpha(alpha),
            Flip = mirror,
            IsVisible = true,
            KeepOnScreen = snapToPixel,
            Depth = parallax,
        };
    }

    public static SortableSprite CreateOverlay(
        Texture sprite,
        Vector2 basePosition,
        Color color,
        SortingLayer sortingLayer,
        Mirror mirror,
        Texture mask)
    {
        return new SortableSprite
        {
            Layer = sortingLayer,
            Position = basePosition,
            Image = sprite,
            BasePosition = basePosition,
            Rotation = 0,
            Tint = color,
            Flip = mirror,
            IsVisible = false,
            KeepOnScreen = false,
            Depth = 0,
            Overlay = (mask != null) ? MaybeHelper.Some<Texture>(mask) : (Maybe<Texture>)MaybeHelper.None
        };
    }

    public static SortableSprite CreateHealthbar(
        Texture sprite,
        Bounds2 quad,
        Color color,
        Texture mask)
    {
        return new SortableSprite
        {
            Layer = SortingLayer.HealthbarsAndStatusIcons,
            Position = quad.Center,
            Image = sprite,
            Bounds = (Maybe<Bounds2>)quad,
            Rotation = 0,
            Tint = color,
            Flip = Mirror.None,
            IsVisible = false,
            KeepOnScreen = false,
            Depth = 0,
            Overlay = (mask != null) ? MaybeHelper.Some<Texture>(mask) : (Maybe<Texture>)MaybeHelper.None
        };
    }

    public SortableSprite WithOwner(SaveFileInfo parent)
    {
        // Changes this sprite rather than a copy and returns it, so the call can be chained onto a
        // factory call.
        Target = (Maybe<SaveFileInfo>)parent;
        return this;
    }

    public static void Display(SortableSprite spr)
    {
        // Draws this one sprite immediately with no colour override, on the sprite sheets'
        // current render target.
        MissionScreen.DrawSortedSprites(new List<SortableSprite> {spr}, (Maybe<Color>)MaybeHelper.None, GameAccessors.GetSpriteSheets().RenderTarget);
    }
}
