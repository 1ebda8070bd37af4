using System;

namespace QUADETRA.POAIAP
{
	/// <summary>
	/// The store front: purchases, restore and product data.
	/// </summary>
	public static class IAP
	{
		public static void Purchase(IAPProductEnum item, Action<bool> onResult)
		{
			if (onResult != null) onResult(false); // placeholder: issue [purchases] (unpaid)
		}

		// onProductRestored runs once per restored product id.
		public static void RestoreIAP(Action<string> onProductRestored) { } // placeholder: issue [purchases]

		public static void RequestProductData(Action<bool> onDone) { } // placeholder: issue [purchases]
	}
}
