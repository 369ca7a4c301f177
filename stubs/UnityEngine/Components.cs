// Stand-in for Unity's physics, audio, particle, animation and camera components: plain, they keep
// the values set on them and log; nothing is simulated, played or drawn. WWW fetches over HTTP.
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Quaternion rotation = Quaternion.identity;
		public void MoveRotation(Quaternion rot) { rotation = rot; transform.rotation = rot; }
		/// <summary>
		/// Only logs, unlike Unity, which applies the torque in the physics step; AddForce below
		/// likewise only logs.
		/// </summary>
		public void AddRelativeTorque(float x, float y, float z) { Debug.Log("AddRelativeTorque " + new Vector3(x, y, z)); }
		public float mass = 1f;
		public void AddForce(float x, float y, float z) { Debug.Log("AddForce " + new Vector3(x, y, z)); }
	}

	public struct JointMotor
	{
		public float force, targetVelocity;
		public bool freeSpin;
	}

	public class HingeJoint : Component
	{
		public bool useMotor;
		public JointMotor motor;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float emissionRate;
		public Color startColor = Color.white;
		public void Clear() { }
		public void Emit(int count) { }
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("play " + clip.name); }
		/// <summary>
		/// Set by Play and cleared only by Stop, unlike Unity, where it turns false when the clip
		/// ends.
		/// </summary>
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; Debug.Log("animation " + name + " plays"); }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			// Treats world units as pixels about the screen centre and ignores the camera, unlike
			// Unity, which projects through the camera.
			return new Vector3(position.x / Screen.width + 0.5f, position.y / Screen.height + 0.5f, position.z);
		}
	}

	public static class QualitySettings
	{
		static int level;
		public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; Debug.Log("quality " + names[index]); }
	}

	public class Shader : Object
	{
		public static int globalMaximumLOD = 600;
	}

	public class WWW
	{
		readonly Task<string> request;
		public WWW(string url) { request = new HttpClient().GetStringAsync(url); }
		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
		public string error { get { return request.IsFaulted ? request.Exception.InnerException.Message : null; } }

		/// <summary>The bundle is downloaded each time (nothing is cached); its main asset is a blank texture.</summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public AssetBundle assetBundle { get { return request.IsCompletedSuccessfully ? new AssetBundle { mainAsset = new Texture2D(1, 1) } : null; } }
	}

	public class AssetBundle : Object
	{
		public Object mainAsset;
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}
}
