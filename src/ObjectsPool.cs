/*
 * Keeps pools of inactive clones keyed by a string tag, handing them out active and taking them
 * back inactive. Each tag maps to a PoolObjectData whose two linked lists split its clones into
 * waiting and in-use, and clones move between the lists rather than being destroyed. Every clone
 * is parented under one container made in Awake and stamped with a CacheObjectData carrying its
 * tag, which is how ReplaceObject finds its pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// UF缓存池
/// </summary>
public class PoolObjectData
{
    /// <summary>
    /// 克隆模板
    /// </summary>
    public GameObject prefab;

    /// <summary>
    /// 未使用的对象
    /// </summary>
    public LinkedList<GameObject> unusedObjects = new LinkedList<GameObject>();

    /// <summary>
    /// 已使用的对象
    /// </summary>
    public LinkedList<GameObject> usedObjects = new LinkedList<GameObject>();

    public PoolObjectData(GameObject _prefab)
    {
        prefab = _prefab;
    }
}

/// <summary>
/// 缓存对象标志
/// </summary>
public class CacheObjectData : MonoBehaviour
{
    /// <summary>
    /// 该对象属于哪个缓存列表
    /// </summary>
    public string tags = string.Empty;

}

public class UFObjectsPool : UFSingleton<UFObjectsPool>
{
    #region Variables
    /// <summary>
    /// 所有对象的容器
    /// </summary>
    private Transform container;

    /// <summary>
    /// 所有对象的字典，Key是指对象缓存的池
    /// </summary>
    public Dictionary<string, PoolObjectData> allObjectsDic = new Dictionary<string, PoolObjectData>();

    #endregion

    #region LifeCycle

    void Awake()
    {
        container = new GameObject("ObjectsContainer").transform;

        this.container.position = new Vector3(0, 10000, 0);
    }


    #endregion

    #region Methods

    #region Public

    /// <summary>
    /// 添加对象缓存
    /// </summary>
    /// <param name="tags">缓存标签</param>
    /// <param name="prefab">克隆模板</param>
    public void AddObjectToCaches(string tags, GameObject prefab, int number)
    {
        PoolObjectData poolObject;
        // A new tag adopts this prefab as the template for automatic refills. For an existing tag,
        // the stored template is kept, yet this call's clones still come from the prefab passed
        // in.
        if (!allObjectsDic.TryGetValue(tags, out poolObject))
        {
            poolObject = new PoolObjectData(prefab);
            allObjectsDic.Add(tags, poolObject);
        }

        // 创建指定数量的GameObject并添加到容器和列表中
        for (int i = 0; i < number; i++)
        {
            GameObject go = GameObject.Instantiate(prefab);
            poolObject.unusedObjects.AddLast(go);
            OnObjectCreated(go, tags);
        }
    }

    /// <summary>
    /// 请求一个对象
    /// </summary>
    /// <param name="tags"></param>
    /// <returns></returns>
    public GameObject RequestObject(string tags)
    {
        GameObject obj = null;
        PoolObjectData poolObject;
        if (allObjectsDic.TryGetValue(tags, out poolObject))
        {
            // An empty pool grows by five clones before handing one out, so a known tag does not
            // yield null here. An unknown tag skips this block and returns null.
            if (poolObject.unusedObjects.Count < 1)
            {
                AddObjectToCaches(tags, poolObject.prefab, 5);
            }
            obj = poolObject.unusedObjects.First.Value;
            poolObject.unusedObjects.RemoveFirst();
            poolObject.usedObjects.AddLast(obj);
            OnObjectUsed(obj);
        }
        return obj;
    }

    /// <summary>
    /// 请求多个对象并返回
    /// </summary>
    /// <param name="tags"></param>
    /// <param name="number"></param>
    /// <returns></returns>
    public GameObject[] RequestObjects(string tags, int number)
    {
        // Entries are null for an unknown tag, and a negative number throws when the array is
        // created.
        GameObject[] gos = new GameObject[number];
        for (int i = 0; i < gos.Length; i++)
        {
            gos[i] = RequestObject(tags);
        }
        return gos;
    }

    /// <summary>
    /// 将一个使用中的对象转为未使用对象
    /// </summary>
    /// <param name="go"></param>
    public void ReplaceObject(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        // go must carry CacheObjectData, which OnObjectCreated attaches to pooled clones. An
        // object not in this tag's used list, such as one already returned, is left alone, so a
        // repeated return changes nothing.
        string tags = go.GetComponent<CacheObjectData>().tags;
        PoolObjectData poolObject;
        if (allObjectsDic.TryGetValue(tags, out poolObject))
        {
            if (poolObject.usedObjects.Contains(go))
            {
                poolObject.usedObjects.Remove(go);
                poolObject.unusedObjects.AddLast(go);
                OnObjectUnused(go);
            }
        }
    }

    /// <summary>
    /// 将一组对象转为未使用对象
    /// </summary>
    /// <param name="goArray"></param>
    public void ReplaceObject(GameObject[] goArray)
    {
        if (goArray == null)
        {
            return;
        }
        for (int i = 0; i < goArray.Length; i++)
        {
            ReplaceObject(goArray[i]);
        }
    }

    /// <summary>
    /// 重置指定缓存池子
    /// </summary>
    public void ResetObject(string tags)
    {
        PoolObjectData poolObject;
        if (allObjectsDic.TryGetValue(tags, out poolObject))
        {
            // Moves every in-use clone back to the waiting list and deactivates it; the clones are
            // kept, not destroyed.
            while (poolObject.usedObjects.Count > 0)
            {
                GameObject go = poolObject.usedObjects.First.Value;
                poolObject.unusedObjects.AddLast(go);
                poolObject.usedObjects.RemoveFirst();
                OnObjectUnused(go);
            }
        }
    }

    /// <summary>
    /// 重置缓存池
    /// </summary>
    public void ResetObjects()
    {
        // Does the same as ResetObject, applied to every tag.
        foreach (var pair in allObjectsDic)
        {
            PoolObjectData obj = pair.Value;
            while (obj.usedObjects.Count > 0)
            {
                GameObject go = obj.usedObjects.First.Value;
                obj.unusedObjects.AddLast(go);
                obj.usedObjects.RemoveFirst();
                OnObjectUnused(go);
            }
        }
    }

    #endregion

    #region Private

    /// <summary>
    /// 创建对象后的操作
    /// </summary>
    void OnObjectCreated(GameObject go, string tags)
    {
        // 设置GameObject的父对象为容器（便于统一管理）
        go.transform.SetParent(container);
        // Reuses a CacheObjectData already on the clone, so a prefab carrying one is re-tagged
        // rather than given a second component.
        CacheObjectData data = go.GetComponent<CacheObjectData>();
        if (data == null)
        {
            data = go.AddComponent<CacheObjectData>();
        }
        data.tags = tags;
        // 通过SetActive方法禁用GameObject对象
        go.SetActive(false);
    }

    /// <summary>
    /// 使用后的操作
    /// </summary>
    /// <param name="go"></param>
    void OnObjectUsed(GameObject go)
    {
        // Activation is the only change on hand-out; parent and position stay as they were.
        go.SetActive(true);
    }

    /// <summary>
    /// 使用完后的操作
    /// </summary>
    /// <param name="go"></param>
    void OnObjectUnused(GameObject go)
    {
        go.SetActive(false);
    }
    #endregion
    #endregion
}
