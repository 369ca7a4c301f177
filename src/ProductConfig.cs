using System.Reflection;

/// <summary>
/// Base of the per-platform product settings (AndroidConfig, IosConfig): a key is the field of
/// that name.
/// </summary>
[System.Serializable]
public abstract class ProductConfig
{
	/// <summary>The value of the field named key, or null when this platform has no such field.</summary>
	public string Key(string key)
	{
		FieldInfo field = GetType().GetField(key);
		return field == null ? null : field.GetValue(this) as string;
	}
}
