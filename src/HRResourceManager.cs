/*
 * Caches GameObjects loaded with Resources.Load and groups them under a string key. GetResource
 * finds or creates the HRRecourceContainer for a key. It then returns the object cached for the
 * path, or loads it, stores it and logs an error when the load gives null. Unloaded empties the
 * containers for a key before asking Unity to free unused assets, so the cleared references no
 * longer hold those assets.
 */
using UnityEngine;
using System.Collections.Generic;

public class HRRecourceContainer
{
    public string KEY =string.Empty;
    /// <summary>
    /// _objList and _path are parallel lists: index i of each describes the same entry.
    /// </summary>
    List<GameObject> _objList = new List<GameObject>();
    List<string> _path = new List<string>();
    public HRRecourceContainer()
    {

    }

    public void Init()
    {
        for (int i = 0; i < _objList.Count; i++)
        {
            _objList[i] = null;
            _path[i] = string.Empty;
        }
        _objList.Clear();
        _path.Clear();
        KEY = string.Empty;
    }

    /// <summary>
    /// The add is skipped when the same object is already stored, and both lists grow together, so
    /// they stay aligned.
    /// </summary>
    public void Add(string path,GameObject obj)
    {
        if (_objList.Contains(obj) == false)
        {
            _objList.Add(obj);
            _path.Add(path);
        }
    }

    /// <summary>
    /// Returns the first object whose path matches exactly, or null when none does.
    /// </summary>
    public GameObject GetItem(string path)
    {
        for (int i = 0; i < _path.Count; i++)
        {
            if (_path[i].Equals(path))
            {
                return _objList[i];
            }
        }
        return null;
    }
}

public static class HRResourceManager
{
    static List<HRRecourceContainer> _resourceList = new List<HRRecourceContainer>();

    public static GameObject GetResource(string keyType, string path)
    {
        HRRecourceContainer resourceItem = null;
        for (int i = 0; i < _resourceList.Count; i++)
        {
            if (_resourceList[i].KEY.Equals(keyType))
            {
                resourceItem = _resourceList[i];
                break;
            }
        }

        GameObject resource = null;
        if (resourceItem == null)
        {
            resource = Resources.Load(path) as GameObject;
            resourceItem = new HRRecourceContainer();
            resourceItem.KEY = keyType;
            resourceItem.Add(path,resource);
            _resourceList.Add(resourceItem);
        }
        else
        {
            resource = resourceItem.GetItem(path);
            if (resource == null)
            {
                resource = Resources.Load(path) as GameObject;
                resourceItem.Add(path, resource);
            }
        }
        if (resource == null)
        {
            Debug.LogError(" Resources.Load Fail, Checked path : => "+ path);
        }
        return resource;
    }

    /// <summary>
    /// Matching containers stay in the list with KEY emptied, so a later GetResource for that key
    /// builds a new container.
    /// </summary>
    public static void Unloaded(string Key)
    {
        for (int i = 0; i <_resourceList.Count; i++)
        {
            if (_resourceList[i].KEY.Equals(Key))
            {
                _resourceList[i].Init();
            }
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect(0);
    }
}
