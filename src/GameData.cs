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
        set
        {
            isPause = value;
            IsPauseChangeEvent?.Invoke(value);
        }
    }

    public float curExperience
    {
        get { return experience; }
        set
        {
            if (experience == value)
                return;
            experience = value;
            ExperienceChangeEvnet?.Invoke(value);
        }
    }

    public int curCoin
    {
        get { return coin; }
        set
        {
            if (coin == value)
                return;
            coin = value;
            CoinChangeEvnet?.Invoke(value);
        }
    }

    public float curOilTime
    {
        get { return oilTime; }
        set
        {
            if (oilTime == value)
                return;
            oilTime = value;
            OilTimeChangeEvent?.Invoke(value);
        }
    }

    public float Power
    {
        get { return power; }
        set
        {
            if (power == value)
                return;
            power = value;
            PowerChangeEvent?.Invoke(value);
        }
    }

    //机器人状态持续changeToCarTime秒，之后变回汽车并充满变身器
    public IEnumerator IEChangeToCar()
    {
        calChangeToCarTime = changeToCarTime;
        while (calChangeToCarTime > 0)
        {
            if (!isPause)
                calChangeToCarTime -= Time.deltaTime;
            yield return null;
        }
        PlayerController.Instance.Shapeshift();
        calChangeToRobotTime = changeToRobotTime;
    }
}
