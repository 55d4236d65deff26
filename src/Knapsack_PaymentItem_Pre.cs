/*
 * Shows one stacked payment entry. The icon and name come from the first item in listItem, and the
 * count is the list size, for example three items show "x3". UpdateUI needs a non-empty list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Knapsack_PaymentItem_Pre : MonoBehaviour
{
	public Image icon;

	public Text txName;

	public Text txNum;

	public Button btn;

	public List<IKnapsack_Payment> listItem = new List<IKnapsack_Payment>();

	public void UpdateUI()
	{
		icon.sprite = GameDataController._instance.m_IconGatherController.dicIcon_Payment[listItem[0].iconName];
		txName.text = listItem[0].name;
		txNum.text = "x" + listItem.Count;
	}
}
