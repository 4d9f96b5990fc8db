/*
 * Checks that the HUD follows running game values: counters, the power gauge, the oil gauge, speed
 * and path progress on fixed steps, and the car-to-robot change. Each test sets values with
 * commands and uses wait so the HUD's timed updates can print.
 */
using Xunit;
using static Start;

public class RaceStateTests
{
    [Fact]
    public void CountersFollowTheGame()
    {
        // Item counts are shown with an X prefix. All four readings appear only after the
        // one-second wait.
        Seen(Run([], "GameData.curExperience 100", "GameData.curCoin 50", "PlayerData.SetItemNum ProtectShield 3", "PlayerData.SetItemNum MustKill 2", "wait 1"),
            "> wait 1", "textScoreCount.text = 100", "textCoinCount.text = 50", "textShiledCount.text = X3", "textMustCount.text = X2");
    }

    [Fact]
    public void FullPowerSpeedsUpAndDrainsUnlessPaused()
    {
        // Power 50 shows 50% and a half clip. A full gauge starts the invincible speed-up and
        // resets Power to 0. Nothing may print in the paused second, and after resuming the gauge
        // reads 0%.
        Seen(Run([], "GameData.Power 50", "wait 0.5", "GameData.Power 100", "wait 1", "PlayerController.InvincibleSpeedUp", "GameData.Power", "GameController.PauseGame", "wait 1", "GameController.ResumeGame", "wait 5"),
            "textPowerPercent.text = 50%", "imagePowerProgress.clip = (0.5, 1)", "PlayerController.InvincibleSpeedUp = True", "GameData.Power = 0",
            "> wait 1\n> GameController.ResumeGame", "textPowerPercent.text = 0%", "imagePowerProgress.clip = (0, 1)");
    }

    [Fact]
    public void NoSpeedUpWhileWinningOrSpeedingUp()
    {
        // A full gauge set while IsWin is true must still read 100 half a second later. The final
        // read expects 100 again after a second full gauge is set during the speed-up.
        Seen(Run([], "GameData.IsWin true", "GameData.Power 100", "wait 0.5", "GameData.Power", "GameData.IsWin false", "GameData.Power 99", "GameData.Power 100", "wait 0.5", "GameData.Power 100", "wait 0.5", "GameData.Power"),
            "GameData.Power = 100", "GameData.Power = 100");
    }

    [Fact]
    public void OilGaugeWarnsOnceAndRunsOut()
    {
        // Oil 30 gives clip 0.4275 and oil 70 gives 0.9275, so 40 units move the clip by 0.5. The
        // low-fuel warning, sound and injury effect print before the 1.3-second wait. Oil -1 puts
        // the player in Buffer, so the left button is ignored.
        string output = Run([], "GameData.curOilTime 30", "GameData.curOilTime 70", "GameData.curOilTime 4.5", "wait 1.3", "GameData.curOilTime 4.4", "GameData.curOilTime -1", "PlayerController.playerState", "GamePlayerUIControllor.LeftButtonOnDown", "PlayerInputs.isLeftDown");
        Seen(output, "oilProgressFront.clip = (0.4275, 1)", "oilProgressFront.clip = (0.9275, 1)", "AudioSource: play Fuelout", "DropItemManage: oil is running out", "goGetInjuredEffect = on",
            "> wait 1.3", "goGetInjuredEffect = off", "PlayerController.playerState = Buffer", "PlayerInputs.isLeftDown = False");
        // Dropping from 4.5 to 4.4 must not play the fuel-out sound a second time.
        Assert.Single(output.Split("Fuelout").Skip(1));
    }

    [Fact]
    public void FixedStepShowsSpeedPathAndExperienceUnlessPaused()
    {
        // Speed 59.5 shows 240 and speed 30 shows 120. Distance 500 gives path clip 0.6 and a car
        // marker at x 75. The paused second adds no experience, so it stays at 1.
        Seen(Run([], "GameData.curRunSpeed 59.5", "ItemCreateManager.runDistance 500", "wait 0.02", "GameData.curRunSpeed 30", "wait 0.02", "GameData.isDataPause true", "GameData.curRunSpeed 100", "wait 1", "GameData.curExperience"),
            "textSpeed.text = 240", "pathProgressFront.clip = (0.6, 1)", "imageCarProgerss.position = (75, 0, 0)", "textSpeed.text = 120", "GameData.curExperience = 1");
    }

    [Fact]
    public void EmptyChargeTurnsTheCarIntoTheRobotAndBack()
    {
        // A charge of 15 shows a half-full mask with the lock off. A zero charge starts the shift
        // and locks oil, and by 10.1 seconds the shift has ended and the charge is back at 30.
        Seen(Run([], "GameData.calChangeToRobotTime 15", "wait 0.02", "GameData.calChangeToRobotTime 0", "wait 0.04", "PlayerController.IsSharpshifting", "wait 10.1", "PlayerController.IsSharpshifting", "GameData.calChangeToRobotTime"),
            "goOilLock = off", "mechaChangeMask.clip = (1, 0.5)", "goOilLock = on", "PlayerController.IsSharpshifting = True", "goOilLock = off", "PlayerController.IsSharpshifting = False", "GameData.calChangeToRobotTime = 30");
    }
}
