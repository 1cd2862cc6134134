/// <summary>
/// Three points set from a start, an end and a camera position; ToString fills a numbered resource
/// format string with PointA, PointB and PointC in order.
/// </summary>
public sealed class Triangle
{
    public Vector2 PointA;
    public Vector2 PointB;
    public Vector2 PointC;

    public Triangle() { }

    public Triangle(Vector2 start, Vector2 end, Vector2 camera)
    {
        PointA = start;
        PointB = end;
        PointC = camera;
    }

    string Describe()
    {
        return string.Format(
            ResourceStrings.DecodeString(
                605389729),
            PointA,
            PointB,
            PointC);
    }

    public override string ToString()
    {
        return Describe();
    }
}
