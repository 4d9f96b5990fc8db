/// <summary>
/// Returns the icon name at index modelId; ids outside 0 to 2 throw.
/// </summary>
public class ModelData : SingletonBase<ModelData>
{
    private string[] skillIcons = { "SkillIcon_Accelerate", "SkillIcon_Drill", "SkillIcon_Item" };

    public string GetLevelSkillIcon(int modelId)
    {
        return skillIcons[modelId];
    }
}
