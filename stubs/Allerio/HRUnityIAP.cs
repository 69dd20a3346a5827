// Stand-in for the in-app billing plugin: every purchase answers unpaid, unless a test sets AnswerPaidForTest.
using UnityEngine;

namespace Allerio
{
	public static class HRUnityIAP
	{
		public static bool AnswerPaidForTest { get; set; }

		public static void OnBuyProductID(IAPData.PAY product)
		{
			GameObject.Find("UI Root").SendMessage(AnswerPaidForTest ? "PurchaseComplete" : "PurchaseFail");
		}
	}
}
