/*
 * Keeps a single music object alive across scene loads and copies the static volume onto its audio
 * source each frame, so other scripts only set volume.
 */
using UnityEngine;

[System.Serializable]
public class MusicSingleton : MonoBehaviour
{

	[System.NonSerialized]
	static MusicSingleton instance;

	[System.NonSerialized]
	public static float volume = 0.6f;

	public virtual void Awake()
	{
		if ((instance != null) && (instance != this)) {
			Destroy(this.gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}

	public static MusicSingleton GetInstance()
	{
		return instance;
	}

	public virtual void Update()
	{
		this.audio.volume = volume;
	}
}
