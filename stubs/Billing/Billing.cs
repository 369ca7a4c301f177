// Stand-in for the platform's billing service. Every purchase answers unpaid (failed); only a
// test's own call to AnswerPaidForTest makes the next one go through. A restore reports the
// packages paid so far in this process.
using System;
using System.Collections.Generic;

namespace Billing
{
	public static class Store
	{
		private static bool _answerPaid;
		private static readonly List<string> _paid = new List<string>();

		public static void AnswerPaidForTest()
		{
			_answerPaid = true;
		}

		public static void Purchase(string sku, Action<string> onPaid, Action<string, string> onFailed)
		{
			if (_answerPaid)
			{
				_answerPaid = false;
				_paid.Add(sku);
				onPaid(sku);
			}
			else
				onFailed(sku, "unpaid");
		}

		public static void Restore(Action<string> onRestored)
		{
			foreach (string sku in _paid.ToArray())
				onRestored(sku);
		}
	}
}
