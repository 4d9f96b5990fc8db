/*
 * Runs a gift purchase through billing; when paid, the jewel gift adds jewelGiftCount jewels
 * before paySuccess runs, and other gift types add nothing here. The game resumes whether or not
 * the payment succeeded.
 */
using UnityEngine;

public class GiftPackageControllor : SingletonBase<GiftPackageControllor>
{
    public int jewelGiftCount = 100;

    //礼包向计费询问，付费成功则发放物品并回调，之后关闭礼包并恢复游戏
    public void Show(PayType payType, Action paySuccess)
    {
        Debug.Log("GiftPackage: " + payType);
        if (Billing.Pay(payType.ToString()))
        {
            PlayerData playerData = PlayerData.Instance;
            if (payType == PayType.JewelGift)
                playerData.SetItemNum(PlayerData.ItemType.Jewel, playerData.GetItemNum(PlayerData.ItemType.Jewel) + jewelGiftCount);
            paySuccess();
        }
        GameController.Instance.ResumeGame();
    }
}

public enum PayType
{
    JewelGift,
    CoinGift,
    InnerGameGift,
}
