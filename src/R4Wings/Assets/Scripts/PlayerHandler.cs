/*
 * Moves the jet each physics step according to the shared GameVariable._eJetState, sets the score
 * from distance flown, and steers sideways from touch or mouse input. An obstacle hit or an empty
 * tank leads to CheckForReviveOption. That method either ends the game, or sets the state to none
 * and opens the revive screen, after which OnReviveSucceed or OnReviveFailed continues. After a
 * revive, Blink gives a period during which obstacle collisions are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerHandler : MonoBehaviour, GamePlayInterface
{	
	private float mfPlayerPosY = 2.0f;
	
	[HideInInspector]
	public float _SideWaySpeed = 1.0f;		
	public float _ForwardSpeed = 50.0f;
	
	Vector3 _MoveDirection = new Vector3(0, 0, 0);
	
	public GameObject _GoJetExplosion;
	public GameObject _GoJetModel;
	public GameObject _JetExhaust;
	
	GamePlayHandler mGamePlayHandler;
	
	int miFuelMileage;
	int miReviveCount;
	
	bool mbCollision;
	
	eJetState meJetState;
	
	bool mIsBlinking;
	Collider mCollider;
	
	bool mIsPause;
	
	public void Initialize(GamePlayHandler handler)
	{
		mGamePlayHandler = handler;
	}
	
	// Use this for initialization
	void Start ()
	{
		// PlayerPrefs.GetInt returns 0 when the key is absent, which means no revives.
		miReviveCount = PlayerPrefs.GetInt ("MaxReviveCount");
		
		transform.position = new Vector3(0, mfPlayerPosY, 0);
		_MoveDirection.z = _ForwardSpeed;
		_GoJetModel.SetActive(false);
		miFuelMileage = 20;
		// With the default forward speed of 50, the sideways limit is 15.
		_SideWaySpeed = _ForwardSpeed * 0.3f;
		mbCollision = false;
		
		mCollider = gameObject.GetComponent<Collider>();
		
		mIsPause = false;
	}
	
	void FixedUpdate()
	{
		switch(GameVariable._eJetState)
		{
			case eJetState.JET_STATE_NONE:
				break;
			
			case eJetState.JET_STATE_STATIC:
				if(_JetExhaust.activeInHierarchy)
				{
					_JetExhaust.SetActive(false);
					mGamePlayHandler._CameraHandler.setEnableParticle(false);
				}
				break;
				
			case eJetState.JET_STATE_COLLIDE:
				// The COLLIDE and OUT_OF_FUEL branches run once per event, because
				// CheckForReviveOption moves the state to none, either directly or through
				// SetGameOver.
				if(_GoJetModel.activeInHierarchy)
				{
					_GoJetModel.SetActive(false);
					mGamePlayHandler._CameraHandler.setEnableParticle(false);
				}
				CMusicPlayer.Instance.Pause();
				CheckForReviveOption();
				break;
		
			case eJetState.JET_STATE_FLYING:
				if(!_GoJetModel.activeInHierarchy)
				{
					_GoJetModel.SetActive(true);
					mGamePlayHandler._CameraHandler.setEnableParticle(true);
				}
				if(!_JetExhaust.activeInHierarchy)
				{
					_JetExhaust.SetActive(true);
					mGamePlayHandler._CameraHandler.setEnableParticle(true);
				}
				// Inside FixedUpdate, Time.deltaTime is the fixed step, so the jet travels forward
				// _ForwardSpeed units per second.
				transform.Translate(_MoveDirection * Time.deltaTime,Space.World);
			
				CRegister._ScoreHandler.Score = (int)_GoJetModel.gameObject.transform.position.z;
				
				//Controlls according to plarforim
				SetControlAccordingPlatform();
			
				UpdateUIInfo();
				break;
			
			case eJetState.JET_STATE_OUT_OF_FUEL:
				if(_JetExhaust.activeInHierarchy)
				{
					_JetExhaust.SetActive(false);
					mGamePlayHandler._CameraHandler.setEnableParticle(false);
				}
				CMusicPlayer.Instance.Pause();
				CheckForReviveOption();
				break;
		}
	}
	
	void UpdateUIInfo() {
		
		GameObject _goGamePlayUI = UICanvasHandler.Instance.GetActiveCanvasByName("GamePlayUI");
        if (_goGamePlayUI != null)
		{
			_goGamePlayUI.GetComponent<GamePlayUI>().setCurrentScore((int)CRegister._ScoreHandler.Score);
			// From a score of 430 on, the health bar receives 1 / miFuelMileage each physics step,
			// which is 0.05 with the value set in Start.
			if (CRegister._ScoreHandler.Score >= 430f) {
				_goGamePlayUI.GetComponent<GamePlayUI>().setHealthBar(1.0f / miFuelMileage);
			}
		}
	}
	
	#region Revive
	
	private void CheckForReviveOption()
	{
		if (miReviveCount <= 0)
		{
			miReviveCount = 0;
			SetGameOver();
		} 
		else
		{
			// Saving the state lets OnReviveFailed restore it, so SetGameOver can still tell
			// running out of fuel (no explosion) apart from a crash.
			meJetState = GameVariable._eJetState;
			GameVariable._eJetState = eJetState.JET_STATE_NONE;
			
			GameObject _goGamePlayUI = UICanvasHandler.Instance.GetActiveCanvasByName("GamePlayUI");
			if (_goGamePlayUI != null)
			{
				_goGamePlayUI.GetComponent<GamePlayUI>().SetUIVisible(false);
				_goGamePlayUI.GetComponent<GamePlayUI>()._FuelBar.GetComponent<FuelBar>().ResetWarning();
			}
			
			mGamePlayHandler._CollectionHandler.ResetMultiplierType();	// revive -> 캐리비언 제거
			
			ShowReviveOption ();
		}
	}
	
	private void ShowReviveOption()
	{
		GameVariable._IsPopUp = true;
		GameVariable._eGameState = eGameState.GAME_STATE_PAUSE;
		
		UICanvasHandler.Instance.LoadScreen("ReviveScreen", null, true);
	}
	
	public void OnReviveSucceed()
	{
		AchievementsHandler.Instance.OnAchievementUpdate("Revive", 1);
		AchievementsHandler.Instance.CheckAllAchievementsComplete();
		
		mbCollision = false;
		
		CMusicPlayer.Instance.Resume();
			
		// The count drops only on a successful revive. At 0, the next collision or empty tank goes
		// straight to game over.
		miReviveCount--;
		
		meJetState = eJetState.JET_STATE_NONE;
		
		GameObject _goGamePlayUI = UICanvasHandler.Instance.GetActiveCanvasByName("GamePlayUI");
		if (_goGamePlayUI != null)
		{
			_goGamePlayUI.GetComponent<GamePlayUI>()._FuelBar.GetComponent<FuelBar>().ResetProgress ();
			_goGamePlayUI.GetComponent<GamePlayUI>().SetUIVisible(true);
		}
		
		// Runs 60 on/off cycles, each wait lasting the deltaTime at the moment of this call.
		// Obstacle collisions are ignored while the cycles run.
		StartCoroutine(Blink (60, Time.deltaTime, Time.deltaTime));
		
		GameVariable._eGameState = eGameState.GAME_STATE_PLAY;
		// Setting FLYING makes FixedUpdate resume movement, scoring and steering.
		GameVariable._eJetState = eJetState.JET_STATE_FLYING;
	}
	
	public void OnReviveFailed()
	{
		GameVariable._eJetState = meJetState;
		
		SetGameOver();
	}
	
	#endregion
	
	#region Game Over
	
	void SetGameOver()
	{
		GameVariable._eGameState = eGameState.GAME_STATE_OVER;
		
		AchievementsHandler.Instance.OnAchievementUpdate("Crash", 1);
		AchievementsHandler.Instance.CheckAllAchievementsComplete();
		
		CMusicPlayer.Instance.Pause();
		
		Debug.Log(GameVariable._eJetState);
		
		// The explosion and crash sound play only when the game did not end from an empty tank.
		// The effect object removes itself after 10 seconds.
		if(GameVariable._eJetState != eJetState.JET_STATE_OUT_OF_FUEL)
		{
			CEffectsPlayer.Instance.Play(Common.SFX_Jet_Crash, 1f);
			GameObject generateJetEmplode = Instantiate(_GoJetExplosion,new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
			Destroy (generateJetEmplode, 10.0f);
		}
	
		GameVariable._eJetState = eJetState.JET_STATE_NONE;
		
		GameObject _goGamePlayUI = UICanvasHandler.Instance.GetActiveCanvasByName("GamePlayUI");
        if (_goGamePlayUI != null)
		{
			_goGamePlayUI.GetComponent<GamePlayUI>().SetUIVisible(false);
		}
		mGamePlayHandler._CollectionHandler.ResetMultiplierType();	// revive -> 캐리비언 제거
		
		// Invoke finds the method by name, so renaming LoadGameOver breaks this delayed call.
		Invoke ("LoadGameOver", 1.0f);
	}
	
	void LoadGameOver()
	{
		int nScore = (int)CRegister._ScoreHandler.Score;
		
		//send score
		CSocialHandler.Instance.ReportScore(nScore, "YOUR_LEADERBOARD_ID", null);
		
		GameObject _goGamePlayUI = UICanvasHandler.Instance.GetActiveCanvasByName("GamePlayUI");
        if (_goGamePlayUI != null)
		{
			_goGamePlayUI.GetComponent<GamePlayUI>().OnGameOver();
		}
	}
	
	#endregion
	
	void SetPlayerRotaion(float val)
	{		
		// val runs from -1 to 1. At 1 the target is 15 degrees of yaw and -30 degrees of roll on
		// z.
		float pitchRot = val * 30.0f;
		float yawRot = val * 15.0f;
		
		Quaternion target =  Quaternion.Euler(0, yawRot, -pitchRot);
		
		// A Slerp factor of 2 × deltaTime moves only part of the way each step, so the jet eases
		// toward the target.
		transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * 2);
	}
	
	public void SetControlls()
	{
		if(Input.GetMouseButton(0))
		{
			Vector3 lPosition = Input.mousePosition;
				
			// Holding the right half of the screen steers right and the left half steers left; a
			// press exactly at the middle changes nothing.
			if(lPosition.x > Screen.width/2)
			{
				SetPlayerRotaion(1);
				// The limit is checked before adding, so x can pass _SideWaySpeed by up to one
				// step: with 15 and a 0.02 step, up to 0.3.
				if(_MoveDirection.x < _SideWaySpeed)
					_MoveDirection.x += _SideWaySpeed * Time.deltaTime;
			}
			else if(Input.mousePosition.x < Screen.width/2)
			{				
				SetPlayerRotaion(-1);
				if(_MoveDirection.x > (-_SideWaySpeed))
					_MoveDirection.x -= _SideWaySpeed * Time.deltaTime;
			}
		}
		else
		{	
			// Without input, the roll follows the current drift and x moves back toward zero by
			// one step per call.
			SetPlayerRotaion(-_MoveDirection.x/_SideWaySpeed);
			if(_MoveDirection.x > 0)
			{
				_MoveDirection.x -= _SideWaySpeed * Time.deltaTime;
			}
			else if(_MoveDirection.x < 0)
			{
				_MoveDirection.x += _SideWaySpeed * Time.deltaTime;
			}
			else
			{
				_MoveDirection.x = 0;
			}
		}
	}
	
	private void EditorControl()
	{
		// Same steering as SetControlls, driven by the arrow keys.
		if(Input.GetKey(KeyCode.RightArrow))
		{
			SetPlayerRotaion(1);
			if(_MoveDirection.x < _SideWaySpeed) 
				_MoveDirection.x += _SideWaySpeed * Time.deltaTime;
		}
		else if(Input.GetKey(KeyCode.LeftArrow))
		{
			SetPlayerRotaion(-1);
			if(_MoveDirection.x > (- _SideWaySpeed))
				_MoveDirection.x -= _SideWaySpeed * Time.deltaTime;
		}
		else
		{	
			SetPlayerRotaion(-_MoveDirection.x/_SideWaySpeed);
			if(_MoveDirection.x > 0)
			{
				_MoveDirection.x -= _SideWaySpeed * Time.deltaTime;
			}
			else if(_MoveDirection.x < 0)
			{
				_MoveDirection.x += _SideWaySpeed * Time.deltaTime;
			}
			else
			{
				_MoveDirection.x = 0;
			}
		}
	}
	
	private void SetControlAccordingPlatform()
    {
        SetControlls();
    }
    
	#region Player's Collision
	
	 void OnCollisionEnter(Collision collision) {
        Debug.Log(collision.gameObject.name);
        if (collision.gameObject.tag == "Obstacle") {
			
			if(mIsBlinking)
			{
				// Physics.IgnoreCollision stays in effect for that collider pair after blinking
				// ends.
				Physics.IgnoreCollision (collision.collider, mCollider);
			}
			else if(!mbCollision)
			{
				// mbCollision latches, so only the first hit per life sets COLLIDE.
				// OnReviveSucceed clears it.
				mbCollision = true;
				GameVariable._eJetState = eJetState.JET_STATE_COLLIDE;
			}
		}
    }
	
	void OnCollisionStay(Collision collision) {
		if (collision.gameObject.tag == "Obstacle") {
			if(mIsBlinking)
			{
				Physics.IgnoreCollision (collision.collider, mCollider);
			}
		}
    }
    
 	IEnumerator Blink (int nTimes, float timeOn, float timeOff)
	{
		mIsBlinking = true;
		while (nTimes > 0)
		{
			//immagini abilitate
			_GoJetModel.SetActive(true);
			
			yield return new WaitForSeconds(timeOn);
			
			_GoJetModel.SetActive(false);
			
			yield return new WaitForSeconds(timeOff);
			
			nTimes --;
		}
		//rimango con le immagini abilitate
		_GoJetModel.SetActive(true);
		// Ends with the model visible, and obstacles not already ignored count as collisions
		// again.
		mIsBlinking = false;
 	}
 	
 	#endregion
 	
	void OnApplicationPause(bool Pause) {
        
        if (Pause) {
            eJetState currentState = GameVariable._eJetState;
            switch (currentState) {
	            case eJetState.JET_STATE_NONE:
	                break;
	                
	            case eJetState.JET_STATE_STATIC:
	                break;
	
	            case eJetState.JET_STATE_COLLIDE:
	                break;
	
	            // Only a flying jet reacts to the app pausing. STATIC stops movement and hides the
	            // exhaust, and the Pause screen opens.
	            case eJetState.JET_STATE_FLYING:
					GameVariable._eJetState = eJetState.JET_STATE_STATIC;
					UICanvasHandler.Instance.LoadScreen("Pause", null, true);
					GameObject _goGamePlayUI = UICanvasHandler.Instance.GetActiveCanvasByName("GamePlayUI");
			        if (_goGamePlayUI != null)
					{
						_goGamePlayUI.GetComponent<GamePlayUI>().SetUIVisible(false);
					}
	                break;
	
	            case eJetState.JET_STATE_OUT_OF_FUEL:
	                break;
            }
        }
     }
}
