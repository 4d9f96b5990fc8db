/*
 * Drives the in-game HUD during a run by turning values reported by GameData and PlayerData events
 * into tweened counters, clipped progress bars, particles and flash effects. Each counter or bar
 * tween carries a DOTween id that is killed before a new one starts, so rapid changes retarget
 * from the value on screen instead of stacking. FixedUpdate polls speed, path progress and the
 * transform cooldown while the game is not paused, and also adds experience to GameData each step.
 * Button handlers check PlayerController.IsCanTouch, then route to item use, purchase popups,
 * steering input or the pause screen. Init must run first to publish Instance and the selected
 * model that the skill icon depends on.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;

public class GamePlayerUIControllor : UIBoxBase
{
    /// <summary>
    /// Assigned only in Init, not in Awake or OnEnable, so it stays null until Init has run; a
    /// later Init replaces it with the newer HUD.
    /// </summary>
    public static GamePlayerUIControllor Instance;

    #region 面板物体
    public GameObject goLeftButton;
    public GameObject goRightButton;
    public GameObject goPuaseButton;
    public GameObject goUseMustKillBtn;
    public GameObject goUseShieldBtn;
    public GameObject goPlayerSkillBtn;
    public GameObject goOilLock;
    public GameObject goHit;
    public GameObject goCrossCar;

    public GameObject goMustKillCount;
    public GameObject goMustKillCost;
    public GameObject goDailyMission;
    public GameObject goGetInjuredEffect;

    public Transform tranLightLetters;
    public tk2dClippedSprite mustKillMask;
    public tk2dClippedSprite shieldMask;
    public tk2dClippedSprite playerSkillMask;
    public tk2dClippedSprite mechaChangeMask;

    public EasyFontTextMesh textScoreCount;
    public EasyFontTextMesh textCoinCount;
    public EasyFontTextMesh textShiledCount;
    public EasyFontTextMesh textMustCount;
    public EasyFontTextMesh textOilTime;
    public EasyFontTextMesh textChangeTime;
    public EasyFontTextMesh textPowerPercent;
    public tk2dTextMesh textSpeed;
    public tk2dTextMesh hitCount;
    public tk2dTextMesh crossCarCount;
    public EasyFontTextMesh textPlayerSkillTime;

    public tk2dClippedSprite pathProgressFront;
    public tk2dClippedSprite imagePowerProgress;
    public tk2dClippedSprite oilProgressFront;
    public tk2dSprite imageCarProgerss;
    public tk2dSprite mechaChangeIcon;
    public tk2dSprite playerSkillIcon;
    public tk2dSlicedSprite imageGetInjuredEffectTop;
    public tk2dSlicedSprite imageGetInjuredEffectBottom;
    public tk2dSlicedSprite crossCarProgressFront;
    public ParticleSystem sheildParticle;
    public ParticleSystem mechaChangeParticle;

    /// <summary>
    /// Filled by Init from PlayerData just before isShowModelSelfSkill reads it to pick the skill
    /// icon.
    /// </summary>
    [HideInInspector]
    public int selectModelId;
    public GameObject goMissionBoard;
    public BoxCollider mechaChangeCollider;
    public ParticleSystem powerParticle;
    //技能按钮板子
    [Space(10)]
    public Transform SkillBtnBoard;
    #endregion

    //数据记录
    private int iCurLevel;
    /// <summary>
    /// These counters hold the number currently displayed, not the stored amount: tweens step them
    /// toward the target and the OnUpdate callbacks copy them into the text meshes.
    /// </summary>
    [HideInInspector]
    public int iShiledCount;
    [HideInInspector]
    public int iMustKillCount;
    [HideInInspector]
    public int iExpCount;           //经验
    [HideInInspector]
    public int iCoinCount;          //金币数
    [HideInInspector]
    public int iEnergyCount;
    [HideInInspector]
    public int iMonsterScoreCount;
    /// <summary>
    /// Latch that lets the fuel warning sound, flash and oil-lose drop fire once per dip to or
    /// below the threshold; it clears only when oil rises above it again.
    /// </summary>
    private bool IsOilTiemWarn;     //油量预警
    /// <summary>
    /// Last power reported to PowerChange, checked by PowerChangeComplete once the bar tween has
    /// finished.
    /// </summary>
    private float curPower;
    /// <summary>
    /// crossCarTime is the full effect length and countTime the time left; CrossCarEffect sizes the
    /// bar from their ratio.
    /// </summary>
    private float crossCarTime;
    private float countTime;

    /// <summary>
    /// When no fly bomb is held, one costs MustKillPrice of this item type; because it is Jewel,
    /// UseMustKill and BuyMustKill take the jewel-gift branch.
    /// </summary>
    private PlayerData.ItemType MustKillCostType = PlayerData.ItemType.Jewel;
    private int MustKillPrice = 10;

    /// <summary>
    /// Used both as the mask tween length and as the time the must-kill button collider stays
    /// disabled, so the mask and the lockout end together.
    /// </summary>
    private float fMustKillTime = 5f;
    private float fShieldTime = 5;

    private Vector3 carIconPos = Vector3.zero;
    /// <summary>
    /// Length of one fade-in of the injured flash; with three loops the whole flash lasts 1.2 s.
    /// </summary>
    private float showEffectTime = 0.4f;

    public Transform bossUpBarTran;
    public Transform bossDownBarTran;
    /// <summary>
    /// Start positions for the two boss banner bars; ShowBossHint resets them before each run of
    /// IEBossHint.
    /// </summary>
    private Vector3 upStartPos = new Vector3(-1525, 45, 0f);
    private Vector3 downStartPos = new Vector3(-400, -55, 0f);
    /// <summary>
    /// ShowBossHint overwrites this with 3, so at moveSpeed 100 each bar travels about 300 units
    /// along its own x axis before the banner is hidden.
    /// </summary>
    private float bossHintTime = 4;
    private float moveSpeed = 100;

    /// <summary>
    /// Zeroes the experience and coin counters and their texts before subscribing, so the first
    /// tween of a run counts up from 0. Every subscription made here has a matching removal in
    /// OnDisable, so handlers are not added twice when the HUD is enabled again. Shield and
    /// must-kill counters are zeroed but their texts are not, because their handlers restart from
    /// the parsed text.
    /// </summary>
    private void OnEnable()
    {
        // 初始化
        iExpCount = 0;
        iCoinCount = 0;
        iShiledCount = 0;
        iMustKillCount = 0;
        textScoreCount.text = iExpCount.ToString();
        textCoinCount.text = iCoinCount.ToString();

        //database
        GameData.Instance.PlayerSkillCoolTimeChangeEvent += PlayerSkillCoolTimeChange;
        GameData.Instance.ExperienceChangeEvnet += ExperienceChange;
        GameData.Instance.CoinChangeEvnet += CoinCountChange;
        GameData.Instance.OilTimeChangeEvent += OilChange;
        GameData.Instance.PowerChangeEvent += PowerChange;
        PlayerData.Instance.SheildChangeEvent += ShiledCountChange;
        PlayerData.Instance.MustKillChangeEvent += MustCountChange;

        GameData.Instance.IsPauseChangeEvent += OnPuase;
    }

    private void OnDisable()
    {
        GameData.Instance.PlayerSkillCoolTimeChangeEvent -= PlayerSkillCoolTimeChange;
        GameData.Instance.ExperienceChangeEvnet -= ExperienceChange;
        GameData.Instance.CoinChangeEvnet -= CoinCountChange;
        GameData.Instance.OilTimeChangeEvent -= OilChange;
        GameData.Instance.PowerChangeEvent -= PowerChange;
        PlayerData.Instance.SheildChangeEvent -= ShiledCountChange;
        PlayerData.Instance.MustKillChangeEvent -= MustCountChange;

        GameData.Instance.IsPauseChangeEvent -= OnPuase;
    }
    #region  事件
    /// <summary>
    /// Only the tween with id PowerReduceChange is paused and resumed; counter, bar and flash
    /// tweens keep running while the game is paused.
    /// </summary>
    private void OnPuase(bool isPause)
    {
        if (isPause)
        {
            DOTween.Pause("PowerReduceChange");
        }
        else
        {
            DOTween.Play("PowerReduceChange");
        }
    }
    #endregion
    #region  父类abstract方法
    /// <summary>
    /// Sets up state for a new run: publishes Instance, reads the selected model, shows or hides
    /// the model skill icon, seeds the must-kill count and resets the power label before enabling
    /// the steering and item buttons.
    /// </summary>
    public override void Init()
    {
        Instance = this;
        transform.localPosition = Vector3.zero;
        selectModelId = PlayerData.Instance.GetSelectedModel();
        isShowModelSelfSkill();

        // MustCountChange parses textMustCount, so that mesh must already hold digits with an
        // optional X prefix, otherwise int.Parse throws.
        MustCountChange(PlayerData.Instance.GetItemNum(PlayerData.ItemType.MustKill));
        textPowerPercent.text = "0%";

        goLeftButton.SetActive(true);
        goRightButton.SetActive(true);

        goUseMustKillBtn.SetActive(true);
        goUseShieldBtn.SetActive(true);
    }

    #region 控制显示
    public override void Show()
    {
        base.Show();
        // display
        gameObject.SetActive(true);
        // The shield count is refreshed on every Show rather than in Init, so the display matches
        // PlayerData each time the HUD reappears.
        ShiledCountChange(PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield));
        // True only when the stored game mode string equals the name of GameMode.WuJin; in that
        // mode the mission board stays hidden and is not initialised.
        bool isEasyPattern = PlayerData.Instance.GetGameMode().CompareTo(PlayerData.GameMode.WuJin.ToString()) == 0;

        goMissionBoard.SetActive(!isEasyPattern);//隐藏任务板，set影响子物体的生存周期，所以不能禁用
        goDailyMission.SetActive(false);

        if (!isEasyPattern)
        {
            //在此处对任务板进行初始化是因为需要得知玩家的飞行模式成功，否则看不见任务板
            goMissionBoard.GetComponent<MissionBoard>().InitMission();
        }
        // MissionBoard.Instance is read in both modes; when it has no end prop, the path bar and
        // car icon are hidden, and UpdateDistanceProcess skips the same case so they stay
        // untouched.
        if (!MissionBoard.Instance.isCreateEndProp)
        {
            pathProgressFront.gameObject.SetActive(false);
            imageCarProgerss.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Deactivating the object triggers OnDisable, which unsubscribes every data event before
    /// GameUIManager is told the module is hidden.
    /// </summary>
    public override void Hide()
    {
        gameObject.SetActive(false);
        GameUIManager.Instance.HideModule(UISceneModuleType.GamePlayerUI);
    }

    /// <summary>
    /// Opens the pause screen the same way as PuaseButtonOnClick, but without the IsCanTouch check.
    /// </summary>
    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        GameUIManager.Instance.ShowModule(UISceneModuleType.GamePause);
    }
    #endregion
    #endregion
    #region 控制按钮显示(UI 动画)
    /// <summary>
    /// Slides the steering buttons to y -570 and the transform button to x -546 over 0.5 s;
    /// ShowSomeBtn returns them to -170 and -346 and may leave the skill board where it is.
    /// </summary>
    public void HideSomeBtn()
    {
        goLeftButton.transform.DOLocalMoveY(-570, 0.5f);
        goRightButton.transform.DOLocalMoveY(-570, 0.5f);
        mechaChangeCollider.transform.DOLocalMoveX(-546, 0.5f); 
       
        HideSkillBoard();
    }
    public void ShowSomeBtn()
    {
        goLeftButton.transform.DOLocalMoveY(-170, 0.5f);
        goRightButton.transform.DOLocalMoveY(-170, 0.5f);
        mechaChangeCollider.transform.DOLocalMoveX(-346, 0.5f);
        
        ShowSkillBoard();
    }
    //技能板子动作
    public void ShowSkillBoard()
    {
        // While the player IsSharpshifting the board stays at x 200, even when ShowSomeBtn is
        // moving the other buttons back.
        if (PlayerController.Instance.IsSharpshifting)
            return;
        SkillBtnBoard.DOLocalMoveX(0, 0.5f);
    }
    public void HideSkillBoard()
    {
        SkillBtnBoard.DOLocalMoveX(200, 0.5f);
    }
    #endregion



    #region 技能 （道具、加速、钻孔等）
    /// <summary>
    /// Shows the model skill icon with the sprite for selectModelId only when GameData reports the
    /// model skill as active; otherwise the icon is hidden.
    /// </summary>
    public void isShowModelSelfSkill()
    {
        if (GameData.Instance.isModelSelfSkillActived)
        {
            playerSkillIcon.gameObject.SetActive(true);
            playerSkillIcon.SetSprite(ModelData.Instance.GetLevelSkillIcon(selectModelId));

        }
        else
        {
            playerSkillIcon.gameObject.SetActive(false);
        }
    }
    #region shiled
    /// <summary>
    /// The shield particle runs only when the new count is zero or less. The counter then tweens
    /// over 0.5 s from the number currently shown to the new count; for example, text "X3" with
    /// count 1 restarts at 3 and ends showing X1.
    /// </summary>
    private void ShiledCountChange(int count)
    {
        if (count > 0)
        {
            sheildParticle.Stop();
            sheildParticle.gameObject.SetActive(false);
        }
        else
        {
            sheildParticle.gameObject.SetActive(true);
            sheildParticle.Play();
        }
        DOTween.Kill("ShiledCountChange");
        // Reparsing the text makes the tween start from exactly what is on screen, whatever
        // iShiledCount holds; the text must be digits once X is removed, or int.Parse throws.
        iShiledCount = int.Parse(textShiledCount.text.Replace("X", string.Empty));
        DOTween.To(() => { return iShiledCount; }, (x) => { iShiledCount = x; }, count, 0.5f).SetId("ShiledCountChange").OnUpdate(UpdateShiledCount);
    }

    private void UseShiled()
    {

        int itemCount = PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield);
        // The else branch runs with zero shields but also when the player is paused or the level
        // is won, so those cases open the purchase screen too.
        if (itemCount > 0 && !PlayerController.Instance.isPlayerPause && !GameData.Instance.IsWin)
        {
            // With a shield already running, the press does nothing and no item is spent.
            if (PlayerController.Instance.IsShielding)
            {
            }
            else
            {
                PlayerController.Instance.Shield();


                PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.ProtectShield, 1);
            }

        }
        else
        {
            BuyShield();
        }
    }

    void UpdateShiledCount()
    {
        textShiledCount.text = "X" + iShiledCount.ToString();
    }

    #endregion
    #region musicKill
    /// <summary>
    /// A count of 0 swaps the count label for the price label. The counter then tweens over 0.8 s
    /// from the number parsed from the text, on the same rules as the shield counter.
    /// </summary>
    private void MustCountChange(int count)
    {
        goMustKillCost.SetActive(count == 0);
        goMustKillCount.SetActive(!(count == 0));

        DOTween.Kill("MustKillCountChange");
        iMustKillCount = int.Parse(textMustCount.text.Replace("X", string.Empty));
        DOTween.To(() => { return iMustKillCount; }, (x) => { iMustKillCount = x; }, count, 0.8f).SetId("MustKillCountChange").OnUpdate(UpdateMustKillCount);

    }

    void UpdateMustKillCount()
    {
        textMustCount.text = "X" + iMustKillCount.ToString();
    }

    /// <summary>
    /// Tries three ways in order: spend a held fly bomb, else pay MustKillPrice of MustKillCostType
    /// and record the use for achievements, else pause and offer a way to buy. The first two both
    /// launch a bomb and start the cooldown mask.
    /// </summary>
    private void UseMustKill()
    {
        
        int itemCount = PlayerData.Instance.GetItemNum(PlayerData.ItemType.MustKill);
        if (itemCount > 0)
        {
            FlyBombManager.Instance.Launch();
            // The held item is decremented by setting the new total, whereas the paid branch uses
            // ReduceItemNum on the currency.
            PlayerData.Instance.SetItemNum(PlayerData.ItemType.MustKill, (itemCount - 1));
            ShowMustKillMask();
        }
        else
        {
            int jewelCount = PlayerData.Instance.GetItemNum(MustKillCostType);
            if (jewelCount >= MustKillPrice)
            {
                PlayerData.Instance.ReduceItemNum(MustKillCostType, MustKillPrice);
                AchievementCheckManager.Instance.Check(AchievementType.Use_FlyBomb_Total, 1);
                FlyBombManager.Instance.Launch();
                ShowMustKillMask();
            }
            else
            {
                //临时解决方案：引发游戏暂停
                GameController.Instance.PauseGame();
                // In the ShenHe pay version the shop opens only when freeGet is off; when it is
                // on, no screen is opened here after the pause.
                if (PlatformSetting.Instance.PayVersionType == PayVersionItemType.ShenHe)
                {
                    if (!BuildSetting.Instance.freeGet)
                    {
                        GameUIManager.Instance.ShowModule(UISceneModuleType.Shop);
                    }

                }
                else
                {
                    if (MustKillCostType == PlayerData.ItemType.Jewel)
                    {
                        // BuyMustKill is handed to the gift package as the callback for completing
                        // the purchase.
                        GiftPackageControllor.Instance.Show(PayType.JewelGift, BuyMustKill);
                        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Gift_Jewel, "State", "自动弹出", "Level", PlayerData.Instance.GetSelectedLevel().ToString());
                    }
                    else
                    {
                        GiftPackageControllor.Instance.Show(PayType.CoinGift, BuyMustKill);
                        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Gift_Coin, "State", "自动弹出", "Level", PlayerData.Instance.GetSelectedLevel().ToString());
                    }
                }
            }
        }


    }
    /// <summary>
    /// Rechecks the balance. With at least MustKillPrice it resumes the game, pays, launches and
    /// starts the mask. Otherwise it pauses again and reopens the same offer with itself as the
    /// callback.
    /// </summary>
    private void BuyMustKill()
    {
        int jewelCount = PlayerData.Instance.GetItemNum(MustKillCostType);
        if (jewelCount >= MustKillPrice)
        {
            GameController.Instance.ResumeGame();
            PlayerData.Instance.ReduceItemNum(MustKillCostType, MustKillPrice);
            FlyBombManager.Instance.Launch();
            ShowMustKillMask();
        }
        else
        {
            GameController.Instance.PauseGame();
            if (PlatformSetting.Instance.PayVersionType == PayVersionItemType.ShenHe)
            {
                if (!BuildSetting.Instance.freeGet)
                {
                     GameUIManager.Instance.ShowModule(UISceneModuleType.Shop);
                }

            }
            else
            {
                if (MustKillCostType == PlayerData.ItemType.Jewel)
                {
                    GiftPackageControllor.Instance.Show(PayType.JewelGift, BuyMustKill);
                    CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Gift_Jewel, "State", "自动弹出", "Level", PlayerData.Instance.GetSelectedLevel().ToString());
                }
                else
                {
                    GiftPackageControllor.Instance.Show(PayType.CoinGift, BuyMustKill);
                    CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Gift_Coin, "State", "自动弹出", "Level", PlayerData.Instance.GetSelectedLevel().ToString());
                }
            }
        }
    }

    private void ShowMustKillMask()
    {
        StartCoroutine("UsingMustKillMaskIE");
    }

    /// <summary>
    /// Fills the mask fully at (1,1), then shrinks it to (1,0.2) over fMustKillTime while the
    /// button collider is off. When the wait ends the collider is re-enabled and the mask snaps to
    /// zero, so the last fifth jumps straight to empty.
    /// </summary>
    private IEnumerator UsingMustKillMaskIE()
    {
        mustKillMask.clipTopRight = Vector2.one;
        // Killing the id first stops an earlier mask tween from fighting this one over
        // clipTopRight.
        DOTween.Kill("tranMustKillMask");
        DOTween.To(() => { return mustKillMask.clipTopRight; }, (x) => { mustKillMask.clipTopRight = x; }, new Vector2(1f, 0.2f), fMustKillTime).SetId("tranMustKillMask");
        goUseMustKillBtn.GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(fMustKillTime);
        goUseMustKillBtn.GetComponent<BoxCollider>().enabled = true;
        mustKillMask.clipTopRight = Vector2.zero;
    }

    #endregion
    /// <summary>
    /// Pauses before opening the shield screen; nothing here resumes the game.
    /// </summary>
    private void BuyShield()
    {
        GameController.Instance.PauseGame();
        GameUIManager.Instance.ShowModule(UISceneModuleType.ProtectShield);
    }
    #endregion
    #region 技能
    private void PlayerSkillCoolTimeChange(float time)
    {
    }
    #endregion
    #region 金币
    /// <summary>
    /// The float is truncated to int, so 12.9 targets 12. Unlike the shield counter, it does not
    /// reparse the text: it starts from iExpCount, which OnEnable zeroes.
    /// </summary>
    private void ExperienceChange(float scoreNum)
    {
        DOTween.Kill("ScoreCountChange");
        DOTween.To(() => { return iExpCount; }, (x) => { iExpCount = x; }, (int)scoreNum, 0.8f).SetId("ScoreCountChange").OnUpdate(UpdateExpCount);
    }

    void UpdateExpCount()
    {
        textScoreCount.text = iExpCount.ToString();
    }

    /// <summary>
    /// Tweens the displayed coins from the current counter to the new total over 0.8 s, killing any
    /// coin tween already running.
    /// </summary>
    private void CoinCountChange(int coinNum)
    {
        DOTween.Kill("CoinCountChange");
        DOTween.To(() => { return iCoinCount; }, (x) => { iCoinCount = x; }, coinNum, 0.8f).SetId("CoinCountChange").OnUpdate(UpdateCoinCount);
    }

    void UpdateCoinCount()
    {
        textCoinCount.text = iCoinCount.ToString();
    }

    void UpdateDistanceProcess()
    {
        // Speeds within 1 of the maximum show as the maximum, so small jitter near top speed does
        // not flicker the readout.
        float showSpeed = Mathf.Abs(GameData.Instance.curRunSpeed - GameData.Instance.maxRunSpeed) < 1 ? GameData.Instance.maxRunSpeed : GameData.Instance.curRunSpeed;  //显示的速度 
        // The cast applies before the multiplication: a speed of 20.7 shows 80, and 29.4 against a
        // maximum of 30 shows 120.
        textSpeed.text = ((int)showSpeed * 4).ToString();
        if (!MissionBoard.Instance.isCreateEndProp)
            return;

        float distance = ItemCreateManager.Instance.GetPathProgess();

        // The bar starts one fifth full and fills the other four fifths with progress; for
        // example, distance 0.5 gives 0.6.
        float showProcess = 0.2f + 0.8f * distance;
        pathProgressFront.clipTopRight = new Vector2(showProcess, 1);

        carIconPos = imageCarProgerss.transform.localPosition;
        // The car icon moves linearly with progress; distance 0 puts it at x -6, 0.5 at 75 and 1
        // at 156.
        carIconPos.x = -6 + distance * 162;
        imageCarProgerss.transform.localPosition = carIconPos;
    }

    #endregion

    #region power
    /// <summary>
    /// Write-only switch for the power-full particle: true activates and plays it, false stops and
    /// hides it.
    /// </summary>
    public bool PowerParticle
    {
        set
        {
            if (value)
            {
                powerParticle.gameObject.SetActive(true);
                powerParticle.Play();
            }
            else
            {
                powerParticle.Stop();
                powerParticle.gameObject.SetActive(false);
            }

        }
    }
    /// <summary>
    /// Tweens the bar to power over totalPower in 0.3 s, then checks for a full bar once the tween
    /// completes. For example, 50 of 100 gives 0.5 and "50%"; values above the total push the bar
    /// past 1, but the label clamps at 100%.
    /// </summary>
    private void PowerChange(float power)
    {
        float process = power / GameData.Instance.totalPower;
        curPower = power;

        DOTween.Kill("PowerChange");
        DOTween.To(() => { return imagePowerProgress.clipTopRight; }, (x) => { imagePowerProgress.clipTopRight = x; }, new Vector2(process, 1), 0.3f).SetId("PowerChange").OnUpdate(UpdatePowerChange)
                .OnComplete(PowerChangeComplete);
    }

    private void PowerChangeComplete()
    {
        // Boost starts only on a full bar while the player is not already sharpshifting, boosting
        // or invisible and the level is not won.
        if (curPower >= GameData.Instance.totalPower && !PlayerController.Instance.IsSharpshifting && !PlayerController.Instance.InvincibleSpeedUp && !GameData.Instance.IsWin && !PlayerController.Instance.BInvisible)
        {
            //防止因为飞弹掉落引起的血槽增加导致连续加速
            PlayerController.Instance.StartInvincibleSpeedUp(GameData.Instance.invincibleAccelerationTime);
            // Power is cleared in data first, then PowerReduceChange drains the bar over the boost
            // duration so the bar empties as the boost runs out.
            GameData.Instance.Power = 0f;
            PowerReduceChange();
        }
    }
    private void UpdatePowerChange()
    {
        // The fraction is clamped to 0..1 and truncated, so 0.999 shows "99%" and 1.2 shows
        // "100%".
        textPowerPercent.text = ((int)(Mathf.Clamp(imagePowerProgress.clipTopRight.x, 0f, 1f) * 100)).ToString() + "%";
    }

    private void PowerReduceChange()
    {
        // This drain tween is the one OnPuase pauses and resumes by id; it is not killed before
        // starting.
        DOTween.To(() => { return imagePowerProgress.clipTopRight; }, (x) => { imagePowerProgress.clipTopRight = x; }, new Vector2(0, 1), GameData.Instance.invincibleAccelerationTime).OnUpdate(UpdatePowerChange).SetId("PowerReduceChange");
    }
    #endregion
    #region 油量

    /// <summary>
    /// Maps fuel onto the bar and raises warnings. Normal fuel fills up to 0.855 of the bar, and
    /// extra fuel from pickups fills the last 0.145. With totalOilTime 20 and totalAddOilTime 10:
    /// oil 10 gives 0.4275, oil 20 gives 0.855, oil 25 gives 0.9275 and oil 30 gives 1.
    /// </summary>
    private void OilChange(float oil)
    {
        // Fuel at or below this many units counts as low.
        float oilWarnTime = 5;
        float process = oil / GameData.Instance.totalOilTime;

        //吃油进度条非突变效果
        if (oil >= GameData.Instance.totalOilTime)
        {
            // Only the amount above the normal total counts toward the top segment of the bar.
            oilProgressFront.clipTopRight = new Vector2(0.855f + 0.145f * ((oil - GameData.Instance.totalOilTime) / GameData.Instance.totalAddOilTime), 1);
        }
        else
        {
            oilProgressFront.clipTopRight = new Vector2(0.855f * process, 1);
        }

        if (oil > oilWarnTime)
        {
            IsOilTiemWarn = false;
        }
        else if (oil <= oilWarnTime && !IsOilTiemWarn)
        {
            // Reached once per dip: the latch blocks repeats until oil rises above the threshold
            // again.
            IsOilTiemWarn = true;
            AudioManger.Instance.PlaySound(AudioManger.SoundName.Fuelout);
            ShowGetInjuredEffect();

            DropItemManage.Instance.ShowOilLose();
        }

        //每秒提示一次
        if (oil < oilWarnTime && oil - Mathf.Floor(oil) < Time.deltaTime)
        {
            // Fires when oil is below 5 and its fractional part is smaller than the frame time,
            // i.e. just after it crosses a whole number; if oil falls about one per second, that
            // is one flash per second. For negative oil, Floor still works: -0.3 gives a
            // fractional part of 0.7.
            ShowGetInjuredEffect();
        }
        //宝石油量衰竭为负时，行为
        if (oil < 0 && PlayerController.Instance.playerState == PlayerController.PlayerState.Run)
        {
            // Only a player in the Run state is switched to Buffer, so this runs once while oil
            // stays negative.
            PlayerController.Instance.playerState = PlayerController.PlayerState.Buffer;
        }
    }
    #endregion
    #region 变身器
    private void UpdateChangeTime()
    {
        // In car form the mask shows the remaining robot cooldown as a fraction of the total. When
        // the fraction reaches zero, the button is enabled and the transform fires at once through
        // MechaChangeBtnOnClick. In robot form the mask shows elapsed car time (remaining 2 of 8
        // gives 0.75), the button stays disabled and the oil lock is shown.
        if (GameData.Instance.isCar)
        {
            goOilLock.SetActive(false);
            float process = GameData.Instance.calChangeToRobotTime / GameData.Instance.changeToRobotTime;
            if (process > 0)
            {
                mechaChangeCollider.enabled = false;
                mechaChangeParticle.gameObject.SetActive(false);
                mechaChangeMask.clipTopRight = new Vector2(1, process);

            }
            else
            {

                mechaChangeCollider.enabled = true;
                mechaChangeParticle.gameObject.SetActive(true);
                mechaChangeParticle.Play();
                MechaChangeBtnOnClick();
            }
        }
        else
        {
            goOilLock.SetActive(true);
            mechaChangeCollider.enabled = false;
            float process = 1 - GameData.Instance.calChangeToCarTime / GameData.Instance.changeToCarTime;
            mechaChangeMask.clipTopRight = new Vector2(1, process);
        }
    }

    void FixedUpdate()
    {
        // Both pause flags stop polling, so the bars and the experience gain freeze while either
        // is set.
        if (GameData.Instance.isPause || GameData.Instance.isDataPause)
            return;
        UpdateDistanceProcess();
        UpdateChangeTime();
        // Experience grows every physics step by speed over 50, truncated: speed 120 adds 2, and
        // speeds below 50 add nothing.
        GameData.Instance.curExperience += (int)(GameData.Instance.curRunSpeed / 50f);

    }

    #endregion
    #region Hit
    /// <summary>
    /// Each hit restarts the display: the count jumps to double scale with a zero-length tween,
    /// then eases back to normal in 0.1 s. Cancelling and re-invoking HideHit keeps the counter
    /// visible until 2 s after the latest hit.
    /// </summary>
    public void ShowHit(int hitValue)
    {
        hitCount.text = hitValue.ToString();
        goHit.SetActive(true);
        hitCount.transform.localScale = Vector3.one;
        hitCount.transform.DOKill();
        // With zero duration the ease has no effect; the jump is instant and OnComplete schedules
        // the shrink.
        hitCount.transform.DOScale(Vector3.one * 2, 0).SetEase(Ease.OutExpo).OnComplete(ScaleOne);
        CancelInvoke("HideHit");
        Invoke("HideHit", 2f);

    }
    void ScaleOne()
    {
        hitCount.transform.DOScale(Vector3.one, 0.1f);
    }
    void HideHit()
    {
        goHit.SetActive(false);
    }
    #endregion
    #region CrossCar
    /// <summary>
    /// Restarts CrossCarEffect by name, so a new call replaces a running countdown instead of
    /// adding a second one.
    /// </summary>
    public void ShowCrossCar(int value, float effectTime)
    {
        goCrossCar.SetActive(true);
        crossCarCount.text = value.ToString();
        crossCarCount.transform.localScale = Vector3.one;
        crossCarCount.transform.DOKill();
        crossCarCount.transform.DOScale(Vector3.one * 2, 0).SetEase(Ease.OutExpo).OnComplete(ScaleCrossCarOne);

        crossCarTime = effectTime;
        countTime = effectTime;
        StopCoroutine("CrossCarEffect");
        StartCoroutine("CrossCarEffect");


    }
    void ScaleCrossCarOne()
    {
        crossCarCount.transform.DOScale(Vector3.one, 0.1f);
    }
    /// <summary>
    /// Drains the bar frame by frame, holding while GameData.isPause is set. Width is 98 times
    /// remaining over total, so 1 s left of 4 gives 24.5. An effectTime of 0 skips the loop and
    /// hides the display at once.
    /// </summary>
    IEnumerator CrossCarEffect()
    {
        while (countTime > 0)
        {
            while (GameData.Instance.isPause)
            {
                yield return 0;
            }
            countTime -= Time.deltaTime;
            crossCarProgressFront.dimensions = new Vector2(98 * (countTime) /crossCarTime, 5);
            yield return 0;
        }
        goCrossCar.SetActive(false);
    }
    public void HideCrossCar()
    {
        // Ends the effect by zeroing the timer: the running coroutine leaves its loop on the next
        // check and hides the display.
        countTime = 0;
    }
    #endregion
    #region GetInjuredEffect
    /// <summary>
    /// Fades both edge images from clear to opaque three times at 0.4 s each. Both tweens share one
    /// id, so a new call or HideGetInjuredEffect kills both. Only the bottom tween hides the effect
    /// on completion.
    /// </summary>
    public void ShowGetInjuredEffect()
    {
        goGetInjuredEffect.SetActive(true);
        imageGetInjuredEffectTop.color = new Color(1, 1, 1, 0);
        imageGetInjuredEffectBottom.color = new Color(1, 1, 1, 0);
        DOTween.Kill("ShowGetInjuredEffect");
        DOTween.To(() => { return imageGetInjuredEffectTop.color; }, (x) => { imageGetInjuredEffectTop.color = x; }, new Color(1, 1, 1, 1), showEffectTime).SetId("ShowGetInjuredEffect").SetLoops(3, LoopType.Restart);
        DOTween.To(() => { return imageGetInjuredEffectBottom.color; }, (x) => { imageGetInjuredEffectBottom.color = x; }, new Color(1, 1, 1, 1), showEffectTime).SetId("ShowGetInjuredEffect").SetLoops(3, LoopType.Restart).OnComplete(HideGetInjuredEffect);
    }
    /// <summary>
    /// Kills any flash still running and resets both images to clear, so the next flash starts from
    /// alpha 0.
    /// </summary>
    private void HideGetInjuredEffect()
    {
        DOTween.Kill("ShowGetInjuredEffect");
        goGetInjuredEffect.SetActive(false);
        imageGetInjuredEffectTop.color = new Color(1, 1, 1, 0);
        imageGetInjuredEffectBottom.color = new Color(1, 1, 1, 0);
    }
    #endregion
    #region BossHint
    /// <summary>
    /// Shows the banner, resets both bars to their start positions and the timer to 3 s, then
    /// starts IEBossHint.
    /// </summary>
    public void ShowBossHint()
    {
        bossUpBarTran.parent.gameObject.SetActive(true);
        bossUpBarTran.localPosition = upStartPos;
        bossDownBarTran.localPosition = downStartPos;
        bossHintTime = 3;
        StartCoroutine("IEBossHint");
    }
    private IEnumerator IEBossHint()
    {
        while (bossHintTime > 0)
        {
            // Waits on GameData.IsPause, so the bars and the timer hold still while paused.
            while (GameData.Instance.IsPause)
            {
                yield return null;
            }
            float dt = Time.deltaTime;
            bossHintTime -= dt;
            // The bars move in opposite directions at moveSpeed units per second, scaled by frame
            // time so distance does not depend on frame rate.
            bossUpBarTran.Translate(Vector3.right * moveSpeed * dt);
            bossDownBarTran.Translate(Vector3.left * moveSpeed * dt);

            yield return null;
        }
        bossUpBarTran.parent.gameObject.SetActive(false);
    }
    #endregion

    #region 控制方法
    /// <summary>
    /// Every on-screen control below first checks PlayerController.IsCanTouch and ignores input
    /// while it is false.
    /// </summary>
    public void PuaseButtonOnClick()
    {
        if (!PlayerController.Instance.IsCanTouch)
            return;
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        GameUIManager.Instance.ShowModule(UISceneModuleType.GamePause);
    }

    public void UseMustKillBtnOnClick()
    {
        if (!PlayerController.Instance.IsCanTouch)
            return;
        UseMustKill();
    }
    public void UseShieldBtnOnClick()
    {
        if (!PlayerController.Instance.IsCanTouch)
            return;
        UseShiled();
    }

    /// <summary>
    /// Press and release are forwarded separately, so PlayerInputs can track a held steering
    /// button.
    /// </summary>
    public void LeftButtonOnDown()
    {
        if (!PlayerController.Instance.IsCanTouch)
            return;
        PlayerInputs.Instance.OnLeftInputDown();
    }

    public void LeftButtonOnUp()
    {
        if (!PlayerController.Instance.IsCanTouch)
            return;
        PlayerInputs.Instance.OnLeftInputUp();
    }

    public void RightButtonOnDown()
    {
        if (!PlayerController.Instance.IsCanTouch)
            return;
        PlayerInputs.Instance.OnRightInputDown();
    }

    public void RightButtonOnUp()
    {
        if (!PlayerController.Instance.IsCanTouch)
            return;
        PlayerInputs.Instance.OnRightInputUp();
    }

    //监听道具按钮
    #region item button
    public void GiftBagBtOnClick()
    {
        if (!PlayerController.Instance.IsCanTouch)
            return;
        // Pauses first, then opens the in-game gift with FlyBombManager.Launch as its callback.
        GameController.Instance.PauseGame();
        LevelGiftControllor.Instance.Show(PayType.InnerGameGift, FlyBombManager.Instance.Launch, false);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Gift_Light, "State", "", "Level", PlayerData.Instance.GetSelectedLevel().ToString());
    }
    #endregion

    //监听技能按钮
    #region player skill button
    public void MechaChangeBtnOnClick()
    {
        // Also called from UpdateChangeTime when the cooldown ends, so it has no IsCanTouch check.
        // IEChangeToCar runs as a coroutine on this HUD, so deactivating the HUD stops it.
        mechaChangeParticle.gameObject.SetActive(false);
        PlayerController.Instance.Shapeshift();
        StartCoroutine(GameData.Instance.IEChangeToCar());
    }
    #endregion
    #endregion
}
