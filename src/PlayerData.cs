/// <summary>
/// Holds item counts and the selected model, level and mode. Counts live in an array indexed by
/// ItemType's value, so its length of 3 must cover the enum. SetItemNum raises the shield or
/// must-kill event for those types only, and ReduceItemNum subtracts through it, so it fires the
/// same events and can go below zero.
/// </summary>
public class PlayerData : SingletonBase<PlayerData>
{
    public enum ItemType
    {
        Jewel,
        MustKill,
        ProtectShield,
    }

    public enum GameMode
    {
        WuJin,
        Level,
    }

    public event Action<int> SheildChangeEvent;
    public event Action<int> MustKillChangeEvent;

    public int selectedModel;
    public int selectedLevel = 1;
    public GameMode gameMode = GameMode.Level;
    private int[] itemNums = new int[3];

    public int GetItemNum(ItemType type)
    {
        return itemNums[(int)type];
    }

    public void SetItemNum(ItemType type, int num)
    {
        itemNums[(int)type] = num;
        if (type == ItemType.ProtectShield)
            SheildChangeEvent?.Invoke(num);
        else if (type == ItemType.MustKill)
            MustKillChangeEvent?.Invoke(num);
    }

    public void ReduceItemNum(ItemType type, int num)
    {
        SetItemNum(type, GetItemNum(type) - num);
    }

    public int GetSelectedModel()
    {
        return selectedModel;
    }

    public int GetSelectedLevel()
    {
        return selectedLevel;
    }

    public string GetGameMode()
    {
        return gameMode.ToString();
    }
}
