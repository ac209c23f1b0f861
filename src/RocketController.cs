/*
 * Runs a two-planet hopping game: the rocket rides a planet until Tap launches it, and landing on
 * the other planet raises the score. Start fixes the vertical bounds from the camera, places the
 * planets at the screen edges and paints random textures. Update moves both planets between the
 * bounds at a speed tied to the score, bounces the free rocket off the top and bottom, and calls
 * Restart once it passes either planet sideways. Sound requests go through the static SoundScript
 * fields, PlayerPrefs key "Best" holds the high score, and OnGUI draws a full-screen fade that the
 * loading coroutines wait out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class RocketController : MonoBehaviour
{

	public GameObject FirstPlanet;
	public GameObject SecondPlanet;
	/// <summary>
	/// Direction flags: true moves the planet toward top, false toward bottom, and Update flips
	/// them once a planet passes a bound.
	/// </summary>
	public bool FirstPlanetUp = true;
	public bool SecondPlanetUp = false;
	/// <summary>
	/// True once the rocket has scored on Big1; a landing scores only on the planet opposite the
	/// last one scored, and since it starts false the first point must come from Big1.
	/// </summary>
	public bool big1Last;
	/// <summary>
	/// Vertical bounds in whole world units; Start takes bottom from the screen's lower edge and
	/// sets top to its negation.
	/// </summary>
	public int top;
	public int bottom;
	public Text scoreScreen;
	public int score;
	public GameObject restart;
	public Button TapButton;
	public Text best;
	public GameObject mainUi;
	public GameObject resetUi;
	public Text endScore;
	public Image green1;
	public Image green2;
	/// <summary>
	/// Best score read in Start; landings compare against it and set newBest, which Restart uses to
	/// turn the green images green.
	/// </summary>
	public int high;
	public bool newBest;
	public Texture2D planet1Texture;
	public Texture2D planet2Texture;
	public Texture2D rocketTexture;
	public Texture2D fadeOutTexture;
	/// <summary>
	/// Fade state: alpha starts at 1, so the screen starts covered, and fadeDir -1 clears it; at
	/// fadeSpeed 0.5 a full fade takes 2 seconds.
	/// </summary>
	public float fadeSpeed = .5f;
	public int drawDepth = -1000;
	public float alpha = 1f;
	public int fadeDir = -1;

	public virtual void Start()
	{
		// A missing "Best" key reads as 0.
		high = PlayerPrefs.GetInt("Best");
		// Placing the planet at the viewport's lower-left corner is a way to read the screen's
		// bottom y; the int cast truncates toward zero, so -4.6 gives bottom -4 and top 4, keeping
		// both bounds inside the view.
		FirstPlanet.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));
		bottom = (int)FirstPlanet.transform.position.y;
		top = -bottom;
		// Then the real start position: left edge at y -2, with z set to 0.
		FirstPlanet.transform.position = new Vector3(FirstPlanet.transform.position.x, -2, 0);
		// The second planet takes the right edge at y 2; its z is zeroed in a separate step.
		SecondPlanet.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0));
		SecondPlanet.transform.position = new Vector3(SecondPlanet.transform.position.x, 2, SecondPlanet.transform.position.z);
		SecondPlanet.transform.position = new Vector3(SecondPlanet.transform.position.x, SecondPlanet.transform.position.y, 0);

		best.text = string.Empty + PlayerPrefs.GetInt("Best");

		// Random base color for the first planet's 16 by 16 texture.
		float red = Random.Range(0f,1f);
		float green = Random.Range(0f,1f);
		float blue = Random.Range(0f,1f);

		for (int x = 0; x < 16; x++)
		{
			for (int y = 0; y < 16; y++)
			{
				// Each pixel picks, with even odds, channels drawn between the base value and a
				// value offset below it, or between the base and a value offset above it, giving a
				// mottled surface around the base color.
				if(Random.Range(0f,1f) <= .5)
				{
					planet1Texture.SetPixel(x, y, new Color(Random.Range(red, red-Random.Range(red/100,red)), Random.Range(green, green-Random.Range(green/100,green)), Random.Range(blue, blue-Random.Range(blue/100,blue)), 1));
			} else {
					planet1Texture.SetPixel(x, y, new Color(Random.Range(red, red+Random.Range(red/100,red)), Random.Range(green, green+Random.Range(green/100,green)), Random.Range(blue, blue+Random.Range(blue/100,blue)), 1));
			}
		}
	}
		// Apply uploads the SetPixel changes; without it the texture keeps showing its old pixels.
		planet1Texture.Apply();

		// The second planet repeats the same pattern with its own random base color.
		float red2 = Random.Range(0f,1f);
		float green2 = Random.Range(0f,1f);
		float blue2 = Random.Range(0f,1f);

		for (int x = 0; x < 16; x++)
		{
			for (int y = 0; y < 16; y++)
			{
				if(Random.Range(0f,1f) <= .5)
				{
					planet2Texture.SetPixel(x, y, new Color(Random.Range(red2, red2-Random.Range(red2/100,red2)), Random.Range(green2, green2-Random.Range(green2/100,green2)), Random.Range(blue2, blue2-Random.Range(blue2/100,blue2)), 1));
				} else {
					planet2Texture.SetPixel(x, y, new Color(Random.Range(red2, red2+Random.Range(red2/100,red2)), Random.Range(green2, green2+Random.Range(green2/100,green2)), Random.Range(blue2, blue2+Random.Range(blue2/100,blue2)), 1));
				}
			}
		}
		planet2Texture.Apply();

		// Three random colors for the rocket: one for the cross-shaped block around x 7 to 8, y 7
		// to 10, and one each for the two groups marked below; pixels never written keep the
		// texture's existing content.
		float redShip = Random.Range(0f,1f);
		float greenShip = Random.Range(0f,1f);
		float blueShip = Random.Range(0f,1f);
		float redStripe1 = Random.Range(0f,1f);
		float greenStripe1 = Random.Range(0f,1f);
		float blueStripe1 = Random.Range(0f,1f);
		float redStripe2 = Random.Range(0f,1f);
		float greenStripe2 = Random.Range(0f,1f);
		float blueStripe2 = Random.Range(0f,1f);

		ShipColor(7, 7, redShip, greenShip, blueShip);
		ShipColor(8, 7, redShip, greenShip, blueShip);
		ShipColor(7, 8, redShip, greenShip, blueShip);
		ShipColor(8, 8, redShip, greenShip, blueShip);
		ShipColor(7, 9, redShip, greenShip, blueShip);
		ShipColor(8, 9, redShip, greenShip, blueShip);
		ShipColor(7, 10, redShip, greenShip, blueShip);
		ShipColor(8, 10, redShip, greenShip, blueShip);
		ShipColor(6, 8, redShip, greenShip, blueShip);
		ShipColor(6, 9, redShip, greenShip, blueShip);
		ShipColor(9, 9, redShip, greenShip, blueShip);
		ShipColor(9, 8, redShip, greenShip, blueShip);

		//Bottom Flames
		ShipColor(2, 0, redStripe1, greenStripe1, blueStripe1);
		ShipColor(2, 1, redStripe1, greenStripe1, blueStripe1);
		ShipColor(3, 0, redStripe1, greenStripe1, blueStripe1);
		ShipColor(3, 1, redStripe1, greenStripe1, blueStripe1);
		ShipColor(3, 2, redStripe1, greenStripe1, blueStripe1);
		ShipColor(4, 0, redStripe1, greenStripe1, blueStripe1);
		ShipColor(4, 1, redStripe1, greenStripe1, blueStripe1);
		ShipColor(4, 2, redStripe1, greenStripe1, blueStripe1);
		ShipColor(4, 3, redStripe1, greenStripe1, blueStripe1);
		ShipColor(7, 0, redStripe1, greenStripe1, blueStripe1);
		ShipColor(7, 1, redStripe1, greenStripe1, blueStripe1);
		ShipColor(7, 2, redStripe1, greenStripe1, blueStripe1);
		ShipColor(7, 3, redStripe1, greenStripe1, blueStripe1);
		ShipColor(8, 0, redStripe1, greenStripe1, blueStripe1);
		ShipColor(8, 1, redStripe1, greenStripe1, blueStripe1);
		ShipColor(8, 2, redStripe1, greenStripe1, blueStripe1);
		ShipColor(8, 3, redStripe1, greenStripe1, blueStripe1);
		ShipColor(11, 0, redStripe1, greenStripe1, blueStripe1);
		ShipColor(11, 1, redStripe1, greenStripe1, blueStripe1);
		ShipColor(11, 2, redStripe1, greenStripe1, blueStripe1);
		ShipColor(11, 3, redStripe1, greenStripe1, blueStripe1);
		ShipColor(12, 0, redStripe1, greenStripe1, blueStripe1);
		ShipColor(12, 1, redStripe1, greenStripe1, blueStripe1);
		ShipColor(12, 2, redStripe1, greenStripe1, blueStripe1);
		ShipColor(13, 0, redStripe1, greenStripe1, blueStripe1);
		ShipColor(13, 1, redStripe1, greenStripe1, blueStripe1);

		//Main Body
		ShipColor(4, 4, redStripe2, greenStripe2, blueStripe2);
		ShipColor(4, 5, redStripe2, greenStripe2, blueStripe2);
		ShipColor(4, 6, redStripe2, greenStripe2, blueStripe2);
		ShipColor(4, 7, redStripe2, greenStripe2, blueStripe2);
		ShipColor(4, 8, redStripe2, greenStripe2, blueStripe2);
		ShipColor(4, 9, redStripe2, greenStripe2, blueStripe2);
		ShipColor(4, 10, redStripe2, greenStripe2, blueStripe2);
		ShipColor(4, 11, redStripe2, greenStripe2, blueStripe2);
		ShipColor(5, 2, redStripe2, greenStripe2, blueStripe2);
		ShipColor(5, 3, redStripe2, greenStripe2, blueStripe2);
		ShipColor(5, 4, redStripe2, greenStripe2, blueStripe2);
		ShipColor(5, 5, redStripe2, greenStripe2, blueStripe2);
		ShipColor(5, 6, redStripe2, greenStripe2, blueStripe2);
		ShipColor(5, 7, redStripe2, greenStripe2, blueStripe2);
		ShipColor(5, 8, redStripe2, greenStripe2, blueStripe2);
		ShipColor(5, 9, redStripe2, greenStripe2, blueStripe2);
		ShipColor(5, 10, redStripe2, greenStripe2, blueStripe2);
		ShipColor(5, 11, redStripe2, greenStripe2, blueStripe2);
		ShipColor(5, 12, redStripe2, greenStripe2, blueStripe2);
		ShipColor(5, 13, redStripe2, greenStripe2, blueStripe2);
		ShipColor(6, 2, redStripe2, greenStripe2, blueStripe2);
		ShipColor(6, 3, redStripe2, greenStripe2, blueStripe2);
		ShipColor(6, 4, redStripe2, greenStripe2, blueStripe2);
		ShipColor(6, 5, redStripe2, greenStripe2, blueStripe2);
		ShipColor(6, 6, redStripe2, greenStripe2, blueStripe2);
		ShipColor(6, 7, redStripe2, greenStripe2, blueStripe2);
		// Column 6 skips y 8 and 9, and columns 7 to 9 skip the cross pixels likewise, so the body
		// color surrounds the cross rather than covering it.
		ShipColor(6, 10, redStripe2, greenStripe2, blueStripe2);
		ShipColor(6, 11, redStripe2, greenStripe2, blueStripe2);
		ShipColor(6, 12, redStripe2, greenStripe2, blueStripe2);
		ShipColor(6, 13, redStripe2, greenStripe2, blueStripe2);
		ShipColor(6, 14, redStripe2, greenStripe2, blueStripe2);
		ShipColor(7, 4, redStripe2, greenStripe2, blueStripe2);
		ShipColor(7, 5, redStripe2, greenStripe2, blueStripe2);
		ShipColor(7, 6, redStripe2, greenStripe2, blueStripe2);
		ShipColor(7, 11, redStripe2, greenStripe2, blueStripe2);
		ShipColor(7, 12, redStripe2, greenStripe2, blueStripe2);
		ShipColor(7, 13, redStripe2, greenStripe2, blueStripe2);
		ShipColor(7, 14, redStripe2, greenStripe2, blueStripe2);
		ShipColor(7, 15, redStripe2, greenStripe2, blueStripe2);
		ShipColor(8, 4, redStripe2, greenStripe2, blueStripe2);
		ShipColor(8, 5, redStripe2, greenStripe2, blueStripe2);
		ShipColor(8, 6, redStripe2, greenStripe2, blueStripe2);
		ShipColor(8, 11, redStripe2, greenStripe2, blueStripe2);
		ShipColor(8, 12, redStripe2, greenStripe2, blueStripe2);
		ShipColor(8, 13, redStripe2, greenStripe2, blueStripe2);		
		ShipColor(8, 14, redStripe2, greenStripe2, blueStripe2);
		ShipColor(8, 15, redStripe2, greenStripe2, blueStripe2);
		ShipColor(9, 2, redStripe2, greenStripe2, blueStripe2);
		ShipColor(9, 3, redStripe2, greenStripe2, blueStripe2);
		ShipColor(9, 4, redStripe2, greenStripe2, blueStripe2);
		ShipColor(9, 5, redStripe2, greenStripe2, blueStripe2);
		ShipColor(9, 6, redStripe2, greenStripe2, blueStripe2);
		ShipColor(9, 7, redStripe2, greenStripe2, blueStripe2);
		ShipColor(9, 10, redStripe2, greenStripe2, blueStripe2);
		ShipColor(9, 11, redStripe2, greenStripe2, blueStripe2);
		ShipColor(9, 12, redStripe2, greenStripe2, blueStripe2);
		ShipColor(9, 13, redStripe2, greenStripe2, blueStripe2);
		ShipColor(9, 14, redStripe2, greenStripe2, blueStripe2);
		ShipColor(10, 2, redStripe2, greenStripe2, blueStripe2);
		ShipColor(10, 3, redStripe2, greenStripe2, blueStripe2);
		ShipColor(10, 4, redStripe2, greenStripe2, blueStripe2);
		ShipColor(10, 5, redStripe2, greenStripe2, blueStripe2);
		ShipColor(10, 6, redStripe2, greenStripe2, blueStripe2);
		ShipColor(10, 7, redStripe2, greenStripe2, blueStripe2);
		ShipColor(10, 8, redStripe2, greenStripe2, blueStripe2);
		ShipColor(10, 9, redStripe2, greenStripe2, blueStripe2);
		ShipColor(10, 10, redStripe2, greenStripe2, blueStripe2);
		ShipColor(10, 11, redStripe2, greenStripe2, blueStripe2);
		ShipColor(10, 12, redStripe2, greenStripe2, blueStripe2);
		ShipColor(10, 13, redStripe2, greenStripe2, blueStripe2);
		ShipColor(11, 4, redStripe2, greenStripe2, blueStripe2);
		ShipColor(11, 5, redStripe2, greenStripe2, blueStripe2);
		ShipColor(11, 6, redStripe2, greenStripe2, blueStripe2);
		ShipColor(11, 7, redStripe2, greenStripe2, blueStripe2);
		ShipColor(11, 8, redStripe2, greenStripe2, blueStripe2);
		ShipColor(11, 9, redStripe2, greenStripe2, blueStripe2);
		ShipColor(11, 10, redStripe2, greenStripe2, blueStripe2);
		ShipColor(11, 11, redStripe2, greenStripe2, blueStripe2);

		// Uploads every rocket pixel written above in one go.
		rocketTexture.Apply();


	}

	/// <summary>
	/// Writes one opaque pixel to rocketTexture; the change shows only after Apply.
	/// </summary>
	public virtual void ShipColor(int x, int y, float r, float g, float b)
	{
		rocketTexture.SetPixel(x, y, new Color(r, g, b, 1));
	}

	public virtual void Update()
	{

		// At score 0 the label prompts the player instead of showing a number.
		if (score == 0)
		{
			scoreScreen.text = ("Tap");
		} else
		{
			scoreScreen.text = score + (string.Empty);
		}

		// A planet past top turns downward and one below bottom turns upward; between the bounds
		// the flag keeps its value.
		if (FirstPlanet.transform.position.y > top)
		{
			FirstPlanetUp = false;
		} else 
		{
			if (FirstPlanet.transform.position.y < bottom) { FirstPlanetUp = true; }
		}

		if (FirstPlanetUp == true) 
		{
			// Speed is the bound times score / 5 per second: with top 4 and score 5 the planet
			// moves 4 units a second, and at score 0 the planets stand still.
			FirstPlanet.transform.Translate(new Vector2(0, top) * (Time.deltaTime * score / 5));
		}

		if (FirstPlanetUp == false) 
		{
			FirstPlanet.transform.Translate(new Vector2(0, bottom) * (Time.deltaTime * score / 5));
		}

		// Same bounce for the second planet.
		if (SecondPlanet.transform.position.y > top)
		{
			SecondPlanetUp = false;
		} else 
		{
			if (SecondPlanet.transform.position.y < bottom) { SecondPlanetUp = true; }
		}

		if (SecondPlanetUp == true) 
		{
			SecondPlanet.transform.Translate(new Vector2(0, top) * (Time.deltaTime * score / 5));
		}

		if (SecondPlanetUp == false) 
		{
			SecondPlanet.transform.Translate(new Vector2(0, bottom) * (Time.deltaTime * score / 5));
		}

		// Passing the left planet or the right planet sideways ends the round; the rocket is
		// stopped and moved to the origin before Restart runs.
		if (transform.position.x < FirstPlanet.transform.position.x)
		{
			rigidbody2D.velocity = Vector3.zero;
			transform.position = Vector3.zero;
			Restart();
		} else 
		{
			if (transform.position.x > SecondPlanet.transform.position.x)
			{
				rigidbody2D.velocity = Vector3.zero;
				transform.position = Vector3.zero;
				Restart();
			} 
		}

		// Only a free rocket bounces; while parented to a planet it can pass the bounds with it.
		if ((transform.position.y > top) && (transform.parent == null)) 
		{
			// These two steps reflect the heading off the wall: z 30 becomes 330, then 510, read
			// back as 150, so an up-left heading turns down-left.
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 360 - transform.eulerAngles.z);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + 180);
			rigidbody2D.velocity = Vector3.zero;
			// The rocket is set 0.1 inside the bound and relaunched from rest with the same force
			// as Tap, so it is not past the bound again on the next frame.
			transform.position = new Vector3(transform.position.x, top - .1f, transform.position.z);
			rigidbody2D.AddForce(transform.up * (1000 * (score + 1)) / 15);
			SoundScript.clipNum = 4;
			SoundScript.play = true;
			}

		// Mirror of the top bounce for the lower bound.
		if ((transform.position.y < bottom) && (transform.parent == null)) 
		{
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 360 - transform.eulerAngles.z);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + 180);
			rigidbody2D.velocity = Vector3.zero;
			transform.position = new Vector3(transform.position.x, bottom + .1f, transform.position.z);
			rigidbody2D.AddForce(transform.up * (1000 * (score + 1)) / 15);
			SoundScript.clipNum = 4;
			SoundScript.play = true;
		}

		// The tap button shows only while the rocket is strictly inside the bounds and parented to
		// a planet; outside the bounds it is hidden, and otherwise it keeps its state.
		if (transform.position.y > top) 
		{
			TapButton.active = false;
		} else
		{
			if (transform.position.y < bottom)
			{
				TapButton.active = false;
			} else 
			{
				if (transform.position.y < top)
				{
					if ((transform.position.y > bottom) && (transform.parent != null)) 
				{
					TapButton.active = true;
				}
				}
			}
		}
	}

	/// <summary>
	/// Hides the button until a landing parents the rocket again, frees it for physics, and pushes
	/// along its up direction with 1000 × (score + 1) / 15, about 66.7 at score 0 and 200 at score
	/// 2.
	/// </summary>
	public virtual void Tap()
	{
		TapButton.active = false;
		SoundScript.clipNum = 1;
		SoundScript.play = true;
		transform.parent = null;
		rigidbody2D.isKinematic = false;
		rigidbody2D.AddForce(transform.up * (1000 * (score + 1)) / 15);
		// Small restores the large planet colliders shortly after launch.
		StartCoroutine_Auto (Small ());
		}
	
	/// <summary>
	/// After 0.1 seconds sets both planet colliders back to radius 1.25; a landing shrinks the
	/// planet it hits to 0.5, and the delay gives the rocket time to move off before it grows.
	/// </summary>
	public virtual IEnumerator Small()
	{
		yield return new WaitForSeconds(.1f);
		CircleCollider2D firstCollider = FirstPlanet.GetComponent(typeof(CircleCollider2D)) as CircleCollider2D;
		firstCollider.radius = 1.25f;
		CircleCollider2D secondCollider = SecondPlanet.GetComponent(typeof(CircleCollider2D)) as CircleCollider2D;
		secondCollider.radius = 1.25f;
	}

	//Function that activates when the colliders touch
	public virtual void OnCollisionEnter2D(Collision2D col)
	{
		//This is the code for when it touches the FirstPlanet
		if (col.gameObject.name == "Big1") 
			{
			// Aims the rocket at the planet's centre, then keeps only the z and w parts of that
			// rotation so it turns about the screen's z axis.
			Quaternion rotate1 = Quaternion.LookRotation(FirstPlanet.transform.position - transform.position, transform.TransformDirection(Vector3.forward));
			transform.rotation = new Quaternion(0, 0, rotate1.z, rotate1.w);
			// Parenting makes the rocket ride the moving planet, and kinematic keeps physics from
			// pushing it off.
			transform.parent = FirstPlanet.transform;
			rigidbody2D.isKinematic = true;
			CircleCollider2D collider = FirstPlanet.GetComponent(typeof(CircleCollider2D)) as CircleCollider2D;
			// Shrinks the planet's collider while the rocket sits on it; Small sets it back to
			// 1.25 after the next Tap.
			collider.radius = .5f;
			TapButton.active = true;
			// Scores only if Big2 was the last planet scored, or nothing yet, so landing again on
			// the same planet earns nothing.
			if (!(big1Last)) { score++; big1Last = true; SoundScript.clipNum = 0; SoundScript.play = true; }
			// Each landing whose score beats high saves it at once and marks newBest; high keeps
			// the value read in Start, so later landings save again.
			if (score > high) {PlayerPrefs.SetInt("Best", score); PlayerPrefs.Save(); newBest = true;}
		}

		//And this is the code for when it touches the SecondPlanet
		if (col.gameObject.name == "Big2")
			{
			Quaternion rotate2 = Quaternion.LookRotation(SecondPlanet.transform.position - transform.position, transform.TransformDirection(Vector3.forward));
			transform.rotation = new Quaternion(0, 0, rotate2.z, rotate2.w);
			transform.parent = SecondPlanet.transform;
			rigidbody2D.isKinematic  = true;
			CircleCollider2D collider = SecondPlanet.GetComponent(typeof(CircleCollider2D)) as CircleCollider2D;
			collider.radius = .5f;
			TapButton.active = true;
			// Scores only when Big1 was the last planet scored, completing the alternation.
			if (big1Last) { score++; big1Last = false; SoundScript.clipNum = 0; SoundScript.play = true; }
			if (score > high) {PlayerPrefs.SetInt("Best", score); PlayerPrefs.Save(); newBest = true;}
			}
	}

	/// <summary>
	/// Ends the round: plays clip 2, shows the end panel with the stored best and final score, and
	/// turns the green images green when newBest is set.
	/// </summary>
	public virtual void Restart()
	{				
		SoundScript.clipNum = 2;
		SoundScript.play = true;

		mainUi.active = true;

		best.text = PlayerPrefs.GetInt("Best") + (string.Empty);
		endScore.text = score + (string.Empty);
		scoreScreen.text = score + (string.Empty);

		if (newBest)
		{
			green1.color = Color.green;
			green2.color = Color.green;
		}

		newBest = false;

	//This is for after the player dies
		transform.parent = null;
		// Hiding both planets, scaling the rocket to zero and hiding the live score leaves only
		// the end panel in view.
		FirstPlanet.transform.active = false;
		SecondPlanet.transform.active = false;
		transform.localScale = Vector3.zero;

		scoreScreen.transform.active = false;
		}

	public virtual void RestartLevel()
	{
		// Clip 3 is the button sound, also used by MainMenu and the reset panel.
		SoundScript.clipNum = 3;
		SoundScript.play = true;
		// BeginFade(1) covers the screen; the reload waits the 1 / fadeSpeed seconds that takes.
		BeginFade(1);
		StartCoroutine_Auto(RestartLevelFade());
	}


	/// <summary>
	/// Reloads the current scene; the reloaded scene starts with alpha 1 and fades back in.
	/// </summary>
	public virtual IEnumerator RestartLevelFade()
	{
		yield return new WaitForSeconds(1 / fadeSpeed);
		Application.LoadLevel(Application.loadedLevel);

	}

	/// <summary>
	/// Unlike RestartLevel, this coroutine starts its own fade before waiting and loading "Main".
	/// </summary>
	public virtual IEnumerator MainMenuLevelFade()
	{
		BeginFade(1);
		yield return new WaitForSeconds(1 / fadeSpeed);
		Application.LoadLevel("Main");
	}

	public virtual void MainMenu()
	{
		SoundScript.clipNum = 3;
		SoundScript.play = true;
		StartCoroutine_Auto(MainMenuLevelFade());
	}

	/// <summary>
	/// Swaps the end panel for the reset confirmation panel.
	/// </summary>
	public virtual void ResetBest()
	{
		SoundScript.clipNum = 3;
		SoundScript.play = true;
		resetUi.active = true;
		mainUi.active = false;
	}
	/// <summary>
	/// Confirmed: stores 0 under "Best", shows it, and returns to the end panel.
	/// </summary>
	public virtual void ResetBestYes()
	{
		SoundScript.clipNum = 3;
		SoundScript.play = true;
		PlayerPrefs.SetInt("Best", 0);
		best.text = "0";
		mainUi.active = true;
		resetUi.active = false;
	}
	/// <summary>
	/// Declined: returns to the end panel without touching the stored best.
	/// </summary>
	public virtual void ResetBestNo()
	{
		SoundScript.clipNum = 3;
		SoundScript.play = true;
		mainUi.active = true;
		resetUi.active = false;
	}
	/// <summary>
	/// Each call moves alpha by fadeDir × fadeSpeed × deltaTime, clamps it to 0..1, and draws
	/// fadeOutTexture over the whole screen at that opacity; drawDepth -1000 puts it in front,
	/// since lower GUI depth draws on top.
	/// </summary>
	public virtual void OnGUI()
	{
		this.alpha += (this.fadeDir * this.fadeSpeed * Time.deltaTime);
		this.alpha = Mathf.Clamp01(this.alpha);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, this.alpha); 
		GUI.depth = this.drawDepth;
		GUI.DrawTexture(new Rect(0, 0, (Screen.width), (Screen.height)), this.fadeOutTexture); 
	}
	
	/// <summary>
	/// 1 fades to covered, -1 fades to clear; OnGUI does the stepping.
	/// </summary>
	public virtual void BeginFade(int direction)
	{			
		this.fadeDir = (direction);
	}
	
	/// <summary>
	/// A freshly loaded scene fades back in.
	/// </summary>
	public virtual void OnLevelWasLoaded()
	{			
		BeginFade(-1);
	}
}
