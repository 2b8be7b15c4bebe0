/// <summary>
/// Selects one of two placements for digits: as a prefix or as a postfix.
/// </summary>
public enum DigitsLocation
{
    Prefix,
    Postfix
}
