/// <summary>
/// Whether the left and right controls are held: each Down method sets its flag and each Up method
/// clears it.
/// </summary>
public class PlayerInputs : SingletonBase<PlayerInputs>
{
    public bool isLeftDown;
    public bool isRightDown;

    public void OnLeftInputDown()
    {
        isLeftDown = true;
    }

    public void OnLeftInputUp()
    {
        isLeftDown = false;
    }

    public void OnRightInputDown()
    {
        isRightDown = true;
    }

    public void OnRightInputUp()
    {
        isRightDown = false;
    }
}
