/// <summary>
/// Settings kept apart from the profiles, under keys starting with "Settings".
/// </summary>
public static class GlobalSettings
{
    private const string KeyServicesDisabled = "Settings.GameServicesDisabled";

    public static bool GameServicesDisabled
    {
        get { return RSManager.GetInt(KeyServicesDisabled, 0) != 0; }
        set { RSManager.SetInt(KeyServicesDisabled, value ? 1 : 0); }
    }

    public static void DeleteAll()
    {
        RSManager.RemoveAllWithoutChecking("Settings*");
    }
}
