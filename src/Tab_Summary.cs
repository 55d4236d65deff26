/*
 * The summary tab always shows. Whether it hides depends on the target tab: the two influence tabs
 * defer to ShowFamilyInfluence, the heirloom tab to ShowHeirloom, and any other or null target
 * returns true.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tab_Summary : ScienceTreeTabButtonBase
{
	public ScienceTreeController m_ScienceTreeController;

	public ScienceTreeTabButtonBase InfluenceTab;

	public ScienceTreeTabButtonBase InfluenceMarkTab;

	public ScienceTreeTabButtonBase HeirloomTab;

	public override bool ShowCondition(ScienceTreeTabButtonBase targetTab = null)
	{
		return true;
	}

	public override bool HideCondition(ScienceTreeTabButtonBase targetTab = null)
	{
		if (targetTab == InfluenceTab || targetTab == InfluenceMarkTab)
		{
			return m_ScienceTreeController.ShowFamilyInfluence();
		}
		if (targetTab == HeirloomTab)
		{
			return m_ScienceTreeController.ShowHeirloom();
		}
		return true;
	}
}
