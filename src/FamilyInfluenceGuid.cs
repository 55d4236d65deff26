/*
 * Runs a two-step tutorial over the family influence screen by laying its own step buttons on top
 * of real buttons. ActGuid shows the guide and dispatches on curStep. Step1 places the _RD step on
 * btn_familyInfluence, and Step2 places the _LU step on the first family influence item's button.
 * Each UseStep gives its step button the target's click event plus IncreaseStep, so one tap does
 * the real action and advances. IncreaseStep hides both steps and calls ActGuid again, and any
 * step value other than None, Step1 or Step2 hides the guide.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FamilyInfluenceGuid : MonoBehaviour
{
	public Button btn_familyInfluence;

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
		// At None the object is activated but no step is set up.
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
		// The text key ends with the numeric value of curStep, so each step needs its own
		// localized entry.
		string id = "tx_code_FamilyInfluenceGuidStep" + Convert.ToInt32(curStep);
		return LanguageController.GetText(id);
	}

	private void Step1()
	{
		UseStep_RD(btn_familyInfluence);
	}

	private void Step2()
	{
		// This needs at least one entry in FamilyInfluenceItem_Data.
		Button btn_FamilyInfluenceAdv = GameDataController.FamilyInfluenceItem_Data[0].btn;
		UseStep_LU(btn_FamilyInfluenceAdv);
	}

	private void UseStep_LU(Button btn)
	{
		txStep_LU.text = GetStepTx();
		// The step button takes over the target's click event, so tapping it runs whatever the
		// real button would run.
		btnStep_LU.onClick = btn.onClick;
		btnStep_LU.onClick.AddListener(IncreaseStep);
		// The step button is moved onto the target and given its size so that it covers the target
		// exactly.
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
		// Closing the talk panel also counts as finishing a step.
		IncreaseStep();
	}

	public void IncreaseStep()
	{
		curStep++;
		// The full background mask stays on between steps while both step overlays are hidden.
		objBgMaskAll.SetActive(true);
		objStep_LU.SetActive(false);
		objStep_RD.SetActive(false);
		txMainWord.gameObject.SetActive(false);
		// Taking IncreaseStep off both click events keeps it from firing again through an event
		// used by an earlier step.
		btnStep_LU.onClick.RemoveListener(IncreaseStep);
		btnStep_RD.onClick.RemoveListener(IncreaseStep);
		// Re-entering ActGuid sets up the next step, or hides the guide once no case matches.
		ActGuid();
	}
}
