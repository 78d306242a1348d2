/// <summary>
/// Holds shared static settings and flags with default values that any code can read or change
/// without creating an instance.
/// </summary>
public class GlobalValues
{
    public static bool GearSts = true;
    public static bool ParkSts = false;
    public static bool DashControl = true;
    public static bool pausemenu = false;

    public static string QualityControl = "High";
    public static string SeasonMode = "Sunny";
    /// <summary>
    /// With no initializer this starts as null, as do LevelReload and Level.
    /// </summary>
    public static string GameMode;
    public static string HeadLight = "Low";
    /// <summary>
    /// Unlike the other fields, this one is not static, so each GlobalValues object keeps its own
    /// value.
    /// </summary>
    public string AgentStatus;
    public static string RouteMode = "One";
    public static string LandingPage = "No";

    public static int activebus = 0;
    public static bool PlayerDected = false;

    public static string LevelReload;

    public static string Level;
}
