// Stand-in for the platform's billing service. Every purchase answers unpaid (failed); only a
// test's own call to AnswerPaidForTest makes the next one go through. A restore reports the
// packages paid so far in this process. Both belong to the device's data folder, so that each
// test, on a folder of its own, starts unpaid with nothing paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
	public static class Store
	{
		private static string _answerPaidIn;
		private static readonly Dictionary<string, List<string>> _paid = new Dictionary<string, List<string>>();

		static string Device { get { return Application.persistentDataPath; } }

		static List<string> Paid
		{
			get
			{
				List<string> paid;
				if (!_paid.TryGetValue(Device, out paid)) _paid[Device] = paid = new List<string>();
				return paid;
			}
		}

		public static void AnswerPaidForTest()
		{
			_answerPaidIn = Device;
		}

		public static void Purchase(string sku, Action<string> onPaid, Action<string, string> onFailed)
		{
			if (_answerPaidIn == Device)
			{
				_answerPaidIn = null;
				Paid.Add(sku);
				onPaid(sku);
			}
			else
				onFailed(sku, "unpaid");
		}

		public static void Restore(Action<string> onRestored)
		{
			foreach (string sku in Paid.ToArray())
				onRestored(sku);
		}
	}
}
