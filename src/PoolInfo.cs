/*
 * Inspector-editable pool settings: prefab, initial size and growth step.
 */
using UnityEngine;

[System.Serializable]
public struct PoolInfo
{
	public GameObject prefab;
	public int poolSize;
	public int increaseAmount;
}
