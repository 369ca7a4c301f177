/// <summary>
/// The company's test devices, listed in settings.json ("allowedDevices"); only these may open the
/// debug tools. The list ships empty.
/// </summary>
public static class AllowedDevices
{
	public static string AllowedId { get { return DeviceIdPlugin.GetDeviceId(); } }

	public static bool CompanyDevice()
	{
		string id = AllowedId;
		return !string.IsNullOrEmpty(id) && App.Config.allowedDevices.Contains(id);
	}
}
