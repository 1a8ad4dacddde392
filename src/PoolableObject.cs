using UnityEngine;

public class PoolableObject : MonoBehaviour
{
    public void Dispose()
    {
        gameObject.SetActive(false);
        transform.SetParent(MonoSingleton<ObjPoolMgr>.Instance.transform);
    }
}
