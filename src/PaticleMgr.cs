using System;
using UnityEngine;

public class PaticleMgr : MonoSingleton<PaticleMgr>
{
    [SerializeField] private GameObject[] _paticles;

    private void Awake()
    {
        InstanceCheck();
    }

    public GameObject CreatePaticle(string name, Transform parent)
    {
        return Instantiate(Array.Find(_paticles, paticle => paticle.name == name), parent);
    }
}
