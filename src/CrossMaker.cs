/*
 * Hands out pooled cross sprites, tinted with the given color and parented under this object.
 */
using UnityEngine;

public class CrossMaker : MonoBehaviour
{
    [SerializeField] private GameObject pf_cross;

    public PoolableObject CreateCross(Color color)
    {
        PoolableObject cross = MonoSingleton<ObjPoolMgr>.Instance.ReuseObject(pf_cross);
        // Reparenting happens on every reuse, because a pooled object may come back from
        // elsewhere.
        cross.transform.SetParent(transform);
        cross.GetComponent<SpriteRenderer>().color = color;

        return cross;
    }
}
