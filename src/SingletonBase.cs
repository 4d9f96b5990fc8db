/*
 * Two lazy singletons: SingletonBase makes T with new() on first access; MonoSingletonBase keeps
 * the component whose Awake ran last, adding T to a new object named after T when none exists, so
 * an overriding Awake must call base.Awake.
 */
using UnityEngine;

public class SingletonBase<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = new T();
            return instance;
        }
    }
}

public class MonoSingletonBase<T> : MonoBehaviour where T : MonoSingletonBase<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }

    protected virtual void Awake()
    {
        instance = (T)this;
    }
}
