// Stand-in for the iOS native plug-in on a device: its singleton base, a small working key-value
// cloud store (iCloudManager) that the host can change as another device would, and a yes/no
// dialog whose answer the host sets.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ISN_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T _instance;

    /// <summary>Created on first use (and again after being destroyed), kept across scenes.</summary>
    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                _instance = go.AddComponent<T>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }
}

public class ISN_Result
{
    public bool IsSucceeded { get; private set; }

    public ISN_Result(bool IsResultSucceeded)
    {
        IsSucceeded = IsResultSucceeded;
    }
}

public class iCloudData
{
    public string key;
    public bool IsEmpty;
    public float floatValue;

    public iCloudData(string key)
    {
        this.key = key;
        IsEmpty = true;
    }

    public iCloudData(string key, float value)
    {
        this.key = key;
        floatValue = value;
    }
}

public class iCloudManager : ISN_Singleton<iCloudManager>
{
    /// <summary>The cloud's key-value store, shared by every device.</summary>
    public static Dictionary<string, float> store = new Dictionary<string, float>();

    public static event Action<ISN_Result> OnCloundInitAction;
    public static event Action<iCloudData> OnCloudDataReceivedAction;
    public static event Action OnCloundDataChangedAction;

    public void init()
    {
        if (OnCloundInitAction != null)
        {
            OnCloundInitAction(new ISN_Result(true));
        }
    }

    public void requestDataForKey(string key)
    {
        float value;
        iCloudData data = store.TryGetValue(key, out value) ? new iCloudData(key, value) : new iCloudData(key);
        if (OnCloudDataReceivedAction != null)
        {
            OnCloudDataReceivedAction(data);
        }
    }

    public void setFloat(string key, float val)
    {
        store[key] = val;
    }

    /// <summary>Host call: another device writes a key, and the changed event is raised.</summary>
    public static void ChangeFromOtherDevice(string key, float value)
    {
        store[key] = value;
        if (OnCloundDataChangedAction != null)
        {
            OnCloundDataChangedAction();
        }
    }

    public static void Reset()
    {
        _instance = null;
        store.Clear();
        OnCloundInitAction = null;
        OnCloudDataReceivedAction = null;
        OnCloundDataChangedAction = null;
    }
}

public enum IOSDialogResult { YES, NO }

public class IOSDialog : MonoBehaviour
{
    /// <summary>The button the user presses on every dialog; set by the host.</summary>
    public static IOSDialogResult answer = IOSDialogResult.NO;
    /// <summary>The last dialog's title and message.</summary>
    public static string lastTitle;
    public static string lastMessage;

    public event Action<IOSDialogResult> OnComplete;

    private bool answered;

    public static IOSDialog Create(string title, string message)
    {
        IOSDialog dialog = new GameObject("IOSDialog").AddComponent<IOSDialog>();
        lastTitle = title;
        lastMessage = message;
        return dialog;
    }

    void Update()
    {
        if (answered)
        {
            return;
        }
        answered = true;
        if (OnComplete != null)
        {
            OnComplete(answer);
        }
        Destroy(gameObject);
    }

    public static void Reset()
    {
        answer = IOSDialogResult.NO;
        lastTitle = null;
        lastMessage = null;
    }
}
