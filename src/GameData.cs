/*
 * Shared run state: tuning values and flags as public fields, plus five observed values whose
 * setters pass through Change, which stores the value and raises the matching event only when it
 * differs. Writing the public field isPause directly skips IsPauseChangeEvent, while the IsPause
 * property raises it. IEChangeToCar is a coroutine that counts down calChangeToCarTime.
 */
using System.Collections;
using UnityEngine;

public class GameData : SingletonBase<GameData>
{
    public event Action<float> PlayerSkillCoolTimeChangeEvent;
    public event Action<float> ExperienceChangeEvnet;
    public event Action<int> CoinChangeEvnet;
    public event Action<float> OilTimeChangeEvent;
    public event Action<float> PowerChangeEvent;
    public event Action<bool> IsPauseChangeEvent;

    public bool isPause;
    public bool isDataPause;
    public bool IsWin;
    public bool isCar = true;
    public bool isModelSelfSkillActived;

    public float curRunSpeed;
    public float maxRunSpeed = 60;
    public float totalPower = 100;
    public float invincibleAccelerationTime = 5;
    public float totalOilTime = 60;
    public float totalAddOilTime = 20;
    //变身器
    public float changeToRobotTime = 30;
    public float calChangeToRobotTime = 30;
    public float changeToCarTime = 10;
    public float calChangeToCarTime;

    private float experience;
    private int coin;
    private float oilTime = 60;
    private float power;

    public bool IsPause
    {
        get { return isPause; }
        set { Change(ref isPause, value, IsPauseChangeEvent); }
    }

    public float curExperience
    {
        get { return experience; }
        set { Change(ref experience, value, ExperienceChangeEvnet); }
    }

    public int curCoin
    {
        get { return coin; }
        set { Change(ref coin, value, CoinChangeEvnet); }
    }

    public float curOilTime
    {
        get { return oilTime; }
        set { Change(ref oilTime, value, OilTimeChangeEvent); }
    }

    public float Power
    {
        get { return power; }
        set { Change(ref power, value, PowerChangeEvent); }
    }

    //值改变时才通知
    private static void Change<T>(ref T field, T value, Action<T> changeEvent)
    {
        // Default equality, so setting curCoin from 5 to 5 stores nothing and raises nothing.
        if (EqualityComparer<T>.Default.Equals(field, value))
            return;
        field = value;
        changeEvent?.Invoke(value);
    }

    //机器人状态持续changeToCarTime秒，之后变回汽车并充满变身器
    public IEnumerator IEChangeToCar()
    {
        calChangeToCarTime = changeToCarTime;
        while (calChangeToCarTime > 0)
        {
            // Paused frames do not count: with 10 seconds and 0.02-second frames, 500 unpaused
            // frames pass before the switch.
            if (!isPause)
                calChangeToCarTime -= Time.deltaTime;
            yield return null;
        }
        // Shapeshift toggles isCar rather than setting it, so this restores the car only if the
        // player was a robot when the coroutine began.
        PlayerController.Instance.Shapeshift();
        calChangeToRobotTime = changeToRobotTime;
    }
}
