/// <summary>
/// Lists three low-memory settings: Disabled, Normal and BruteForce.
/// </summary>
public enum LowMemoryMode
{
    Disabled,
    Normal,
    BruteForce
}
