/*
 * Runs a two-step tutorial for the heirloom feature, built the same way as the family influence
 * guide. Step1 puts the _RD step button over btn_heirloom, and Step2 puts the _LU step over
 * btn_heirloomStore. Each step button takes the target's click event, its position and its size,
 * and IncreaseStep is added as a listener. Tapping therefore does the real action and then
 * advances curStep. After Step2, ActGuid's default branch deactivates the guide.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HeirloomGuid : MonoBehaviour
{
	public Button btn_heirloom;

	public Button btn_heirloomStore;

	public GameObject objBgMaskAll;

	public Text txMainWord;

	public GameObject objTalk;

	public Text txTalk;

	public GameObject objStep_LU;

	public Image mask_LU;

	public Button btnStep_LU;

	public Text txStep_LU;

	public GameObject objStep_RD;

	public Image mask_RD;

	public Button btnStep_RD;

	public Text txStep_RD;

	private string maskName = string.Empty;

	[HideInInspector]
	public GuidStep curStep = GuidStep.Step1;

	public void ActGuid()
	{
		base.gameObject.SetActive(true);
		switch (curStep)
		{
		case GuidStep.None:
			break;
		case GuidStep.Step1:
			Step1();
			break;
		case GuidStep.Step2:
			Step2();
			break;
		default:
			base.gameObject.SetActive(false);
			break;
		}
	}

	private string GetStepTx()
	{
		// The localized key is the prefix followed by curStep's numeric value.
		string id = "tx_code_heirloomGuidStep" + Convert.ToInt32(curStep);
		return LanguageController.GetText(id);
	}

	private void Step1()
	{
		UseStep_RD(btn_heirloom);
	}

	private void Step2()
	{
		UseStep_LU(btn_heirloomStore);
	}

	private void UseStep_LU(Button btn)
	{
		txStep_LU.text = GetStepTx();
		// Tapping the overlay runs the heirloom button's own click handling as well as
		// IncreaseStep.
		btnStep_LU.onClick = btn.onClick;
		btnStep_LU.onClick.AddListener(IncreaseStep);
		btnStep_LU.transform.position = btn.transform.position;
		btnStep_LU.gameObject.GetComponent<RectTransform>().sizeDelta = btn.gameObject.GetComponent<RectTransform>().sizeDelta;
		objStep_LU.SetActive(true);
	}

	private void UseStep_RD(Button btn)
	{
		txStep_RD.text = GetStepTx();
		btnStep_RD.onClick = btn.onClick;
		btnStep_RD.onClick.AddListener(IncreaseStep);
		btnStep_RD.transform.position = btn.transform.position;
		btnStep_RD.gameObject.GetComponent<RectTransform>().sizeDelta = btn.gameObject.GetComponent<RectTransform>().sizeDelta;
		objStep_RD.SetActive(true);
	}

	private void ShowTalk(string words)
	{
		txTalk.text = words;
		objTalk.SetActive(true);
	}

	public void CloseTalk()
	{
		objTalk.SetActive(false);
		// Hiding the talk panel advances the guide one step.
		IncreaseStep();
	}

	public void IncreaseStep()
	{
		curStep++;
		objBgMaskAll.SetActive(true);
		objStep_LU.SetActive(false);
		objStep_RD.SetActive(false);
		txMainWord.gameObject.SetActive(false);
		// The listener is removed after use, so later clicks on the reused event don't advance the
		// guide twice.
		btnStep_LU.onClick.RemoveListener(IncreaseStep);
		btnStep_RD.onClick.RemoveListener(IncreaseStep);
		ActGuid();
	}
}
