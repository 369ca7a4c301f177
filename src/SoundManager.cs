/*
 * Holds the game's audio clips and plays a clip at the world origin through a scene instance that
 * is looked up lazily.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public AudioClip cardThump;
	public AudioClip bigWin;
	public AudioClip midWin;
	public AudioClip smallWin;
	public AudioClip tinyWin;
	
	public AudioClip collectey;
    Vector3 audioPosition;

    public SoundManager()
    {
        audioPosition = Vector3.zero;
    }

    public static SoundManager sInstance;

    public static SoundManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                // On first use this finds an active SoundManager in the scene and caches it; if
                // there is none, the result is null.
                sInstance = (SoundManager)FindObjectOfType(typeof(SoundManager));
            }

            return sInstance;
        }
    }

    public void playSound(AudioClip audioClip)
    {
        if (audioClip != null)
        {
            AudioSource.PlayClipAtPoint(audioClip, audioPosition);
        }
    }
}
