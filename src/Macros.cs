/// <summary>
/// Holds the app version string as a compile-time constant.
/// </summary>
public static class Macros
{
    public const string version = "2.4.0";
}
