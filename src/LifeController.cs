/*
 * Keeps the player's lives as a stack of spawned icons under a horizontal layout. LoseLife pops
 * and destroys one icon. GetReward adds a number of lives sized by the current map after the frame
 * ends, closes the fail popup, clears MapChecker's fail flag and marks the map data saved, then
 * raises rewardEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(HorizontalLayoutGroup))]
public class LifeController : MonoBehaviour
{
    [SerializeField] GameObject pf_life;
    [SerializeField] Text rewardLifeText;
    Stack<GameObject> lifes = new Stack<GameObject>();
    [SerializeField] PopUp failPopUp;
    [SerializeField] MapChecker mapChecker;

    public event System.Action rewardEvent;

    int mapSize = 0;
    int rewardLife = 0;

    private void Awake()
    {
        // The reward scales with map size: up to 5 gives 1 life, 6 to 15 gives 2, and anything
        // larger gives 3.
        int size = MonoSingleton<Picross.MapMgr>.Instance.CurMapData.DATA_RECT.size;
        if (size <= 5)
        {
            rewardLife = 1;
        }
        else if (size <= 15)
        {
            rewardLife = 2;
        }
        else
        {
            rewardLife = 3;
        }

        rewardLifeText.text = "+" + rewardLife.ToString();
    }

    #region GET_REWARD
    public void AddLife()
    {
        lifes.Push(Instantiate(pf_life, transform));
    }

    public bool LoseLife()
    {
        if (lifes.Count == 0)
        {
            return false;
        }

        Destroy(lifes.Pop());
        // Returns true only when this call removed the last life. An already empty stack returns
        // false, so that transition is reported once.
        return lifes.Count == 0;
    }

    public void GetReward()
    {
        StartCoroutine(RewardCoroutine());
    }

    IEnumerator RewardCoroutine()
    {
        yield return new WaitForEndOfFrame();
        // Lives are added before the popup closes and the fail flag clears, so listeners of
        // rewardEvent see the restored count.
        for (int i = 0; i < rewardLife; i++)
        {
            AddLife();
        }
        failPopUp.ClosePopUp(true);
        mapChecker.IsFail = false;
        MonoSingleton<Picross.MapMgr>.Instance.CurMapData.IsSaved = true;
        rewardEvent?.Invoke();
    }
    #endregion

    public int GetLifeCount()
    {
        return lifes.Count;
    }
}
