using pririto.storage;
using pririto.storage.utils;
using pririto.extensions;
using UnityEngine;

using pririto.view;

using data = pririto.utils.DataUtilities;
using storage = pririto.storage.PlayerPrefs;
using obj = pririto.utils.TGUtils;

public class UIDataBinding
{
	/// <summary>
	/// Returns display text for each data type; unknown types give "No Data".
	/// </summary>
	public static string BindData(DefaultDataType type)
	{
		string bindedData;
		
		switch (type)
		{
		case DefaultDataType.SUPPORT_ID:
			bindedData = App.Player.support;
			break;
		case DefaultDataType.VERSION:
			bindedData = DeviceIdPlugin.GetClientVersion();
			break;
		case DefaultDataType.EMAIL:
			// The total is cut to whole dollars: 12.5 counts as 12.
			bindedData = App.Config.GetSupportEmail((int)App.Player.ActualTotalPurchase);
			break;
		case DefaultDataType.PLAYER_CREDITS:
			// Credits must format as a whole number within the int range.
			bindedData = int.Parse(App.Player.credits.ToString()).ToString();
			break;
		case DefaultDataType.PLAYER_LEVEL:
			bindedData = App.Player.level.ToString();
			break;

		default:
			bindedData = "No Data";
			break;
		}
		
		return bindedData;
	}
}
