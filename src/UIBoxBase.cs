/*
 * Base for the panels GameUIManager drives: Init, Hide and Back must be implemented, and Show does
 * nothing unless overridden.
 */
using UnityEngine;

public abstract class UIBoxBase : MonoBehaviour
{
    public abstract void Init();

    public virtual void Show()
    {
    }

    public abstract void Hide();

    public abstract void Back();
}

public enum UISceneModuleType
{
    GamePlayerUI,
    GamePause,
    Shop,
    ProtectShield,
}
