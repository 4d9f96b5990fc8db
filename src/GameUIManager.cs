/*
 * Tracks shown UI modules and drives the box registered for each: ShowModule lists the type once,
 * calls Init on a registered box only the first time, then Show on every call; an unregistered
 * type is only logged. HideModule drops the type from the list without calling the box's Hide.
 */
using UnityEngine;

public class GameUIManager : MonoSingletonBase<GameUIManager>
{
    //场景中已有界面的模块
    public Dictionary<UISceneModuleType, UIBoxBase> boxes = new Dictionary<UISceneModuleType, UIBoxBase>();
    public List<UISceneModuleType> shownModules = new List<UISceneModuleType>();
    private List<UIBoxBase> initedBoxes = new List<UIBoxBase>();

    public void ShowModule(UISceneModuleType type)
    {
        if (!shownModules.Contains(type))
            shownModules.Add(type);
        UIBoxBase box;
        if (!boxes.TryGetValue(type, out box))
        {
            Debug.Log("GameUIManager: show " + type);
            return;
        }
        if (!initedBoxes.Contains(box))
        {
            initedBoxes.Add(box);
            box.Init();
        }
        box.Show();
    }

    public void HideModule(UISceneModuleType type)
    {
        shownModules.Remove(type);
    }
}
