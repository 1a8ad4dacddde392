using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjPoolMgr : MonoSingleton<ObjPoolMgr>
{
    [SerializeField] private PoolInfo[] _poolInfos;

    private Dictionary<GameObject, List<PoolableObject>> _pools = new Dictionary<GameObject, List<PoolableObject>>();

    private void Awake()
    {
        if (!InstanceCheck()) return;

        foreach (PoolInfo poolInfo in _poolInfos)
        {
            _pools.Add(poolInfo.prefab, new List<PoolableObject>());
            AddObjects(poolInfo.prefab, poolInfo.poolSize);
        }
    }

    private void AddObjects(GameObject prefab, int count)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject obj = Instantiate(prefab, transform);
            obj.SetActive(false);
            _pools[prefab].Add(obj.GetComponent<PoolableObject>());
        }
    }

    public PoolableObject ReuseObject(GameObject prefab)
    {
        List<PoolableObject> pool = _pools[prefab];
        // Copies lent to a scene that was unloaded were destroyed with it.
        pool.RemoveAll(obj => obj == null);

        PoolableObject poolable = pool.Find(obj => !obj.gameObject.activeSelf);
        if (poolable == null)
        {
            AddObjects(prefab, Array.Find(_poolInfos, info => info.prefab == prefab).increaseAmount);
            poolable = pool[pool.Count - 1];
        }
        poolable.gameObject.SetActive(true);
        return poolable;
    }
}
