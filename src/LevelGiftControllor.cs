/// <summary>
/// Hands the gift to GiftPackageControllor; isAutoShow is not used.
/// </summary>
public class LevelGiftControllor : SingletonBase<LevelGiftControllor>
{
    public void Show(PayType payType, Action paySuccess, bool isAutoShow)
    {
        GiftPackageControllor.Instance.Show(payType, paySuccess);
    }
}
