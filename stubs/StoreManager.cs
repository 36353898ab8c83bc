// Stand-in for the billing service: every purchase answers unpaid, and a restore restores nothing.
using UnityEngine;

public class StoreManager : MonoBehaviour
{
	public void PurchasePackage(string package)
	{
		SingeltonBase<GameManager>.Instance.PurchaseProductResult(package, false, null, null);
	}

	public void RestoreCompletedTransactions()
	{
	}
}
