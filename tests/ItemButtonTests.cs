/*
 * Tests the shield, fly-bomb and gift-bag buttons. Most tests pass item counts as process
 * arguments to seed the save, then click through Start.Run and check the printed lines. In that
 * process billing always reports unpaid. PaidPackTests instead builds one scene inside the test
 * process, where Billing.Paid can be switched on around a click.
 */
using Xunit;
using static Start;

public class ItemButtonTests
{
    const string Shield = "GamePlayerUIControllor.UseShieldBtnOnClick", FlyBomb = "GamePlayerUIControllor.UseMustKillBtnOnClick";

    [Fact]
    public void OwnedShieldShieldsThePlayer()
    {
        // With two shields, one click starts shielding, and after a second the counter shows one
        // left.
        Seen(Run(["PlayerData.SetItemNum ProtectShield 2"], Shield, "PlayerController.IsShielding", "wait 1"),
            "PlayerController.IsShielding = True", "textShiledCount.text = X1");
    }

    [Fact]
    public void NoShieldPausesForTheShieldModuleOnlyWhenTouchable()
    {
        // Without a shield, a click in the Buffer state opens nothing. In Run it pauses both the
        // game and the player and opens the ProtectShield module.
        Seen(Run([], "PlayerController.playerState Buffer", Shield, "GameUIManager.shownModules", "PlayerController.playerState Run", Shield, "GameData.IsPause", "PlayerController.isPlayerPause", "GameUIManager.shownModules"),
            "GameUIManager.shownModules = GamePlayerUI", "GameData.IsPause = True", "PlayerController.isPlayerPause = True", "GameUIManager.shownModules = GamePlayerUI, ProtectShield");
    }

    [Fact]
    public void OwnedFlyBombLaunchesAndCoolsDown()
    {
        // One owned bomb launches at once: the button is disabled, the count is swapped for the
        // cost, and the counter drops to X0. By 5.1 seconds after the click the button is enabled
        // again and the cooldown mask is cleared.
        Seen(Run(["PlayerData.SetItemNum MustKill 1"], "wait 1", FlyBomb, "FlyBombManager.launchedCount", "wait 1", "wait 4.1"),
            "textMustCount.text = X1", "> " + FlyBomb, "goUseMustKillBtn.enabled = False", "goMustKillCount = off", "goMustKillCost = on", "FlyBombManager.launchedCount = 1",
            "textMustCount.text = X0", "> wait 4.1", "goUseMustKillBtn.enabled = True", "mustKillMask.clip = (0, 0)");
    }

    [Fact]
    public void FlyBombBoughtWithJewels()
    {
        // 12 jewels buy a bomb and leave 2, and the purchase adds one to the Use_FlyBomb_Total
        // achievement.
        Seen(Run(["PlayerData.SetItemNum Jewel 12"], FlyBomb, "PlayerData.GetItemNum Jewel", "FlyBombManager.launchedCount", "AchievementCheckManager.progress"),
            "PlayerData.GetItemNum = 2", "FlyBombManager.launchedCount = 1", "AchievementCheckManager.progress = [Use_FlyBomb_Total, 1]");
    }

    [Fact]
    public void TooFewJewelsOpensTheUnpaidJewelPack()
    {
        // 9 jewels are fewer than the 10 a bomb took in the previous test, so the jewel pack opens
        // unpaid. Jewels, launches and pause state stay unchanged.
        Seen(Run(["PlayerData.SetItemNum Jewel 9"], FlyBomb, "PlayerData.GetItemNum Jewel", "FlyBombManager.launchedCount", "GameData.IsPause"),
            "GiftPackage: JewelGift", "Billing: JewelGift unpaid", "Analytics: Gift_Jewel State 自动弹出 Level 1",
            "PlayerData.GetItemNum = 9", "FlyBombManager.launchedCount = 0", "GameData.IsPause = False");
    }

    [Fact]
    public void ReviewBuildShowsTheShopUnlessFree()
    {
        // With PayVersionType ShenHe the click opens the Shop and pauses the game. Once freeGet is
        // on, a second click opens no module, and neither click may open a gift package.
        string output = Run(["PlatformSetting.PayVersionType ShenHe"], FlyBomb, "GameData.IsPause", "GameUIManager.HideModule Shop", "BuildSetting.freeGet true", FlyBomb, "GameUIManager.shownModules");
        Seen(output, "GameUIManager: show Shop", "GameData.IsPause = True", "GameUIManager.shownModules = GamePlayerUI");
        Assert.DoesNotContain("GiftPackage", output);
    }

    [Fact]
    public void GiftBagOpensTheUnpaidInGamePack()
    {
        // The gift bag opens the in-game pack, which stays unpaid here, so no bomb is launched.
        Seen(Run([], "GamePlayerUIControllor.GiftBagBtOnClick", "FlyBombManager.launchedCount"),
            "GiftPackage: InnerGameGift", "Billing: InnerGameGift unpaid", "Analytics: Gift_Light State  Level 1", "FlyBombManager.launchedCount = 0");
    }
}

// Billing is set paid here, in the test's own process, on one scene shared by these tests.
public class PaidPackTests
{
    /// <summary>
    /// Built once for the class, so both tests share this HUD and the game singletons; each test
    /// sets the counts it depends on.
    /// </summary>
    static readonly GamePlayerUIControllor hud = Open();

    static GamePlayerUIControllor Open()
    {
        GamePlayerUIControllor opened = Scene.Build();
        // The HUD module is shown before any click, as in the child-process runs.
        GameUIManager.Instance.ShowModule(UISceneModuleType.GamePlayerUI);
        return opened;
    }

    /// <summary>
    /// Returns the change in launches instead of the total, because earlier clicks on the shared
    /// scene have already raised the count.
    /// </summary>
    static int LaunchedWhenPaid(Action click)
    {
        int before = FlyBombManager.Instance.launchedCount;
        Billing.Paid = true;
        try
        {
            click();
        }
        finally
        {
            // Reset in finally so a click that throws cannot leave later tests paid.
            Billing.Paid = false;
        }
        // A paid purchase must not leave the game paused.
        Assert.False(GameData.Instance.IsPause);
        return FlyBombManager.Instance.launchedCount - before;
    }

    [Fact]
    public void PaidJewelPackBuysTheFlyBomb()
    {
        // With no bombs and no jewels, the click can only go through the jewel pack.
        PlayerData.Instance.SetItemNum(PlayerData.ItemType.MustKill, 0);
        PlayerData.Instance.SetItemNum(PlayerData.ItemType.Jewel, 0);
        Assert.Equal(1, LaunchedWhenPaid(hud.UseMustKillBtnOnClick));
        // Jewels granted by the paid pack minus the bomb's price must come to 90.
        Assert.Equal(90, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel));
    }

    [Fact]
    public void PaidGiftBagLaunchesAFlyBomb()
    {
        Assert.Equal(1, LaunchedWhenPaid(hud.GiftBagBtOnClick));
    }
}
