/*
 * Builds the HUD in code: an inactive root holding the controller, then a new object for each
 * public GameObject or Component field declared on the controller, named after the field and
 * carrying a component of the field's type. It then sets start values, hides some elements, and
 * creates the player, the UI manager with the HUD registered under GamePlayerUI, and audio with
 * one clip per sound name.
 */
using System.Reflection;
using UnityEngine;

// Builds the HUD's scene in code, as the engine would load it.
public static class Scene
{
    public static GamePlayerUIControllor Build()
    {
        GameObject root = new GameObject("GamePlayerUI");
        // Inactive first, so adding the controller runs its Awake but defers OnEnable until the
        // root is activated.
        root.SetActive(false);
        GamePlayerUIControllor hud = root.AddComponent<GamePlayerUIControllor>();
        foreach (FieldInfo field in typeof(GamePlayerUIControllor).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (field.FieldType == typeof(GameObject))
                field.SetValue(hud, new GameObject(field.Name));
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
                field.SetValue(hud, field.FieldType == typeof(Transform) ? new GameObject(field.Name).transform : new GameObject(field.Name).AddComponent(field.FieldType));
        }
        hud.textShiledCount.text = "X0";
        hud.textMustCount.text = "X0";
        hud.goUseMustKillBtn.AddComponent<BoxCollider>();
        hud.goMissionBoard.AddComponent<MissionBoard>();
        hud.bossUpBarTran.parent = hud.bossDownBarTran.parent = new GameObject("bossBars").transform;
        foreach (GameObject hidden in new[] { hud.goHit, hud.goCrossCar, hud.goGetInjuredEffect, hud.bossUpBarTran.parent.gameObject, hud.powerParticle.gameObject })
            hidden.SetActive(false);

        new GameObject("Player").AddComponent<PlayerController>();
        new GameObject("GameUIManager").AddComponent<GameUIManager>().boxes[UISceneModuleType.GamePlayerUI] = hud;
        GameObject audio = new GameObject("Audio");
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioManger>().clips = Enum.GetNames(typeof(AudioManger.SoundName)).Select(name => new AudioClip { name = name }).ToArray();
        return hud;
    }
}
