using UnityEngine;

/// <summary>
/// Holds the active profile (slot 0 from the start) and hands out the game's data.
/// </summary>
public class ProfileLoader : GlobalBehaviour<ProfileLoader>
{
    private Profile active;

    /// <summary>
    /// Loads slot 0 on first use.
    /// </summary>
    public Profile Active
    {
        get
        {
            if (active == null)
            {
                Load(0);
            }
            return active;
        }
    }

    public SkillsData SkillDataRef
    {
        get { return Resources.Load<SkillsData>("SkillsData"); }
    }

    public MapData MapDataRef
    {
        get { return Resources.Load<MapData>("MapData"); }
    }

    private void Awake()
    {
        InitInstance();
    }

    /// <summary>
    /// The same slot is read again into the same object, so its listeners stay attached.
    /// </summary>
    public void Load(int profileId)
    {
        if (active == null || active.ProfileId != profileId)
        {
            active = new Profile(profileId);
        }
        active.Load();
    }

    public void Save()
    {
        Active.Save();
    }
}
