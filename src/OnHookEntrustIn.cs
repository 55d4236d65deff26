/*
 * Drives the entrust panel for the hook controller's current checkpoint. ShowEntrustTab preloads
 * an ad, caches the checkpoint and calls UpdateEntrustTab. UpdateEntrustTab lists free manager
 * tokens against each tier cost and greys the buttons unless light has grown by more than 1. The
 * three EntrustIn_ methods record the payment type and call EntrustCurCheckPoint, which runs the
 * cost chain and, when both checks pass, opens the default ask, requests an ad or charges
 * diamonds. The EntrustInReward_ methods complete the entrust through Entrust_Commmon, which moves
 * the last light into formerLight, resets solo additions and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnHookEntrustIn : MonoBehaviour
{
	public OnHookController m_OnHookController;

	private OnHookCheckPoint curCheckPoint;

	public Text txEntrustAsk_manager;

	public Text txFormerLight;

	public Text txFormerAddition;

	public Text txLastLight;

	public Text txLastAddition;

	public GameObject objAskUseDiamond;

	public GameObject objBtnDiamond;

	public GameObject objDefaultAsk;

	public Image imgDefault;

	public Image imgAD;

	public Image imgDiamond;

	public Material mt_Gray;

	public Sprite spDarkEntrust;

	public Sprite spLightEntrust;

	public Color blue;

	public GameObject objAni;

	public Animator ani;

	private OnHookEntrustIn_Type m_OnHookEntrustIn_Type;

	public void ShowEntrustTab()
	{
		// The diamond button is hidden unless tag_TestIOS is set.
		if (!GameDataController._instance.tag_TestIOS)
		{
			objBtnDiamond.gameObject.SetActive(false);
		}
		ADManager._instance.PerLoadAD(ADType.HookEntrustKeepLvAD);
		curCheckPoint = m_OnHookController.curCheckPoint;
		// With no current checkpoint, the panel is neither refreshed nor shown.
		if (curCheckPoint != null)
		{
			UpdateEntrustTab();
			base.gameObject.SetActive(true);
		}
	}

	public void UpdateEntrustTab()
	{
		OnHookCheckPoint onHookCheckPoint = m_OnHookController.curCheckPoint;
		if (!(onHookCheckPoint == null))
		{
			LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
			// Free tokens per tier, counted by the same calculators that pay the entrust cost.
			m_OnHookController.listCalManCost[0].Init(playData);
			// Init runs only on the first calculator, so elements 1 and 2 hold fresh surplus
			// values only if it reaches them through nextCal.
			int freeMillionaire = m_OnHookController.listCalManCost[0].surplus;
			int freeMultimillionaire = m_OnHookController.listCalManCost[1].surplus;
			int freeBillionaire = m_OnHookController.listCalManCost[2].surplus;
			// A tier cost is compared with its own free tokens plus those of every higher tier.
			// For example, free counts 1, 2 and 3 give 6 for Millionaire, 5 for Multimillionaire
			// and 3 for Billionaire.
			int freeForMillionaire = freeMillionaire + freeMultimillionaire + freeBillionaire;
			int freeForMultimillionaire = freeMultimillionaire + freeBillionaire;
			string colorNotEnough = "#FD8686";
			string colorEnough = "#437C1C";
			string millionaireText = string.Empty;
			string multimillionaireText = string.Empty;
			string billionaireText = string.Empty;
			string textColor = string.Empty;
			string askText = string.Empty;
			bool hasEnough = false;
			// Each tier with a non-zero cost adds a line formatted with the colour, the available
			// count and the required count.
			if (onHookCheckPoint.oriData.costMillionaire != 0)
			{
				if (freeForMillionaire >= onHookCheckPoint.oriData.costMillionaire)
				{
					textColor = colorEnough;
					hasEnough = true;
				}
				else
				{
					textColor = colorNotEnough;
				}
				millionaireText = string.Format(LanguageController.GetText("tx_code_OnHookEntrustMilionaire"), textColor, freeForMillionaire, onHookCheckPoint.oriData.costMillionaire);
			}
			if (onHookCheckPoint.oriData.costMultiMmillionaire != 0)
			{
				if (freeForMultimillionaire >= onHookCheckPoint.oriData.costMultiMmillionaire)
				{
					textColor = colorEnough;
					hasEnough = true;
				}
				else
				{
					textColor = colorNotEnough;
				}
				multimillionaireText = string.Format(LanguageController.GetText("tx_code_OnHookEntrustMultiMilionaire"), textColor, freeForMultimillionaire, onHookCheckPoint.oriData.costMultiMmillionaire);
			}
			if (onHookCheckPoint.oriData.costBillionaire != 0)
			{
				if (freeBillionaire >= onHookCheckPoint.oriData.costBillionaire)
				{
					textColor = colorEnough;
					hasEnough = true;
				}
				else
				{
					textColor = colorNotEnough;
				}
				billionaireText = string.Format(LanguageController.GetText("tx_code_OnHookEntrustBilionaire"), textColor, freeBillionaire, onHookCheckPoint.oriData.costBillionaire);
			}
			// The non-empty tier lines are joined in tier order with single spaces.
			if (millionaireText != string.Empty)
			{
				askText += millionaireText;
			}
			if (multimillionaireText != string.Empty)
			{
				if (askText != string.Empty)
				{
					askText += " ";
				}
				askText += multimillionaireText;
			}
			if (billionaireText != string.Empty)
			{
				if (askText != string.Empty)
				{
					askText += " ";
				}
				askText += billionaireText;
			}
			txEntrustAsk_manager.text = askText;
			txFormerLight.text = MoneyFormat.Default(onHookCheckPoint.saveData.formerLight.ToString());
			txFormerAddition.text = string.Format(LanguageController.GetText("tx_code_OnHookCheckPointAddition"), MoneyFormat.Default(onHookCheckPoint.GetFormerAddition()));
			txLastLight.text = MoneyFormat.Default(onHookCheckPoint.GetLastLight());
			txLastAddition.text = string.Format(LanguageController.GetText("tx_code_OnHookCheckPointAddition"), MoneyFormat.Default(onHookCheckPoint.GetLastAddition()));
			bool tag_CanEntrust = false;
			double formerLight = onHookCheckPoint.saveData.formerLight;
			double lastLight = onHookCheckPoint.GetLastLight();
			double lightGain = lastLight - formerLight;
			// Entrusting needs a light gain strictly above 1.0. For example, former 10 and last 11
			// give 1.0 and stay grey, while 11.5 enables the buttons.
			if (lightGain > 1.0)
			{
				tag_CanEntrust = true;
			}
			if (tag_CanEntrust)
			{
				// Clearing the material removes the gray look, and the controller's own entrust
				// button is restyled to match.
				imgDefault.material = null;
				imgAD.material = null;
				imgDiamond.material = null;
				m_OnHookController.img_entrust.sprite = spLightEntrust;
				m_OnHookController.txEntrust.color = Color.white;
			}
			else
			{
				imgDefault.material = mt_Gray;
				imgAD.material = mt_Gray;
				imgDiamond.material = mt_Gray;
				m_OnHookController.img_entrust.sprite = spDarkEntrust;
				m_OnHookController.txEntrust.color = blue;
			}
		}
	}

	public void EntrustCurCheckPoint()
	{
		LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
		// Re-reading saved data refreshes the surplus values and resets factCost before Cal runs.
		m_OnHookController.listCalManCost[0].Init(playData);
		OnHookManager_Type onHookManager_Type = OnHookManager_Type.None;
		int targetNum = 0;
		// Only the first non-zero tier cost is charged, checked in the order Millionaire,
		// Multimillionaire, Billionaire. If all are zero, no Cal runs and targetNum stays 0.
		if (curCheckPoint.oriData.costMillionaire > 0)
		{
			onHookManager_Type = OnHookManager_Type.Millionaire;
			targetNum = curCheckPoint.oriData.costMillionaire;
		}
		else if (curCheckPoint.oriData.costMultiMmillionaire > 0)
		{
			onHookManager_Type = OnHookManager_Type.Multimillionaire;
			targetNum = curCheckPoint.oriData.costMultiMmillionaire;
		}
		else if (curCheckPoint.oriData.costBillionaire > 0)
		{
			onHookManager_Type = OnHookManager_Type.Billionaire;
			targetNum = curCheckPoint.oriData.costBillionaire;
		}
		switch (onHookManager_Type)
		{
		case OnHookManager_Type.Millionaire:
			m_OnHookController.listCalManCost[0].Cal(targetNum);
			break;
		case OnHookManager_Type.Multimillionaire:
			m_OnHookController.listCalManCost[1].Cal(targetNum);
			break;
		case OnHookManager_Type.Billionaire:
			m_OnHookController.listCalManCost[2].Cal(targetNum);
			break;
		}
		int factCostSum = 0;
		// The sum equals targetNum only when the chain covered the full cost. For example, cost 5
		// with surplus 2 and then 1 sums to 3 and fails. With no cost, 0 equals 0 and the check
		// passes.
		foreach (OnHookCalManagerCost item in m_OnHookController.listCalManCost)
		{
			factCostSum += item.factCost;
		}
		bool managerEnough = false;
		if (factCostSum == targetNum)
		{
			managerEnough = true;
		}
		bool tag_CanEntrust = false;
		double formerLight = curCheckPoint.saveData.formerLight;
		double lastLight = curCheckPoint.GetLastLight();
		double lightGain = lastLight - formerLight;
		if (lightGain > 1.0)
		{
			tag_CanEntrust = true;
		}
		if (tag_CanEntrust && managerEnough)
		{
			// Only the diamond path completes immediately. Default opens a confirmation and AD
			// requests an ad.
			switch (m_OnHookEntrustIn_Type)
			{
			case OnHookEntrustIn_Type.Default:
				objDefaultAsk.SetActive(value: true);
				break;
			case OnHookEntrustIn_Type.AD:
				GameDataController._instance.m_ADManager.GetOnHookEntrustKeepLv();
				break;
			case OnHookEntrustIn_Type.Diamond:
				EntrustInReward_Diamond();
				break;
			}
			return;
		}
		string id = string.Empty;
		// A too-small light gain is reported before a manager shortage.
		if (!tag_CanEntrust)
		{
			id = "tx_code_OnHookCantEntrustLight";
		}
		else if (!managerEnough)
		{
			id = "tx_code_OnHookCantEntrustManager";
		}
		MainHintController._instance.ShowMainOtherHint(string.Format(LanguageController.GetText(id)), state: false);
		MainHintController._instance.ShowHintText();
	}

	private void Entrust_Commmon()
	{
		// Moving the last light into formerLight brings the next gain back to zero, which keeps
		// the entrust disabled until light grows again.
		curCheckPoint.saveData.formerLight = curCheckPoint.GetLastLight();
		LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
		m_OnHookController.m_OnHookSoloAddition.ResetDatas();
		// The freshly reset solo list goes into play data before the checkpoint data is written
		// and the extra addition is recalculated.
		playData.m_OnHookSoloItemDataState.listData = m_OnHookController.m_OnHookSoloAddition.listSoloDatas;
		PlayerPrfsTools.Instance.WriteOnHookCheckPointData(playData);
		m_OnHookController.CalExAddition();
	}

	public void EntrustIn_Default()
	{
		m_OnHookEntrustIn_Type = OnHookEntrustIn_Type.Default;
		EntrustCurCheckPoint();
	}

	public void EntrustIn_AD()
	{
		m_OnHookEntrustIn_Type = OnHookEntrustIn_Type.AD;
		EntrustCurCheckPoint();
	}

	public void EntrustIn_Diamond()
	{
		m_OnHookEntrustIn_Type = OnHookEntrustIn_Type.Diamond;
		EntrustCurCheckPoint();
	}

	public void EntrustInReward_Default()
	{
		Entrust_Commmon();
		// Unlike the AD and diamond rewards, the default reward also resets the checkpoint's self
		// and item data and restarts calculating.
		curCheckPoint.ResetSelfData();
		curCheckPoint.ResetItemDataIn();
		// After Entrust_Commmon has saved play data, checkpoint data is written again with null.
		PlayerPrfsTools.Instance.WriteOnHookCheckPointData(null);
		curCheckPoint.InitItem();
		curCheckPoint.StartCalculating();
		objDefaultAsk.SetActive(value: false);
		base.gameObject.SetActive(value: false);
		GameSoundController._instance.PlayOnHookEntrustSuccess();
		objAni.SetActive(value: true);
		ani.Play("OnHookEntrust");
	}

	public void EntrustInReward_AD()
	{
		Entrust_Commmon();
		PlayerPrfsTools.Instance.WriteOnHookCheckPointData(null);
		curCheckPoint.InitItem();
		GameSoundController._instance.PlayOnHookEntrustSuccess();
		base.gameObject.SetActive(value: false);
		objAni.SetActive(value: true);
		ani.Play("OnHookEntrust");
	}

	public void EntrustInReward_Diamond()
	{
		// The price is a fixed 10 diamonds. When the player has too few, only a hint is shown and
		// nothing else changes.
		int needDiamond = 10;
		LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
		if (playData.diamond < needDiamond)
		{
			MainHintController._instance.ShowMainOtherHint(LanguageController.GetText("tx_code_heirloomNotEnoughDiamond"), state: false);
			MainHintController._instance.ShowHintText();
		}
		else
		{
			// Diamonds are deducted and saved before the entrust itself runs.
			playData.diamond -= needDiamond;
			PlayerPrfsTools.Instance.SaveUserData(playData);
			GameDataController._instance.m_GameStrartController.ShowDiamond();
			m_OnHookEntrustIn_Type = OnHookEntrustIn_Type.Diamond;
			Entrust_Commmon();
			PlayerPrfsTools.Instance.WriteOnHookCheckPointData(null);
			curCheckPoint.InitItem();
			GameSoundController._instance.PlayOnHookEntrustSuccess();
			base.gameObject.SetActive(value: false);
			objAni.SetActive(value: true);
			ani.Play("OnHookEntrust");
		}
		// The diamond confirmation closes whether or not the payment went through.
		objAskUseDiamond.SetActive(value: false);
	}
}
