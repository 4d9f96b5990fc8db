/// <summary>
/// Check adds count to the type's running total, starting from zero for a type not yet recorded.
/// </summary>
public class AchievementCheckManager : MonoSingletonBase<AchievementCheckManager>
{
    public Dictionary<AchievementType, int> progress = new Dictionary<AchievementType, int>();

    public void Check(AchievementType type, int count)
    {
        progress[type] = progress.GetValueOrDefault(type) + count;
    }
}

public enum AchievementType
{
    Use_FlyBomb_Total,
}
