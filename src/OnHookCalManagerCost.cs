/// <summary>
/// One link in a chain of per-tier manager cost calculators. Init resets factCost and sets surplus
/// to the tier's earned count minus the placed and spent counts, clamped at 0, then walks nextCal.
/// Cal takes what it can from this tier and passes the remainder on. For example, surplus 2 and
/// target 5 give factCost 2 and ask the next tier for 3.
/// </summary>
public class OnHookCalManagerCost
{
	public OnHookManager_Type type;

	public int factCost;

	public int surplus;

	public OnHookCalManagerCost nextCal;

	public void Init(LocalSelfJsonData ls)
	{
		factCost = 0;
		switch (type)
		{
		case OnHookManager_Type.Millionaire:
			surplus = ls.millionaireTime - ls.m_OnHookManagerState.Millionaire - ls.costMillionaire;
			break;
		case OnHookManager_Type.Multimillionaire:
			surplus = ls.multimillionaireTime - ls.m_OnHookManagerState.Multimillionaire - ls.costMultiMillionaire;
			break;
		case OnHookManager_Type.Billionaire:
			surplus = ls.oneHundredMillion - ls.m_OnHookManagerState.Billionaire - ls.costBillionaire;
			break;
		}
		// A tier with more placed or spent than earned has none free.
		if (surplus < 0)
		{
			surplus = 0;
		}
		if (nextCal != null)
		{
			nextCal.Init(ls);
		}
	}

	public void Cal(int pTargetNum)
	{
		int tRest = pTargetNum - surplus;
		if (tRest <= 0)
		{
			factCost = pTargetNum;
			return;
		}
		factCost = surplus;
		if (nextCal != null)
		{
			nextCal.Cal(tRest);
		}
	}
}
