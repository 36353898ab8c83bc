/*
 * When a level ends, orbits the camera around the player and then moves the game to the complete
 * or fail state. LevelComplete and LevelFail switch GameManager to CAMERAROTATION, halve the time
 * scale, disable PlayerController and record the outcome. Update then rotates around the player
 * until 170 degrees have accumulated, restores the time scale and acts on the outcome. Some
 * completions show a rate-us prompt instead of changing state.
 */
using UnityEngine;

public class GameOverManager : MonoBehaviour {


	// 0 - success, 1- fail
	private enum LevelState 
	{
		LEVELCOMPLETE, LEVELFAIL
	}
	
	private GameObject player;
	private Animator anim;
	private int rotationAngle = 150;
	float rotate;
	private bool isRotateCamera;
	LevelState state;
	// Use this for initialization
	void Start () 
	{
		anim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
		isRotateCamera = false;
		player = GameObject.FindWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(GameManager.Instance.GetCurrentGameState() == GameManager.GameState.CAMERAROTATION)
		{
			bool rotationComplete = false;

			// rotate accumulates the degrees turned; at 150 degrees per second under a 0.5 time
			// scale, 170 degrees takes about 2.3 real seconds.
			if(rotate < 170)
			{
				rotate += rotationAngle * Time.deltaTime;
				transform.RotateAround(player.transform.position, Vector3.up, Time.deltaTime * rotationAngle);
			}
			else 
			{
				// While the state stays CAMERAROTATION, this branch and the outcome handling below
				// run again on every frame.
				Time.timeScale = 1f;
				rotationComplete = true;
			}

			if(rotationComplete)
			{
				if(state == LevelState.LEVELCOMPLETE)
				{
					Variables.rateCount++;
					if(Variables.rateCount >= 3 && !UserPrefs.isRatesUS)
					{
						Invoke("RateUsConfirmation", 0.05f);
						// Reset to -1, so the next prompt needs four more completions, counting -1
						// up to 3.
						Variables.rateCount =-1;
		
					}
					else 
					{
						GameManager.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.LEVELCOMPLETE);
					}
				}
				else if(state == LevelState.LEVELFAIL)
				{
					Debug.LogError(Variables.levelFail);
					GameManager.Instance.ChangeState (GameManager.SoundState.NONE, GameManager.GameState.LEVELFAIL);
					Variables.levelFail = true;
					Debug.LogError(Variables.levelFail);

				}

			}

		}


	}

	void RateUsConfirmation()
	{
		Instantiate(Resources.Load("uGUIMenus/RateUsConfirmation"));
	}

	public void LevelComplete()
	{
		EventHandler hud = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();

		//hide levelDescriptionPanel
		if(hud.levelDescriptionPanel.alpha.Equals(1)) {
			hud.StopFading();
			hud.InstantHidePanel(hud.levelDescriptionPanel);
		}

		Camera.main.GetComponent<SmoothFollow>().enabled = false;
		GameManager.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.CAMERAROTATION);
		Time.timeScale = 0.5f;
		// Invoke uses scaled time, so at a 0.5 time scale the grab attack fires after about one
		// real second.
		Invoke("runGrabAttack", 0.5f);
		player.GetComponent<PlayerController>().enabled =false;
		GameManager.Instance.AddCoins(Constants.CHALLENGE_REWARD);
		state = LevelState.LEVELCOMPLETE;
	}

	public void LevelFail()
	{
		// Acts only during GAMEPLAY, so a second fail call, or a fail after completion, is
		// ignored.
		if(GameManager.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.CAMERAROTATION);
			anim.SetBool("Death", true);
			Time.timeScale = 0.5f;
			player.GetComponent<PlayerController>().enabled =false;
			state = LevelState.LEVELFAIL;
		}


	}

	void runGrabAttack()
	{
		player.GetComponent<PlayerController>().GrabAttack();
	}



}
