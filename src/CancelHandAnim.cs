/*
 * On the first play only, opens the PopUp required on this object when the scene starts.
 */
using UnityEngine;

[RequireComponent(typeof(PopUp))]
public class CancelHandAnim : MonoBehaviour
{
   private void Start()
   {
		if (MonoSingleton<SettingMgr>.Instance.IsFirstPlay)
		{
			PopUp popUp = GetComponent<PopUp>();
			popUp.OpenPopUp();
		}
   }
}
