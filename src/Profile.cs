/// <summary>
/// One save slot: progress, gold, spells, skills and tutorial flags, stored under keys that
/// start with "Profile{id}.".
/// </summary>
public class Profile
{
    /// <summary>
    /// Sets the length of the mine arrays and the bound of every mine loop in Load, Save and
    /// CopyFrom.
    /// </summary>
    public const int GoldMineCount = 3;

    public readonly int ProfileId;

    /// <summary>
    /// Highest level index that may be played; 0 opens only the first level.
    /// </summary>
    public readonly ObservableI32 LevelUnlocked = new ObservableI32();
    public readonly ObservableI32 Gold = new ObservableI32();
    /// <summary>
    /// The per-spell arrays are indexed by spell id and sized by SpellBook.Count, which the spell
    /// loops in Load, Save and CopyFrom also use as their bound.
    /// </summary>
    public readonly ObservableBool[] SpellsUnlocked = NewBools(SpellBook.Count);
    public readonly ObservableI32[] SpellCharges = NewInts(SpellBook.Count);
    public readonly ObservableI32[] SpellLevels = NewInts(SpellBook.Count);
    public readonly ObservableI32[] BasicAttackLevels = NewInts(SpellBook.Count);
    public readonly ObservableI32 ShieldLevel = new ObservableI32();
    public readonly ObservableI32 ObstaclesLevel = new ObservableI32();
    public readonly ObservableBool[] GoldMineUnlocked = NewBools(GoldMineCount);
    public readonly ObservableI32[] GoldMineGold = NewInts(GoldMineCount);

    /// <summary>
    /// When each mine's gold was last counted, by CollectGoldMgr's clock; 0 before the first time.
    /// </summary>
    public readonly ObservableI32[] GoldMineTime = NewInts(GoldMineCount);

    public readonly ObservableBool TutDrag = new ObservableBool();
    public readonly ObservableBool TutGetReward = new ObservableBool();
    public readonly ObservableBool TutMine = new ObservableBool();
    public readonly ObservableBool TutOpenShop = new ObservableBool();
    public readonly ObservableBool TutOpenDefense = new ObservableBool();
    public readonly ObservableBool TutRunOutOfSpells = new ObservableBool();

    /// <summary>
    /// One entry per level index, from 0 to LevelMax minus one; null means the level holds no
    /// reward, and a level outside that range throws in HasReward, GetReward and SetReward.
    /// </summary>
    private readonly LevelReward[] rewards = new LevelReward[LevelMgr.LevelMax];

    /// <summary>
    /// Only sets the slot id; the values keep their defaults and every reward stays null until Load
    /// or CopyFrom fills them.
    /// </summary>
    public Profile(int id)
    {
        ProfileId = id;
    }

