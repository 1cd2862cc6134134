/// <summary>
/// Seventeen shader entries held as separate fields. Each entry is reached by its field name,
/// not by an index.
/// </summary>
public sealed class SlotTable
{
    public SaveFileInfo ActiveSlot;

    public SaveFileInfo DefaultShader;

    public SaveFileInfo CardShader;

    public SaveFileInfo bra;

    public SaveFileInfo brb;

    public SaveFileInfo MaskedShader; public SaveFileInfo MaskShader => MaskedShader;

    public SaveFileInfo AdditiveShader;

    public SaveFileInfo TintShader;

    public SaveFileInfo CompositeShader;

    public SaveFileInfo LightShader;

    public SaveFileInfo brh;

    public SaveFileInfo MarkerShader;

    public SaveFileInfo EndTurnShader;

    public SaveFileInfo RoadShader;

    public SaveFileInfo WaterShader;

    public SaveFileInfo TransitionShader;

    public SaveFileInfo TEXRECT_CRT;
}
