/// <summary>
/// Each Launch adds one to launchedCount.
/// </summary>
public class FlyBombManager : SingletonBase<FlyBombManager>
{
    //已发射的飞弹数，飞行由场景负责
    public int launchedCount;

    public void Launch()
    {
        launchedCount++;
    }
}
