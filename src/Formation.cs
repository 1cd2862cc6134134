/// <summary>
/// How a planned group of computer units behaves. Passive groups hold their ground; generalist
/// groups advance along their planned path.
/// </summary>
public enum Formation
{
    Generalist,
    Passive
}
