/*
 * Only logs that the oil is running out.
 */
using UnityEngine;

public class DropItemManage : SingletonBase<DropItemManage>
{
    public void ShowOilLose()
    {
        Debug.Log("DropItemManage: oil is running out");
    }
}
