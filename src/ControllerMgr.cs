/*
 * Moves the player along x from joystick, touch and tilt input, and runs the pause, passed and
 * failed screens of a canvas built from CanvasPrefab. Buttons and other scripts set GamePause or
 * call PassLevel and the Func methods; each Update reacts to the resulting flags. UI lookups go by
 * hierarchy path, so the prefab must keep those names.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Serializable]
public class ControllerMgr : MonoBehaviour
{
	public ControllerMgr()
	{
		// Start recomputes ExternalOutput per platform and reloads DebugMode from PlayerPrefs.
		DebugMode = true;
		accelerationDivider = 7;
		ExternalOutput = true;
		star_locked_color = new Vector4(0.301f, 0.301f, 0.301f, 1);
	}

	public virtual void Awake()
	{
		Application.targetFrameRate = 300;
	}

	public virtual void Start()
	{
		GameObject oldCanvas = GameObject.Find("Canvas");
		if ( oldCanvas != null )
		{
			// DestroyImmediate, because Destroy waits for the frame's end and the path lookups in
			// createAndInstantiateUI could still find the old canvas.
			UnityEngine.Object.DestroyImmediate(oldCanvas);
		}
		// On Android and iOS no button gets focus when a screen opens; elsewhere focus lets a
		// controller or keyboard press it.
		if ( Application.platform == RuntimePlatform.Android )
		{
			ExternalOutput = false;
		}
		else if ( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			ExternalOutput = false;
		}
		// A missing key reads as 0, so debug mode is off unless the preference is 1.
		DebugMode = (PlayerPrefs.GetInt("DebugMode") == 1);
	}

	public virtual void Update()
	{
		createAndInstantiateUI();
		// Each branch is guarded by the active state of the canvas it switches, so its set-up runs
		// once per change instead of every frame.
		if ( (GamePause && CanvasInGame.active) && (!GameFailed && !GamePassed) )
		{
			CanvasInGame.active = false;
			CanvasPause.active = true;
			GameObject playButton = GameObject.Find("/Canvas/GamePaused/PauseScreen/Play");
			if ( ExternalOutput )
			{
				myEventSystem.GetComponent<EventSystem>().SetSelectedGameObject(playButton);
			}
			// Stops scaled time; FixedUpdate also returns early while GamePause is true.
			Time.timeScale = 0;
		}
		else if ( (!GamePause && !CanvasInGame.active) && (!GameFailed && !GamePassed) )
		{
			Time.timeScale = 1;
			CanvasInGame.active = true;
			CanvasPause.active = false;
		}
		else if ( (GamePassed && !CanvasPassed.active) )
		{
			this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
			CanvasPassed.active = true;
			CanvasInGame.active = false;
			burst.active = false;
			GameObject nextLevelButton = GameObject.Find("/Canvas/GameEnd/Level Passed/NextLevel");
			if ( ExternalOutput )
			{
				myEventSystem.GetComponent<EventSystem>().SetSelectedGameObject(nextLevelButton);
			}
		}
		else if ( (GameFailed && !CanvasFailed.active) )
		{
			this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
			// Disabling every collider stops further trigger and contact events after death.
			Collider[] colliders = this.GetComponents<Collider>();
			for (int i = 0; i < colliders.Length; i++)
			{
				colliders[i].enabled = false;
			}
			((Animator)this.gameObject.GetComponent(typeof(Animator))).SetTrigger("morre");
			SoundDie.Play();
			CanvasFailed.active = true;
			CanvasInGame.active = false;
			burst.active = false;
			GameObject restartButton = GameObject.Find("/Canvas/GameEnd/Level Failed/Restart");
			if ( ExternalOutput )
			{
				myEventSystem.GetComponent<EventSystem>().SetSelectedGameObject(restartButton);
			}
		}
	}

	public virtual void FixedUpdate()
	{
		// Input is ignored while paused, after either end state and during the PlayerTelerportIn
		// state on layer 0.
		if ( GamePause || GamePassed || GameFailed || ((Animator)this.gameObject.GetComponent(typeof(Animator))).GetCurrentAnimatorStateInfo(0).IsName("PlayerTelerportIn") )
		{
			return;
		}
		// The joystick methods ignore direction; the sign of the axis value moves the player left
		// or right.
		if (Input.GetAxis("Horizontal") > 0)
		{
			MoveRightJoystick();
		}
		else if (Input.GetAxis("Horizontal") < 0)
		{
			MoveLeftJoystick();
		}
		if ( Input.touchCount > 0 )
		{
			// A touch counts only if its ray from the main camera hits LeftTouch or RightTouch
			// within 50 units; both call MoveBurst, so two such touches apply it twice in one
			// step.
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit hit = default(RaycastHit);
				if ( Physics.Raycast(ray, out hit, 50) )
				{
					if ( hit.collider.gameObject == LeftTouch.gameObject )
					{
						burst.active = true;
						MoveBurst();
					}
					if ( hit.collider.gameObject == RightTouch.gameObject )
					{
						burst.active = true;
						MoveBurst();
					}
				}
			}
		}
		// The burst stays shown only while a touch or the joystick axis is active.
		if ( Input.touchCount == 0 && Input.GetAxis("Horizontal") == 0 )
		{
			burst.active = false;
		}
		// Dead zone: tilt from -0.1 to 0.1 inclusive adds nothing; at 0.5 the player shifts 0.1
		// units per step.
		if ( !(Input.acceleration.x < -0.1f) && Input.acceleration.x <= 0.1f )
		{
			return;
		}
		Vector3 position = this.gameObject.transform.position;
		{
			float ax = this.gameObject.transform.position.x + Input.acceleration.x / 5;
			position.x = ax;
			this.gameObject.transform.position = position;
		}
	}

	/// <summary>
	/// With Fire1 held the axis is divided by accelerationDivider (7 unless setNewSens changed it),
	/// so full deflection moves about 0.14 units per step with the burst shown; otherwise the
	/// divisor is 15, about 0.067 units, burst hidden.
	/// </summary>
	public virtual void MoveLeftJoystick()
	{
		if ( Input.GetButton("Fire1") )
		{
			Vector3 position = this.gameObject.transform.position;
			{
				float ax = this.gameObject.transform.position.x + Input.GetAxis("Horizontal") / accelerationDivider;
				position.x = ax;
				this.gameObject.transform.position = position;
			}
			burst.active = true;
		}
		else
		{
			Vector3 position2 = this.gameObject.transform.position;
			{
				float ax2 = this.gameObject.transform.position.x + Input.GetAxis("Horizontal") / 15;
				position2.x = ax2;
				this.gameObject.transform.position = position2;
			}
			burst.active = false;
		}
	}

	public virtual void MoveRightJoystick()
	{
		if ( Input.GetButton("Fire1") )
		{
			Vector3 position = this.gameObject.transform.position;
			{
				float ax = this.gameObject.transform.position.x + Input.GetAxis("Horizontal") / accelerationDivider;
				position.x = ax;
				this.gameObject.transform.position = position;
			}
			burst.active = true;
		}
		else
		{
			Vector3 position2 = this.gameObject.transform.position;
			{
				float ax2 = this.gameObject.transform.position.x + Input.GetAxis("Horizontal") / 15;
				position2.x = ax2;
				this.gameObject.transform.position = position2;
			}
			burst.active = false;
		}
	}

	/// <summary>
	/// Fixed 0.1-unit step per call, not scaled by time.
	/// </summary>
	public virtual void MoveLeftKeyboard()
	{
		Vector3 position = this.gameObject.transform.position;
		{
			float px = this.gameObject.transform.position.x - 0.1f;
			position.x = px;
			this.gameObject.transform.position = position;
		}
	}

	public virtual void MoveRightKeyboard()
	{
		Vector3 position = this.gameObject.transform.position;
		{
			float px = this.gameObject.transform.position.x + 0.1f;
			position.x = px;
			this.gameObject.transform.position = position;
		}
	}

	/// <summary>
	/// Moves by a quarter of the device tilt on x; with no tilt the burst shows but the player
	/// stays put.
	/// </summary>
	public virtual void MoveBurst()
	{
		Vector3 position = this.gameObject.transform.position;
		{
			float px = this.gameObject.transform.position.x + Input.acceleration.x / 4;
			position.x = px;
			this.gameObject.transform.position = position;
		}
	}

	/// <summary>
	/// Only flips the flag; the next Update does the pausing.
	/// </summary>
	public virtual void FuncTogglePauseGame()
	{
		GamePause = !GamePause;
	}

	public virtual void FuncRestartLevel()
	{
		// Time.timeScale persists across scene loads, so it is reset here in case the pause screen
		// left it at 0.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}

	public virtual void FuncNextLevel()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	public virtual void FuncExitToMainMenu()
	{
		Time.timeScale = 1;
		Application.LoadLevel(0);
	}

	public virtual void FuncToggleSound()
	{
		// An unset key reads as empty and counts as sound on, so the first toggle mutes. BtnSound
		// is the off icon, shown while muted.
		if ( PlayerPrefs.GetString("soundfx") == "yes" || PlayerPrefs.GetString("soundfx") == string.Empty )
		{
			PlayerPrefs.SetString("soundfx", "no");
			BtnSound.enabled = true;
			AudioListener.pause = true;
		}
		else
		{
			PlayerPrefs.SetString("soundfx", "yes");
			BtnSound.enabled = false;
			AudioListener.pause = false;
		}
	}

	public virtual void PassLevel( float time, int star )
	{
		SoundDie.Play();
		// Keeps the lower of the new time and bestTimeSet; an equal time also overwrites.
		if ( !(time > bestTimeSet) )
		{
			bestTimeSet = time;
		}
		FinalTime.text = time.ToString();
		BestTime.text = bestTimeSet.ToString();
		((Animator)this.gameObject.GetComponent(typeof(Animator))).SetTrigger("out");
		// star is the count earned: 0 greys all three, 1 the last two, 2 the third; any other
		// value leaves the colours unchanged.
		if ( !(Star1 == null) && !(Star2 == null) && !(Star3 == null) )
		{
			if ( 0 == star )
			{
				Star1.color = Star2.color = Star3.color = (Color)star_locked_color;
			}
			else if ( 1 == star )
			{
				Star2.color = Star3.color = (Color)star_locked_color;
			}
			else if ( 2 == star )
			{
				Star3.color = (Color)star_locked_color;
			}
		}
		GamePassed = true;
	}

	public virtual void self_destroy()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void setNewSens()
	{
		SliderSensText.text = SliderSens.value.ToString();
		// The cast truncates, so a slider value of 7.8 gives a divisor of 7.
		accelerationDivider = (int)SliderSens.value;
	}

	public virtual void createAndInstantiateUI()
	{
		// Runs only while CanvasInGame is unset, so these lookups happen once; each path must
		// exist in the prefab, since GetComponent on a null result throws.
		if ( CanvasInGame == null )
		{
			GameObject canvas = UnityEngine.Object.Instantiate( CanvasPrefab );
			myEventSystem = GameObject.Find("EventSystem");
			canvas.name = "Canvas";
			CanvasInGame = GameObject.Find("/Canvas/In-Game");
			CanvasPause = GameObject.Find("/Canvas/GamePaused");
			CanvasPassed = GameObject.Find("/Canvas/GameEnd/Level Passed");
			CanvasFailed = GameObject.Find("/Canvas/GameEnd/Level Failed");
			CanvasDebug = GameObject.Find("/Canvas/Debug");
			Star1 = GameObject.Find("/Canvas/GameEnd/Level Passed/star1").GetComponent<Image>();
			Star2 = GameObject.Find("/Canvas/GameEnd/Level Passed/star2").GetComponent<Image>();
			Star3 = GameObject.Find("/Canvas/GameEnd/Level Passed/star3").GetComponent<Image>();
			FinalTime = GameObject.Find("/Canvas/GameEnd/Level Passed/YourTimeText").GetComponent<Text>();
			BestTime = GameObject.Find("/Canvas/GameEnd/Level Passed/YourBestText").GetComponent<Text>();
			BtnSound = GameObject.Find("/Canvas/GamePaused/PauseScreen/Sounds/SoundFx/SoundFxOff").GetComponent<Image>();
			CanvasPause.SetActive(false);
			CanvasPassed.SetActive(false);
			CanvasFailed.SetActive(false);
			CanvasDebug.SetActive(false);
			// Same rule as FuncToggleSound: empty or "yes" means sound on.
			playSoundfx = PlayerPrefs.GetString("soundfx") == "yes" || PlayerPrefs.GetString("soundfx") == string.Empty;
			if ( !playSoundfx )
			{
				BtnSound.enabled = true;
				AudioListener.pause = true;
			}
			else
			{
				BtnSound.enabled = false;
				AudioListener.pause = false;
			}
			CanvasDebug.active = DebugMode;
			CanvasInGame.active = true;
			CanvasPause.active = CanvasPassed.active = CanvasFailed.active = false;
		}
	}

	public GameObject LeftTouch;

	public GameObject RightTouch;

	public GameObject burst;

	public GameObject CanvasPrefab;

	public GameObject CanvasInGame;

	public GameObject CanvasPause;

	public GameObject CanvasPassed;

	public GameObject CanvasFailed;

	public GameObject CanvasDebug;

	public bool GamePause;

	public bool GamePassed;

	public bool GameFailed;

	public Text LevelPassed;

	public Text FinalTime;

	public Text BestTime;

	public Text GlobalTime;

	public Image Star1;

	public Image Star2;

	public Image Star3;

	public Image BtnSound;

	public AudioSource SoundDie;

	public AudioSource SoundAwake;

	public bool playSoundfx;

	public float bestTimeSet;

	public AudioListener listener;

	/// <summary>
	/// Divisor for joystick movement with Fire1 held; larger values move the player more slowly.
	/// </summary>
	private int accelerationDivider;

	public Slider SliderSens;

	public Text SliderSensText;

	public Text AxisText;

	private GameObject myEventSystem;
	public bool ExternalOutput;

	private Vector4 star_locked_color;

	public bool DebugMode;
}
