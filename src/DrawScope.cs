/// <summary>
/// Carries a saved DrawConfig; disposing it passes itself to SpriteBatch.RestoreState.
/// </summary>
public sealed class DrawScope : System.IDisposable {
    public DrawConfig Config;
    public DrawScope(DrawConfig config){
        Config = config;
    }

    void System.IDisposable.Dispose(){
        SpriteBatch.RestoreState(this);
    }
}
