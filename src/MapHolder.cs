/*
 * Holds one map's BattleState. It is loaded from a file under the data folder when that file
 * exists, and is otherwise a flat map. Maps built from MapData have no SourcePath.
 */
using System.IO;

#nullable disable
public sealed class MapHolder
{
  public readonly Maybe<string> SourcePath;
  private BattleState data;

  public MapHolder(string a)
  {
    a = MapHolder.ResolvePath(a);
    this.SourcePath = (Maybe<string>) a;
    if (File.Exists(a))
      this.SetData(MapData.Load(a));
    else
      this.SetData(MapData.CreateFlat());
  }

  public MapHolder(MapData a)
  {
    this.SourcePath = (Maybe<string>) MaybeHelper.None;
    this.SetData(a);
  }

  public BattleState GetData() => this.data;

  private void SetData(BattleState a) => this.data = a;

  /// <summary>
  /// Keeps SourcePath unchanged.
  /// </summary>
  public void ReplaceData(MapData a) => this.SetData(a);

  public static string ResolvePath(string a) => Path.Combine(GameConstants.GetDataPath(), a);
}
