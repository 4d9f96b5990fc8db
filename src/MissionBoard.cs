/*
 * A component that stores itself as the static Instance in Awake; InitMission turns on
 * isCreateEndProp.
 */
using UnityEngine;

public class MissionBoard : MonoBehaviour
{
    public static MissionBoard Instance;
    //关卡模式有终点道具，无尽模式没有
    public bool isCreateEndProp;

    void Awake()
    {
        Instance = this;
    }

    public void InitMission()
    {
        isCreateEndProp = true;
    }
}
