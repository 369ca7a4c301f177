using UnityEngine;

/// <summary>
/// Changes the maximum shader level of detail for all shaders to match the current quality level.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Examples/Shader Quality")]
public class ShaderQuality : MonoBehaviour
{
	/// <summary>
	/// Starts at 600 so the first write is skipped when the quality level is already 5.
	/// </summary>
	int mCurrent = 600;

	void Update ()
	{
		// Quality level 0 maps to LOD 100 and level 5 to 600.
		int minimum = (QualitySettings.GetQualityLevel() + 1) * 100;

		if (mCurrent != minimum)
		{
			mCurrent = minimum;
			Shader.globalMaximumLOD = mCurrent;
		}
	}
}
