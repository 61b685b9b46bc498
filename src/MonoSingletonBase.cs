/*
 * Gives each subclass T its own lazily created singleton. Instance first searches the scene for an
 * existing T, and otherwise builds a named GameObject carrying a new T.
 */
using UnityEngine;

public abstract class MonoSingletonBase<T> : MonoBehaviour where T : MonoBehaviour
{

    /// <summary>
    /// Static per closed generic type, so every subclass holds a separate instance.
    /// </summary>
    private static T instance;
    private static GameObject instanceObj;
    public abstract void Init();

    public static T Instance
    {
        get
        {
            if (instance == null)
            {

                instance = FindObjectOfType(typeof(T)) as T;

                if (instance == null)
                {

                    instanceObj = new GameObject();
                    instanceObj.name = "(Singleton)" + typeof(T).ToString();
                    instance = instanceObj.AddComponent<T>();
                }
            }
            return instance;
        }
    }

    private void OnApplicationQuit()
    {
        // Only a self-created object is destroyed and reset; an instance found in the scene leaves
        // instanceObj null, so nothing is cleared here.
        if (instanceObj != null)
        {
            Destroy(instanceObj);
            instanceObj = null;
            instance = null;
        }
    }
}
