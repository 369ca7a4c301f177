// Stand-in for the platform's billing service. Every purchase answers unpaid (failed); only a
// test's own call to AnswerPaidForTest makes the next one go through.
using System;

namespace Billing
{
	public static class Store
	{
		private static bool _answerPaid;

		public static void AnswerPaidForTest()
		{
			_answerPaid = true;
		}

		public static void Purchase(string sku, Action<string> onPaid, Action<string, string> onFailed)
		{
			if (_answerPaid)
			{
				_answerPaid = false;
				onPaid(sku);
			}
			else
				onFailed(sku, "unpaid");
		}
	}
}
