/// <summary>
/// Seventeen save slots held as separate fields. Each slot is reached by its field name, not by an
/// index.
/// </summary>
public sealed class SlotTable
{
    public SaveFileInfo Slot01;

    public SaveFileInfo Slot02;

    public SaveFileInfo Slot03;

    public SaveFileInfo Slot04;

    public SaveFileInfo Slot05;

    public SaveFileInfo Slot06;

    public SaveFileInfo Slot07;

    public SaveFileInfo Slot08;

    public SaveFileInfo Slot09;

    public SaveFileInfo Slot10;

    public SaveFileInfo Slot11;

    public SaveFileInfo Slot12;

    public SaveFileInfo Slot13;

    public SaveFileInfo Slot14;

    public SaveFileInfo Slot15;

    public SaveFileInfo Slot16;

    public SaveFileInfo Slot17;
}
