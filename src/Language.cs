/// <summary>
/// Languages of the translation table. Settings store the member name, not the number.
/// </summary>
public enum Language
{
    English,
    German,
    French,
    Russian,
    Chinese,
    Japanese,
    Pseudo
}
