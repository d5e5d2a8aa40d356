/// <summary>
/// Moves the stored settings into the services and back; loads them when the scene starts.
/// </summary>
public class SettingsLoader : GlobalBehaviour<SettingsLoader>
{
    private void Awake()
    {
        InitInstance();
    }

    protected override void InitSelf()
    {
        Load();
    }

    public void Load()
    {
        PrivevioGameServices.Disabled = GlobalSettings.GameServicesDisabled;
    }

    public void Save()
    {
        GlobalSettings.GameServicesDisabled = PrivevioGameServices.Disabled;
        RSManager.Save();
    }
}
