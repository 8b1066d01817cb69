/*
 * In-game HUD that steps through a level's tasks. counterOfTaskDone starts at -1, and
 * UIGameTotalTask advances it, first from Start and then whenever a task timer runs out. Each call
 * shows the next entry of TaskDescriptionList2 and either assigns the level's next task or, at
 * TotalNoTask, switches to the final destination. While a task timer runs, Update counts it down,
 * then plays the level's finishing effects and releases the player. GameOver, LevelComplete and
 * GamePause stop the game by setting Time.timeScale to 0, which Start sets back to 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
	public GameObject gameOver;

	public GameObject levelComplete;

	public GameObject pause;

	public GameObject controlSettings;

	public GameObject taskTimerPanel;

	public Text gameTotalTask_txt;

	public Text eachTaskTimer_txt;

	[HideInInspector]
	public bool istasktimerStart;

	/// <summary>
	/// Seconds left on the current task; at or below 0, TaskTimerShow picks a new duration.
	/// </summary>
	private float localtasktimer;

	private LevelManager levelManager;

	private SoundController soundController;

	public GameObject VehicleControlsPanel;

	public TweenPosition taskDesPanel;

	public Text msgTaskDoing;

	public GameObject crashedImg;

	public GameObject timesup;

	private Level lvl;

	private VehicleCamera vehicleCamera;

	private PlayerController playerController;
	
	private bool isGameOver;

	/// <summary>
	/// Static, so it outlives scene reloads; Start clears it only when the "isPlayerDieOnce" pref
	/// is 0.
	/// </summary>
	public static bool isPlayerDieOnce = false;

	/// <summary>
	/// Indexed by counterOfTaskDone for the message shown while a task timer runs.
	/// </summary>
	private string[] TaskDescriptionList = new string[]
	{
		"Hi,\n Whats your Destination",
		"Hi,\n Whats your Destination",
		"Hi,\n Car Suspension Start",
		"Hi,\n Car Oil Changing Start",
		"Hi,\n Car Engine Repair Start"
	};

	private string[] TaskDescriptionList2 = new string[]
	{
		"Pick the Customer From Bus Stop",
		"Drop the Customer to Destination Point",
		"Proceed to the Scissor Lift for Suspension Repair",
		"Proceed to the Oil Change Bay",
		"Proceed to the Engine Tuning Bay"
	};

	/// <summary>
	/// Starts at -1 so the first UIGameTotalTask call from Start lands on index 0.
	/// </summary>
	private int counterOfTaskDone = -1;

	public static bool isStarCollect;

	public static int RingCrossingCounter;

	public GameObject crashPopUp;

	public GameObject mainCam;

	public GameObject storeUI;
	
	public GameObject vehiclesBtn;
	
	private GameObject genPopUpObj;

	private void OnEnable ()
	{
		if (IntegrationManager.Instance != null) {
			IntegrationManager.Instance.UpdateAnalytics ("Ingame Screen");
		}
	}

	private void Awake ()
	{
		// Found in Awake so that Start's UIGameTotalTask call can already use levelManager.
		this.levelManager = UnityEngine.Object.FindObjectOfType<LevelManager> ();
		this.vehicleCamera = UnityEngine.Object.FindObjectOfType<VehicleCamera> ();
		this.lvl = UnityEngine.Object.FindObjectOfType<Level> ();
	}

	private void Start ()
	{
		// timeScale is global and stays 0 after a pause or end screen in the previous scene.
		Time.timeScale = 1;
		this.UIGameTotalTask ();
		this.soundController = UnityEngine.Object.FindObjectOfType<SoundController> ();
		if (this.soundController != null) {
			this.soundController.IngameMusicPlay ();
		}
		this.playerController = UnityEngine.Object.FindObjectOfType<PlayerController> ();
		if (PlayerPrefs.GetInt ("isPlayerDieOnce") == 0) {
			UIManager.isPlayerDieOnce = false;
		}
		UIManager.isStarCollect = false;
		UIManager.RingCrossingCounter = 0;
		UIController.LevelStar = 1;
		this.ControlsSettingsPopUp ();
	}

	private void ControlsSettingsPopUp ()
	{
		// A pref flag makes the controls popup show only the first time.
		if (PlayerPrefs.GetInt ("ControlsPopUpOnceShow", 0) == 0) {
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject> (this.controlSettings);
			gameObject.transform.SetParent (base.transform, false);
			gameObject.SetActive (true);
			PlayerPrefs.SetInt ("ControlsPopUpOnceShow", 1);
		}
	}

	private void Update ()
	{
		if (this.istasktimerStart) {
			this.localtasktimer -= Time.deltaTime;
			TimeSpan timeSpan = TimeSpan.FromSeconds ((double)this.localtasktimer);
			// For example, 7.4 s left shows "00h:00m:07s".
			this.eachTaskTimer_txt.text = string.Empty + string.Format ("{0:D2}h:{1:D2}m:{2:D2}s", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
			this.eachTaskTimer_txt.color = Color.green;
			// Re-issued every frame while the timer runs, which keeps the panel played forward.
			this.PopUpShow_TaskDesciptionPanel (1, this.TaskDescriptionList [this.counterOfTaskDone]);
			this.VehicleControlsPanel.SetActive (false);
			if (this.localtasktimer <= 0f) {
				// Turning off kinematic hands the player's rigidbody back to physics.
				UnityEngine.Object.FindObjectOfType<PlayerController> ().GetComponent<Rigidbody> ().isKinematic = false;
				if (this.levelManager.currlevel.SmokeParticleObj != null) {
					this.levelManager.CarColorChange ();
					this.levelManager.currlevel.SmokeParticleObj.gameObject.SetActive (true);
					UnityEngine.Object.Destroy (this.levelManager.currlevel.SmokeParticleObj, 7f);
					this.levelManager.currlevel.PaintDoorObj.enabled = true;
					this.levelManager.currlevel.PaintDoorObj.PlayForward ();
				}
				if (this.levelManager.currlevel.washingPanel != null && this.levelManager.currlevel.washingPanel.activeInHierarchy) {
					this.levelManager.currlevel.washingPanel.SetActive (false);
				}
				if (this.levelManager.currlevel.tweenLifter != null) {
					this.levelManager.currlevel.tweenLifter.enabled = true;
					this.levelManager.currlevel.tweenLifter.PlayReverse ();
				}
				if (UnityEngine.Object.FindObjectOfType<PlayerController> () != null) {
					// Detaches the player from any parent it was placed under.
					UnityEngine.Object.FindObjectOfType<PlayerController> ().transform.parent = null;
				}
				this.istasktimerStart = false;
				this.taskTimerPanel.SetActive (false);
				// Advances to the next task only after the timer has stopped.
				this.UIGameTotalTask ();
				this.PopUpShow_TaskDesciptionPanel (2, "Good Job!");
				this.VehicleControlsPanel.SetActive (true);
				if (this.soundController != null) {
					this.soundController.GreetingSound ();
				}
			}
		}
	}

	public void PopUpShow_TaskDesciptionPanel (int val, string des)
	{
		// 1 plays the panel tween forward; any other value plays it in reverse.
		if (val == 1) {
			this.taskDesPanel.enabled = true;
			this.taskDesPanel.PlayForward ();
			this.msgTaskDoing.text = des;
		} else {
			this.taskDesPanel.enabled = true;
			this.taskDesPanel.PlayReverse ();
			this.msgTaskDoing.text = des;
		}
	}

	public void TaskTimerShow ()
	{
		this.istasktimerStart = true;
		if (this.localtasktimer <= 0f) {
			// Random.Range with ints excludes the upper bound, so this gives 5 to 9 seconds; a
			// timer with time left keeps it.
			this.localtasktimer = (float)UnityEngine.Random.Range (5, 10);
		}
		print ("CounterOfTaskDone " + this.counterOfTaskDone);
		this.taskTimerPanel.SetActive (true);
	}

	public void SkipToContinueClick ()
	{
		// Needs more than 10 cash, so exactly 10 is refused. Zeroing the timer lets the next
		// Update finish the task.
		if (this.istasktimerStart && Constants.GetTotalCash() > 10) {
			this.localtasktimer = 0f;
			Constants.ConsumeTotalCash(10);
		} else {
			print ("popup show not enough cash");
		}
	}

	public void UIGameTotalTask ()
	{
		this.counterOfTaskDone++;
		// The message is read before the TotalNoTask check, so counterOfTaskDone has to stay
		// within the five entries.
		this.CurrentTaskMsg (this.TaskDescriptionList2 [this.counterOfTaskDone]);
		// For example, with TotalNoTask 2, the third call reaches 2 and switches to the final
		// destination.
		if (this.counterOfTaskDone == this.levelManager.currlevel.TotalNoTask) {
			this.levelManager.currlevel.DisableAllTask ();
			this.levelManager.currlevel.FinalDestinationPanel.SetActive (true);
			this.CurrentTaskMsg ("Take Customer To Its Destination");
		} else {
			this.levelManager.currlevel.AssignNextTask ();
		}
	}

	private void CurrentTaskMsg (string val)
	{
		print ("index = " + this.counterOfTaskDone);
		this.gameTotalTask_txt.text = string.Empty + val;
		this.gameTotalTask_txt.color = Color.white;
	}

	public void VideoPopUpDelay ()
	{
		Invoke ("WatchVideoPopUpShow", 4.0f);
	}

	public void WatchVideoPopUpShow ()
	{
		this.crashPopUp.SetActive (true);
		this.vehiclesBtn.SetActive (false);
	}

	public void DelayPopUpShow (string val, float timeVal)
	{
		// val names a method on this component, which is called after timeVal seconds.
		Invoke (val, timeVal);
	}

	private void InstantiatePopUp (GameObject obj)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject> (obj);
		gameObject.transform.SetParent (base.gameObject.transform, false);
	}

	public void GameOver ()
	{
		// Repeat calls are ignored, so the sound and camera switch happen once.
		if (!isGameOver) {
			isGameOver = true;
		} else {
			return;
		}
		Time.timeScale = 0f;
		this.gameOver.SetActive (true);
		if (this.soundController != null) {
			this.soundController.GameOverSound ();
		}
		this.vehicleCamera.CameraSwitch ();
		PlayerPrefs.SetInt ("isPlayerDieOnce", 0);
		UIManager.isPlayerDieOnce = true;
	}

	public void LevelComplete ()
	{
		Time.timeScale = 0f;
		this.levelComplete.SetActive (true);
		if (this.soundController != null) {
			this.soundController.LevelCompleteSound ();
		}
	}

	public void GamePause ()
	{
		// Mutes and pauses all audio; nothing here restores it.
		AudioListener.volume = 0f;
		AudioListener.pause = true;
		this.MainCamStatus (false);
		Time.timeScale = 0f;
		this.pause.SetActive (true);
		if (IntegrationManager.Instance != null) {
			IntegrationManager.Instance.ShowUnity_SkipableVideo ();
		}
	}

	public void MainCamStatus (bool val)
	{
		this.mainCam.SetActive (val);
	}
}
