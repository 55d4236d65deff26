using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel that resets the current stage for a permanent bonus, paid for by manager tokens plus a
/// plain confirm, an ad or diamonds.
/// </summary>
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
		if (!GameDataController._instance.tag_TestIOS)
		{
			objBtnDiamond.gameObject.SetActive(false);
		}
		ADManager._instance.PerLoadAD(ADType.HookEntrustKeepLvAD);
		curCheckPoint = m_OnHookController.curCheckPoint;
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
			int num = m_OnHookController.listCalManCost[0].surplus;
			int num2 = m_OnHookController.listCalManCost[1].surplus;
			int num3 = m_OnHookController.listCalManCost[2].surplus;
			// Higher tiers can pay for lower costs, so the millionaire cost counts all three
			// tiers, e.g. 2+1+3 = 6.
			int num4 = num + num2 + num3;
			int num5 = num2 + num3;
			string text = "#FD8686";
			string text2 = "#437C1C";
			string text3 = string.Empty;
			string text4 = string.Empty;
			string empty = string.Empty;
			string text5 = string.Empty;
			string pString = string.Empty;
			bool flag = false;
			// A zero cost means that tier is not needed for this stage and gets no text.
			if (onHookCheckPoint.oriData.costMillionaire != 0)
			{
				if (num4 >= onHookCheckPoint.oriData.costMillionaire)
				{
					text5 = text2;
					flag = true;
				}
				else
				{
					text5 = text;
				}
				text3 = string.Format(LanguageController.GetText("tx_code_OnHookEntrustMilionaire"), text5, num4, onHookCheckPoint.oriData.costMillionaire);
			}
			if (onHookCheckPoint.oriData.costMultiMmillionaire != 0)
			{
				if (num5 >= onHookCheckPoint.oriData.costMultiMmillionaire)
				{
					text5 = text2;
					flag = true;
				}
				else
				{
					text5 = text;
				}
				text4 = string.Format(LanguageController.GetText("tx_code_OnHookEntrustMultiMilionaire"), text5, num5, onHookCheckPoint.oriData.costMultiMmillionaire);
			}
			if (onHookCheckPoint.oriData.costBillionaire != 0)
			{
				if (num3 >= onHookCheckPoint.oriData.costBillionaire)
				{
					text5 = text2;
					flag = true;
				}
				else
				{
					text5 = text;
				}
				empty = string.Format(LanguageController.GetText("tx_code_OnHookEntrustBilionaire"), text5, num3, onHookCheckPoint.oriData.costBillionaire);
			}
			// Parts are joined with single spaces and only non-empty ones are added.
			if (text3 != string.Empty)
			{
				pString += text3;
			}
			if (text4 != string.Empty)
			{
				if (pString != string.Empty)
				{
					pString += " ";
				}
				pString += text4;
			}
			if (empty != string.Empty)
			{
				if (pString != string.Empty)
				{
					pString += " ";
				}
				pString += empty;
			}
			txEntrustAsk_manager.text = pString;
			txFormerLight.text = MoneyFormat.Default(onHookCheckPoint.saveData.formerLight.ToString());
			string text6 = string.Format(LanguageController.GetText("tx_code_OnHookCheckPointAddition"), MoneyFormat.Default(onHookCheckPoint.GetFormerAddition()));
			txFormerAddition.text = text6;
			txLastLight.text = MoneyFormat.Default(onHookCheckPoint.GetLastLight());
			string text7 = string.Format(LanguageController.GetText("tx_code_OnHookCheckPointAddition"), MoneyFormat.Default(onHookCheckPoint.GetLastAddition()));
			txLastAddition.text = text7;
			bool tag_CanEntrust = false;
			double formerLight = onHookCheckPoint.saveData.formerLight;
			double lastLight = onHookCheckPoint.GetLastLight();
			double num6 = lastLight - formerLight;
			// Reset is only allowed when the last light beats the saved former light by more than
			// 1.
			if (num6 > 1.0)
			{
				tag_CanEntrust = true;
			}
			if (tag_CanEntrust)
			{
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
		// Only the first calculator is initialized; Init passes along the nextCal chain to the
		// others.
		m_OnHookController.listCalManCost[0].Init(playData);
		OnHookManager_Type onHookManager_Type = OnHookManager_Type.None;
		int pTargetNum = 0;
		// Only the first non-zero cost is charged, in order millionaire, multimillionaire,
		// billionaire.
		if (curCheckPoint.oriData.costMillionaire > 0)
		{
			onHookManager_Type = OnHookManager_Type.Millionaire;
			pTargetNum = curCheckPoint.oriData.costMillionaire;
		}
		else if (curCheckPoint.oriData.costMultiMmillionaire > 0)
		{
			onHookManager_Type = OnHookManager_Type.Multimillionaire;
			pTargetNum = curCheckPoint.oriData.costMultiMmillionaire;
		}
		else if (curCheckPoint.oriData.costBillionaire > 0)
		{
			onHookManager_Type = OnHookManager_Type.Billionaire;
			pTargetNum = curCheckPoint.oriData.costBillionaire;
		}
		switch (onHookManager_Type)
		{
		case OnHookManager_Type.Millionaire:
			m_OnHookController.listCalManCost[0].Cal(pTargetNum);
			break;
		case OnHookManager_Type.Multimillionaire:
			m_OnHookController.listCalManCost[1].Cal(pTargetNum);
			break;
		case OnHookManager_Type.Billionaire:
			m_OnHookController.listCalManCost[2].Cal(pTargetNum);
			break;
		}
		int num = 0;
		// Sum of what each tier can pay; equals the target only when free tokens cover it.
		foreach (OnHookCalManagerCost item in m_OnHookController.listCalManCost)
		{
			num += item.factCost;
		}
		bool result = false;
		if (num == pTargetNum)
		{
			result = true;
		}
		bool tag_CanEntrust = false;
		double formerLight = curCheckPoint.saveData.formerLight;
		double lastLight = curCheckPoint.GetLastLight();
		double num2 = lastLight - formerLight;
		if (num2 > 1.0)
		{
			tag_CanEntrust = true;
		}
		// Default asks for confirmation first, the ad path waits for the ad callback, and diamonds
		// pay right away.
		if (tag_CanEntrust && result)
		{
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
		if (!tag_CanEntrust)
		{
			id = "tx_code_OnHookCantEntrustLight";
		}
		else if (!result)
		{
			id = "tx_code_OnHookCantEntrustManager";
		}
		string text = string.Format(LanguageController.GetText(id));
		MainHintController._instance.ShowMainOtherHint(text, state: false);
		MainHintController._instance.ShowHintText();
	}

	private void Entrust_Commmon()
	{
		// Storing the last light as the former light makes the current gain the new base bonus.
		curCheckPoint.saveData.formerLight = curCheckPoint.GetLastLight();
		LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
		m_OnHookController.m_OnHookSoloAddition.ResetDatas();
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
		curCheckPoint.ResetSelfData();
		curCheckPoint.ResetItemDataIn();
		// Saved stage data is cleared before InitItem rebuilds the stage.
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
		// Fixed diamond price for this path.
		int num = 10;
		LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
		if (playData.diamond < num)
		{
			MainHintController._instance.ShowMainOtherHint(LanguageController.GetText("tx_code_heirloomNotEnoughDiamond"), state: false);
			MainHintController._instance.ShowHintText();
		}
		else
		{
			// Diamonds are taken and saved before the reset, so the reset is paid for even if a
			// later step fails.
			playData.diamond -= num;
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
		// The diamond prompt closes on both success and failure.
		objAskUseDiamond.SetActive(value: false);
	}
}
