/*
 * Shows a success hint containing the current checkpoint's former addition formatted as money,
 * then hides objEntrustAni.
 */
using UnityEngine;

public class OnHookAniEvent : MonoBehaviour
{
	public GameObject objEntrustAni;

	public void AfterEntrust()
	{
		MainHintController._instance.ShowMainOtherHint(string.Format(LanguageController.GetText("tx_code_OnHookCheckEntrustSuccessful"), MoneyFormat.Default(GameDataController._instance.m_OnHookController.curCheckPoint.GetFormerAddition())), true);
		MainHintController._instance.ShowHintText();
		objEntrustAni.SetActive(false);
	}
}
