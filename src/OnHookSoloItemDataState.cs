/*
 * A serializable holder for the solo addition list, which Entrust_Commmon fills before saving
 * checkpoint data.
 */
using System.Collections.Generic;

[System.Serializable]
public class OnHookSoloItemDataState
{
	public List<OnHookSoloAdditionItemData> listData = new List<OnHookSoloAdditionItemData>();
}
