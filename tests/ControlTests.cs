/*
 * Drives the player HUD in a child process through Start.Run, one command per line, and checks the
 * printed lines in order with Seen. Commands that begin with the Hud prefix call HUD methods.
 * Other commands set, read or call game objects, and "wait" lets timed effects run. Each command
 * is echoed as "> command", so two echoes expected back to back show that nothing was printed
 * between them.
 */
using Xunit;
using static Start;

public class ControlTests
{
    const string Hud = "GamePlayerUIControllor.";

    [Fact]
    public void HiddenHudStopsFollowingUntilReopened()
    {
        // Coin 50 is set while the HUD is hidden, so no coin text may appear before ShowModule.
        // After reopening, coin 60 must reach textCoinCount.
        string output = Run([], Hud + "Hide", "GameUIManager.shownModules", "GameData.curCoin 50", "wait 1", "GameUIManager.ShowModule GamePlayerUI", "GameData.curCoin 60", "wait 1");
        Seen(output, "GamePlayerUI = off", "GameUIManager.shownModules = ", "> wait 1\n> GameUIManager.ShowModule GamePlayerUI", "GamePlayerUI = on", "textCoinCount.text = 60");
    }

    [Fact]
    public void BackAndPauseButtonShowThePauseModule()
    {
        // Back and the pause button each play the click sound and add GamePause. In the Buffer
        // state the pause button leaves only GamePlayerUI shown, and it works again once the state
        // is Run.
        string output = Run([], Hud + "Back", "GameUIManager.shownModules", "GameUIManager.HideModule GamePause", "PlayerController.playerState Buffer", Hud + "PuaseButtonOnClick",
            "GameUIManager.shownModules", "PlayerController.playerState Run", Hud + "PuaseButtonOnClick", "GameUIManager.shownModules");
        Seen(output, "AudioSource: play ButtonClick", "GameUIManager.shownModules = GamePlayerUI, GamePause", "GameUIManager.shownModules = GamePlayerUI",
            "AudioSource: play ButtonClick", "GameUIManager.shownModules = GamePlayerUI, GamePause");
    }

    [Fact]
    public void SteeringReachesPlayerInputsWhileTouchable()
    {
        // Left and right go down and left comes up while the state is Run. RightButtonOnUp arrives
        // in Buffer and is not passed on, so isRightDown stays True.
        Seen(Run([], Hud + "LeftButtonOnDown", Hud + "RightButtonOnDown", Hud + "LeftButtonOnUp", "PlayerController.playerState Buffer", Hud + "RightButtonOnUp", "PlayerInputs.isLeftDown", "PlayerInputs.isRightDown"),
            "PlayerInputs.isLeftDown = False", "PlayerInputs.isRightDown = True");
    }

    [Fact]
    public void HitAndCrossCarShowForTheirTime()
    {
        // The hit marker showing count 7 is gone after 2.1 seconds. The cross-car panel must not
        // hide during the one paused second, which is why ResumeGame's echo directly follows the
        // wait.
        Seen(Run([], Hud + "ShowHit 7", "wait 2.1", Hud + "ShowCrossCar 3 1", "wait 0.5", "GameController.PauseGame", "wait 1", "GameController.ResumeGame", Hud + "HideCrossCar", "wait 0.1"),
            "goHit = on", "hitCount.text = 7", "> wait 2.1", "goHit = off", "goCrossCar = on", "crossCarCount.text = 3", "crossCarProgressFront.size = (96.04, 5)", "> wait 1\n> GameController.ResumeGame", "goCrossCar = off");
    }

    [Fact]
    public void InjuryBossAndPowerEffects()
    {
        // After 0.2 seconds the top injury image is at alpha 0.5, and the effect is off one second
        // later. The boss bar's parent shows and hides again within 3.1 seconds.
        Seen(Run([], Hud + "ShowGetInjuredEffect", "wait 0.2", "wait 1", Hud + "ShowBossHint", "wait 3.1", Hud + "PowerParticle true", Hud + "PowerParticle false"),
            "goGetInjuredEffect = on", "imageGetInjuredEffectTop.color = RGBA(1, 1, 1, 0.5)", "> wait 1", "goGetInjuredEffect = off",
            "bossUpBarTran.parent = on", "> wait 3.1", "bossUpBarTran.parent = off",
            "powerParticle = on", "powerParticle.playing = True", "powerParticle = off");
    }

    [Fact]
    public void ButtonsSlideAndTheSkillBoardStaysOutForTheRobot()
    {
        // Hiding moves the left button to y -570 and the collider to x -546, and the ShowSomeBtn
        // step brings them back to -170 and -346, a slide of 400 and 200. A zero charge with one
        // fixed step starts the robot form before ShowSomeBtn.
        string output = Run([], Hud + "HideSomeBtn", "wait 0.6", "GameData.calChangeToRobotTime 0", "wait 0.02", Hud + "ShowSomeBtn", "wait 0.6", "GameData.isModelSelfSkillActived true", Hud + "isShowModelSelfSkill");
        Seen(output, "goLeftButton.position = (0, -570, 0)", "mechaChangeCollider.position = (-546, 0, 0)", "SkillBtnBoard.position = (200, 0, 0)",
            "goLeftButton.position = (0, -170, 0)", "mechaChangeCollider.position = (-346, 0, 0)", "playerSkillIcon = on", "playerSkillIcon.sprite = SkillIcon_Accelerate");
        // Splitting on the name and dropping the first piece leaves one piece per occurrence, so
        // the skill board must be moved exactly once and never returned during the robot form.
        Assert.Single(output.Split("SkillBtnBoard.position").Skip(1));
    }
}
