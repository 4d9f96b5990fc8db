/// <summary>
/// Build switches kept as singletons: the pay version, Normal by default, and freeGet, off by
/// default.
/// </summary>
public class PlatformSetting : SingletonBase<PlatformSetting>
{
    public PayVersionItemType PayVersionType = PayVersionItemType.Normal;
}

public enum PayVersionItemType
{
    Normal,
    ShenHe,
}

public class BuildSetting : SingletonBase<BuildSetting>
{
    public bool freeGet;
}
