/*
 * Plays sound effects through one object kept across scene loads: other scripts set the static
 * clipNum and raise play, and the next Update plays that clip at a random pitch, clears the flag
 * and applies the static volume.
 */
using UnityEngine;

[System.Serializable]
public class SoundScript : MonoBehaviour
{

	[System.NonSerialized]
	static SoundScript instance;
	public AudioClip[] audioClips;

	[System.NonSerialized]
	public static int clipNum;
	[System.NonSerialized]
	public static int volume = 1;
	[System.NonSerialized]
	public static bool play;


	public virtual void Awake()
	{
		if ((instance != null) && (instance != this)) {
			Destroy(this.gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}

	public static SoundScript GetInstance()
	{
		return instance;
	}

	public virtual void Update()
	{
		this.audio.clip = this.audioClips[clipNum];
		if (play)
		{
			this.audio.pitch = Random.Range(0.5f, 1.5f);
			this.audio.Play();
			play = false;
		}
		this.audio.volume = volume;
	}
}
