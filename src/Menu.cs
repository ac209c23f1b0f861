using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class Menu : MonoBehaviour
{

	public Toggle soundT;
	public Image soundI;
	public Toggle musicT;
	public Image musicI;
	public Texture2D fadeOutTexture;
	public float fadeSpeed = .5f;
	public int drawDepth = -1000;
	public float alpha = 1f;
	public int fadeDir = -1;
	public int time;

	/// <summary>
	/// A missing key reads as 0, so both toggles start off on first run.
	/// </summary>
	public virtual void Start()
	{
		//Loads the player preferences for the toggles
		soundT.isOn = (PlayerPrefs.GetInt("PrevSound") == 0) ? false : true;
		musicT.isOn = (PlayerPrefs.GetInt("PrevMusic") == 0) ? false : true;
		
	}

	/// <summary>
	/// The volumes are static so the persistent SoundScript and MusicSingleton pick them up in any
	/// scene; the choices are saved every frame.
	/// </summary>
	public virtual void Update()
	{
		//Toggle = sound
		if (soundT.isOn)//If the toggle is true
		{
			SoundScript.volume = 1;
			soundI.color = new Color(0, 0.74f, 0.14f);
			PlayerPrefs.SetInt("PrevSound", 1);//This changes the player preferences to match
		} else {//or if isn't true
			SoundScript.volume = 0;
			soundI.color = new Color(0.34f, 0.14f, 0.14f);
			PlayerPrefs.SetInt("PrevSound", 0);
		}
		
		//Toggle = music
		if (musicT.isOn)//If the toggle is true
		{
			MusicSingleton.volume = 0.6f;
			musicI.color = new Color(0, 0.74f, 0.14f);
			PlayerPrefs.SetInt("PrevMusic", 1);
		} else {//or if isn't true
			MusicSingleton.volume = 0;
			musicI.color = new Color(0.34f, 0.14f, 0.14f);
			PlayerPrefs.SetInt("PrevMusic", 0);
		}
		PlayerPrefs.Save();
		// Counts frames since the menu loaded, for Blip.
		time++;
	}

	//This is the fade effect
	public virtual void OnGUI()
	{
		this.alpha += (this.fadeDir * this.fadeSpeed * Time.deltaTime);
		this.alpha = Mathf.Clamp01(this.alpha);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, this.alpha); 
		GUI.depth = this.drawDepth;
		GUI.DrawTexture(new Rect(0, 0, (Screen.width), (Screen.height)), this.fadeOutTexture); 
	}
	
	public virtual void BeginFade(int direction)
	{			
		this.fadeDir = (direction);
	}

	public virtual void Play()//This function just loads the game
	{
		Blip();
		StartCoroutine_Auto(PlayFade());
	}

		public virtual IEnumerator PlayFade()
		{			
			BeginFade(1);
			yield return new WaitForSeconds(1 / fadeSpeed);
			Application.LoadLevel("Level");
		}


	//All of these just toggle
	public virtual void Sound()
	{
		if (soundT.isOn)
		{
			soundT.isOn = false;
		} else {
			soundT.isOn = true;
		}
		Blip();
	}

	public virtual void Music()
	{
		if (musicT.isOn)
		{
			musicT.isOn = false;
		} else {
			musicT.isOn = true;
		}
		Blip();
	}

	public virtual void Blip()
	{
		// Stays silent for the first 10 frames, so toggle changes right after loading make no
		// click.
		if (time > 10)
		{
			SoundScript.clipNum= 3;
			SoundScript.play = true;
		}
	}
}