    public bool AnySpellUnlocked
    {
        get
        {
            // Stops at the first unlocked spell; with none unlocked, or no spells at all, it gives
            // false.
            for (int i = 0; i < SpellsUnlocked.Length; i++)
            {
                if (SpellsUnlocked[i].Value)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// HasReward and GetReward both index the array directly, so GetReward gives null exactly when
    /// HasReward is false.
    /// </summary>
    public bool HasReward(int level)
    {
        return rewards[level] != null;
    }

    public LevelReward GetReward(int level)
    {
        return rewards[level];
    }

    /// <summary>
    /// null clears the level's reward.
    /// </summary>
    public void SetReward(int level, LevelReward reward)
    {
        rewards[level] = reward;
    }

    /// <summary>
    /// Clears every slot, not one, because the prefix "Profile" matches the keys of all ids. Only
    /// names that RSManager.SetInt recorded are found, and Profile objects already in memory keep
    /// their values.
    /// </summary>
    public static void DeleteAll()
    {
        RSManager.RemoveAllWithoutChecking("Profile*");
    }

    /// <summary>
    /// A key that was never written reads as 0, so a new slot loads with every number zero, every
    /// flag false and, below, every reward null.
    /// </summary>
    public void Load()
    {
        Read(LevelUnlocked, "LevelUnlocked");
        Read(Gold, "Gold");
        Read(ShieldLevel, "ShieldLevel");
        Read(ObstaclesLevel, "ObstaclesLevel");
        for (int i = 0; i < SpellBook.Count; i++)
        {
            Read(SpellsUnlocked[i], "SpellsUnlocked" + i);
            Read(SpellCharges[i], "SpellCharges" + i);
            Read(SpellLevels[i], "SpellLevels" + i);
            Read(BasicAttackLevels[i], "BasicAttackLevels" + i);
        }
        for (int i = 0; i < GoldMineCount; i++)
        {
            Read(GoldMineUnlocked[i], "GoldMineUnlocked" + i);
            // A mine's unlock flag, gold and time share its index i across the three mine arrays.
            Read(GoldMineGold[i], "GoldMineGold" + i);
            Read(GoldMineTime[i], "GoldMineTime" + i);
        }
        Read(TutDrag, "TutDrag");
        Read(TutGetReward, "TutGetReward");
        Read(TutMine, "TutMine");
        Read(TutOpenShop, "TutOpenShop");
        Read(TutOpenDefense, "TutOpenDefense");
        Read(TutRunOutOfSpells, "TutRunOutOfSpells");
        for (int i = 0; i < rewards.Length; i++)
        {
            // A reward exists only when its gold key does; a missing trophy key gives -1 for
            // TrophyId.
            string key = Key("RewardGold" + i);
            rewards[i] = RSManager.HasKey(key)
                ? new LevelReward(RSManager.GetInt(key, 0), RSManager.GetInt(Key("RewardTrophy" + i), -1))
                : null;
        }
    }

    /// <summary>
    /// Uses the same key names as Load, so a saved slot reads back as saved; flags go out as 1 or
    /// 0.
    /// </summary>
    public void Save()
    {
        Write(LevelUnlocked.Value, "LevelUnlocked");
        Write(Gold.Value, "Gold");
        Write(ShieldLevel.Value, "ShieldLevel");
        Write(ObstaclesLevel.Value, "ObstaclesLevel");
        for (int i = 0; i < SpellBook.Count; i++)
        {
            Write(SpellsUnlocked[i].Value ? 1 : 0, "SpellsUnlocked" + i);
            Write(SpellCharges[i].Value, "SpellCharges" + i);
            Write(SpellLevels[i].Value, "SpellLevels" + i);
            Write(BasicAttackLevels[i].Value, "BasicAttackLevels" + i);
        }
        for (int i = 0; i < GoldMineCount; i++)
        {
            Write(GoldMineUnlocked[i].Value ? 1 : 0, "GoldMineUnlocked" + i);
            Write(GoldMineGold[i].Value, "GoldMineGold" + i);
            Write(GoldMineTime[i].Value, "GoldMineTime" + i);
        }
        Write(TutDrag.Value ? 1 : 0, "TutDrag");
        Write(TutGetReward.Value ? 1 : 0, "TutGetReward");
        Write(TutMine.Value ? 1 : 0, "TutMine");
        Write(TutOpenShop.Value ? 1 : 0, "TutOpenShop");
        Write(TutOpenDefense.Value ? 1 : 0, "TutOpenDefense");
        Write(TutRunOutOfSpells.Value ? 1 : 0, "TutRunOutOfSpells");
        for (int i = 0; i < rewards.Length; i++)
        {
            if (rewards[i] != null)
            {
                Write(rewards[i].Gold, "RewardGold" + i);
                Write(rewards[i].TrophyId, "RewardTrophy" + i);
            }
            else
            {
                // Deleting both keys of a null reward matters: a RewardGold key left behind would
                // make Load bring the old reward back.
                RSManager.DeleteKey(Key("RewardGold" + i));
                RSManager.DeleteKey(Key("RewardTrophy" + i));
            }
        }
        // One flush to storage after all the writes above.
        RSManager.Save();
    }

    /// <summary>
    /// Takes every value of the other profile; listeners of this one hear the changes.
    /// </summary>
    public void CopyFrom(Profile other)
    {
        // ProfileId is not copied, so the values land under this slot's keys at the next Save;
        // nothing is written here.
        LevelUnlocked.Value = other.LevelUnlocked.Value;
        Gold.Value = other.Gold.Value;
        ShieldLevel.Value = other.ShieldLevel.Value;
        ObstaclesLevel.Value = other.ObstaclesLevel.Value;
        for (int i = 0; i < SpellBook.Count; i++)
        {
            SpellsUnlocked[i].Value = other.SpellsUnlocked[i].Value;
            SpellCharges[i].Value = other.SpellCharges[i].Value;
            SpellLevels[i].Value = other.SpellLevels[i].Value;
            BasicAttackLevels[i].Value = other.BasicAttackLevels[i].Value;
        }
        for (int i = 0; i < GoldMineCount; i++)
        {
            GoldMineUnlocked[i].Value = other.GoldMineUnlocked[i].Value;
            GoldMineGold[i].Value = other.GoldMineGold[i].Value;
            GoldMineTime[i].Value = other.GoldMineTime[i].Value;
        }
        TutDrag.Value = other.TutDrag.Value;
        TutGetReward.Value = other.TutGetReward.Value;
        TutMine.Value = other.TutMine.Value;
        TutOpenShop.Value = other.TutOpenShop.Value;
        TutOpenDefense.Value = other.TutOpenDefense.Value;
        TutRunOutOfSpells.Value = other.TutRunOutOfSpells.Value;
        for (int i = 0; i < rewards.Length; i++)
        {
            LevelReward r = other.rewards[i];
            // A new LevelReward from the same gold and trophy keeps the two profiles from sharing
            // one reward object.
            rewards[i] = r == null ? null : new LevelReward(r.Gold, r.TrophyId);
        }
    }

    private string Key(string name)
    {
        // Prefixes the slot: slot 2 and "Gold" give "Profile2.Gold".
        return "Profile" + ProfileId + "." + name;
    }

    private void Read(ObservableI32 value, string name)
    {
        value.Value = RSManager.GetInt(Key(name), 0);
    }

    private void Read(ObservableBool value, string name)
    {
        // Any nonzero stored number reads as true.
        value.Value = RSManager.GetInt(Key(name), 0) != 0;
    }

    /// <summary>
    /// Every write goes through RSManager.SetInt, which also records the key's name, so DeleteAll
    /// can find it later.
    /// </summary>
    private void Write(int value, string name)
    {
        RSManager.SetInt(Key(name), value);
    }

    private static ObservableI32[] NewInts(int count)
    {
        ObservableI32[] a = new ObservableI32[count];
        // Each slot gets its own observable, so no element is null and no two elements share
        // listeners.
        for (int i = 0; i < count; i++)
        {
            a[i] = new ObservableI32();
        }
        return a;
    }

    private static ObservableBool[] NewBools(int count)
    {
        ObservableBool[] a = new ObservableBool[count];
        for (int i = 0; i < count; i++)
        {
            a[i] = new ObservableBool();
        }
        return a;
    }
}
