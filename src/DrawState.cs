/// <summary>
/// Groups a DrawConfig with target, layer, order and depth; Highlight starts as None.
/// </summary>
public sealed class DrawState {
        public DrawConfig Config;
        public ScreenLayoutData Target;
        public int Layer;
        public int Order;
        public int Depth;
        public Maybe<Color> Highlight = MaybeHelper.None;
        

        public DrawState(){
        }
}
