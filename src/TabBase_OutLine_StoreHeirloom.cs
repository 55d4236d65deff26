/*
 * A tab that may be shown only when the science tree controller's ShowHeirloom returns true.
 */
using UnityEngine;


public class TabBase_OutLine_StoreHeirloom : TabBase_OutLine{



    public override bool ShowCondition(TabBase_OutLine targetTab){
        
        return GameDataController._instance.m_ScienceTreeController.ShowHeirloom();
    }
}
