/// <summary>
/// A GameException for an unhandled shape; GetBytesPerPixel throws it for any pixel format other
/// than R and RGBA.
/// </summary>
public sealed class UnsupportedShapeException : GameException{
    public UnsupportedShapeException(){
    }
    public UnsupportedShapeException(string message) : base(message){
    }
    public UnsupportedShapeException(string message, System.Exception innerException) : base(message, innerException){
    }
}
