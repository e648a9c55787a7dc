using BraroLia;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The menu's loader. There is no cloud-save service here, so the load ends at Start: each load
/// listener is called with true and CLOUD_LOADED is triggered. A listener added later is called at
/// once.
/// </summary>
public class GBNHZinit : MonoBehaviour
{
    public string urlPolicy = "";

    static GBNHZinit instance;
    static bool isLoaded;
    static UnityAction<bool> onLoad;

    void Awake()
    {
        instance = this;
        isLoaded = false;
    }

    void Start()
    {
        isLoaded = true;
        if (onLoad != null)
            onLoad(true);
        LANRIDOREventManager.TriggerEvent(LANRIDOREvent.CLOUD_LOADED);
    }

    /// <summary>
    /// Never null: empty when no policy url is set.
    /// </summary>
    public static string GetUrlPolicy()
    {
        return instance == null || instance.urlPolicy == null ? string.Empty : instance.urlPolicy;
    }

    public static void AddOnLoadListener(UnityAction<bool> listener)
    {
        onLoad += listener;
        if (isLoaded)
            listener(true);
    }

    public static void RemoveOnLoadListener(UnityAction<bool> listener)
    {
        onLoad -= listener;
    }
}
