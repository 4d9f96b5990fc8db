/*
 * Holds the player's flags and two timed effects. Shield and StartInvincibleSpeedUp set their flag
 * and schedule the clearing method by name, cancelling any pending one first, so a repeat call
 * restarts the timer instead of ending early. The robot state is read from GameData.isCar, which
 * Shapeshift toggles. IsCanTouch holds only in the Run state.
 */
using UnityEngine;

public class PlayerController : MonoSingletonBase<PlayerController>
{
    public enum PlayerState
    {
        Run,
        Buffer,
    }

    public PlayerState playerState = PlayerState.Run;
    public bool isPlayerPause;
    public bool BInvisible;
    public float shieldTime = 5;

    public bool IsShielding { get; private set; }
    public bool InvincibleSpeedUp { get; private set; }

    public bool IsSharpshifting
    {
        get { return !GameData.Instance.isCar; }
    }

    public bool IsCanTouch
    {
        get { return playerState == PlayerState.Run; }
    }

    public void Shield()
    {
        IsShielding = true;
        CancelInvoke("ShieldOver");
        Invoke("ShieldOver", shieldTime);
    }

    void ShieldOver()
    {
        IsShielding = false;
    }

    public void StartInvincibleSpeedUp(float time)
    {
        InvincibleSpeedUp = true;
        CancelInvoke("InvincibleSpeedUpOver");
        Invoke("InvincibleSpeedUpOver", time);
    }

    void InvincibleSpeedUpOver()
    {
        InvincibleSpeedUp = false;
    }

    //汽车与机器人之间变换
    public void Shapeshift()
    {
        GameData.Instance.isCar = !GameData.Instance.isCar;
    }
}
