/*
 * Loads assets from Resources with an optional cache of the loaded originals, keyed by path.
 * LoadResources returns a fresh instance each time, not the cached asset itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class UFResourcesManager : UFSingleton<UFResourcesManager>
{
    #region Variables
    
    public Dictionary<string, System.Object> resourcesList = new Dictionary<string, object>();
    #endregion

    public void PreloadResources<T>(string resourcesPath) where T : UnityEngine.Object
    {
        T obj = Resources.Load<T>(resourcesPath);
        if (obj == null)
        {
            Debug.LogError("Resources Is Null! Path=>" + resourcesPath);
            return;
        }
        // This renames the loaded asset itself, not a copy. A path that is already cached keeps
        // its first entry.
        if (obj.name.Contains("(Clone)"))
        {
            obj.name = obj.name.Replace("(Clone)", string.Empty);
        }
        if (!this.resourcesList.ContainsKey(resourcesPath))
        {
            this.resourcesList.Add(resourcesPath, obj);
        }
    }

    public T LoadResources<T>(string resourcesPath, bool cache = false) where T : UnityEngine.Object
    {
        T loadedObj = null;
        object cacheObj;
        // A cached entry is used whatever the cache flag says. A miss is cached only when cache is
        // true, so later calls skip Resources.Load.
        if (!this.resourcesList.TryGetValue(resourcesPath, out cacheObj))
        {
            loadedObj = UnityEngine.Resources.Load<T>(resourcesPath);
            Asserts.Assert(loadedObj != null);
            if (cache)
            {
                this.resourcesList.Add(resourcesPath, loadedObj);
            }
        }
        else
        {
            // Throws InvalidCastException if the path was cached as a different type.
            loadedObj = (T)cacheObj;
        }

        T obj = UnityEngine.Object.Instantiate<T>(loadedObj);
        // Instantiate appends (Clone) to the name, and this strips it.
        obj.name = obj.name.Replace("(Clone)", string.Empty);
        return obj;
    }

    public void ClearCache(string resourcesPath)
    {
        if (resourcesList.ContainsKey(resourcesPath))
        {
            resourcesList.Remove(resourcesPath);
        }
    }

    public void ClearAllCache()
    {
        this.resourcesList.Clear();
    }

}
