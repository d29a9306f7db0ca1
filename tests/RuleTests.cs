/*
 * Checks the game's rule classes through the helpers of the Play base class. Low-level tests call
 * Engine.Reset and build components directly: Prefab registers a factory with Resources and loads
 * it back, and Build fills a component's fields before it wakes. Scene tests start from ToMainMenu
 * or ToFlight and poll with Until, Screen and mGame. Static state lives on between tests: Seen.Log
 * is cleared before it is used, and AdSettings.Fill is put back in a finally block.
 */
using System;
using System.Text;
using CAnimationFramework.CAction;
using UnityEngine;
using Xunit;
using GoogleMobileAds.Common;

// The rules under the jobs: pools, track sections, achievements, multiplier, fuel, revives, actions, back key, ads.
public class RuleTests : Play
{
	// Notes the first letter of each section clone as it wakes, in order.
	class Seen : MonoBehaviour
	{
		/// <summary>
		/// Static, so every section clone writes to one log, which outlives each test and has to be
		/// cleared first.
		/// </summary>
		public static StringBuilder Log = new StringBuilder();
		void Awake() { Log.Append(name[0]); }
	}

	/// <summary>
	/// Registers a factory under pName and then loads through that same name, so the test holds the
	/// object that Resources.Load returns.
	/// </summary>
	static GameObject Prefab(string pName, params Type[] pComponents)
	{
		Resources.AddPrefab(pName, () => new GameObject(pName, pComponents));
		return Resources.Load<GameObject>(pName);
	}

	// A scene object whose component wakes only after pSet has filled its fields.
	static T Build<T>(Action<T> pSet) where T : Component
	{
		GameObject lObject = new GameObject(typeof(T).Name);
		// Deactivating the object before AddComponent holds back Awake until the SetActive(true)
		// call below; otherwise Awake would run on default fields.
		lObject.SetActive(false);
		T lComponent = lObject.AddComponent<T>();
		pSet(lComponent);
		lObject.SetActive(true);
		return lComponent;
	}

	#region Pools

	[Fact]
	public void PoolsHandOutUpToCapacityAndExpandOnlyWhenAllowed()
	{
		Engine.Reset();
		GameObject lPlain = Prefab("P", typeof(CPoolObject)), lOther = Prefab("Q", typeof(CPoolObject), typeof(Collider));
		// Capacity 2 with no expansion: two distinct objects come out and the third request gets
		// null.
		CHomoPoolHandler lHomo = Build<CHomoPoolHandler>(p => { p._PoolObjectPrefab = lPlain; p._PoolCapacity = 2; });
		Assert.NotSame(lHomo.GetPooledObject(), lHomo.GetPooledObject());
		Assert.Null(lHomo.GetPooledObject());

		// Only lOther carries a Collider, so each result reads as P or Q by that component.
		CHetroPoolHandler lHetro = Build<CHetroPoolHandler>(p => { p._PoolObjectPrefabs = new[] { lPlain, lOther }; p._PoolCapacity = 3; p._ExpandIfRequired = true; });
		string lKinds = "";
		for(int i = 0; i < 4; i++)
			lKinds += lHetro.GetPooledObject().GetComponent<Collider>() == null ? "P" : "Q";
		// Capacity 3 gives P, Q, P. The fourth request is allowed by _ExpandIfRequired, comes out
		// as Q and raises the capacity to 4.
		Assert.Equal("PQPQ", lKinds);
		Assert.Equal(4, lHetro._PoolCapacity);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void PoolContractsAfterRepeatedExcessReleasesOnlyWhenAllowed(bool pbContract)
	{
		Engine.Reset();
		GameObject lItem = Prefab("P", typeof(CPoolObject));
		// Capacity 2 with expansion on, so the third request below grows the pool to 3.
		CHomoPoolHandler lPool = Build<CHomoPoolHandler>(p => { p._PoolObjectPrefab = lItem; p._PoolCapacity = 2; p._ExpandIfRequired = true; p._ContractIfRequired = pbContract; });
		CPoolObject[] lOut = { lPool.GetPooledObject(), lPool.GetPooledObject(), lPool.GetPooledObject() };
		foreach(int i in new[] { 0, 2, 1 })
			lOut[i].State = ePoolObjectState.Free;
		for(int i = 0; i < 5; i++)	// the third object is freed again at the 3rd and 6th excess release
		{
			// Each round steps the engine first so the pool can look at the release before the
			// next take-and-free.
			Engine.Step();
			Assert.True(lOut[2] != null, "contracted too early");
			lPool.GetPooledObject().State = ePoolObjectState.Free;
		}
		Engine.Step();
		// With contraction on, the surplus object is destroyed and compares equal to null. Without
		// it the object stays and the capacity remains at 3.
		Assert.Equal(pbContract, lOut[2] == null);
		Assert.True(lOut[0] != null && lOut[1] != null);
		Assert.Equal(pbContract ? 2 : 3, lPool._PoolCapacity);
	}

	[Fact]
	public void CollectionPoolHandsOutOneObjectAtATime()
	{
		Engine.Reset();
		GameObject[] lKinds = { Prefab("C", typeof(CPoolObject)), Prefab("F", typeof(CPoolObject)) };
		// Two prefabs and capacity 2, yet only one object is out at a time: the second request
		// gets null until the first is freed.
		CCollectionPoolHandler lPool = Build<CCollectionPoolHandler>(p => { p._PoolObjectPrefabs = lKinds; p._PoolCapacity = 2; });
		CPoolObject lOut = lPool.GetPooledObject();
		Assert.NotNull(lOut);
		Assert.Null(lPool.GetPooledObject());
		lOut.State = ePoolObjectState.Free;
		Assert.NotNull(lPool.GetPooledObject());
	}

	[Fact]
	public void CollectedPickUpIsPlacedAgainOnALaterSection()
	{
		// A fixed seed makes the pick-up placement repeat from run to run.
		UnityEngine.Random.InitState(1);
		ToFlight();
		Transform lJet = GameObject.Find("Player").transform;
		CPoolObject lTaken = Array.Find(GameObject.Find("CoinPool").GetComponentsInChildren<CPoolObject>(), o => o.State == ePoolObjectState.Active);
		float lfZ = lTaken.transform.position.z;
		// The jet must first pass the chosen coin by 5 units before its reuse is checked.
		Until(() => lJet.position.z > lfZ + 5f);
		// The same pool object has to come back as active at a larger z, which shows it was placed
		// on a section further along.
		Until(() => lTaken.State == ePoolObjectState.Active && lTaken.transform.position.z > lfZ, 1000);
	}

	#endregion

	#region Track sections

	// Three tutorial sections T, then nine of the type under test over A, B, C, which hands on to Z.
	[Theory]
	[InlineData(ePathSectionGenerationType.Generate_Sequential_Continious, "^(ABC){3}$")]
	[InlineData(ePathSectionGenerationType.Generate_Sequential_Once, "^ABCZ{6}$")]
	[InlineData(ePathSectionGenerationType.Generate_Shuffle_Continious, @"^(([ABC])(?!\2)([ABC])(?!\2|\3)[ABC])\1\1$")]
	[InlineData(ePathSectionGenerationType.Generate_Shuffle_Once, @"^([ABC])(?!\1)([ABC])(?!\1|\2)[ABC]Z{6}$")]
	[InlineData(ePathSectionGenerationType.Generate_Random_Continious, @"^(?=.*(.)\1)[ABC]{9}$")]
	[InlineData(ePathSectionGenerationType.Generate_Random_Once, "^[ABC]Z{8}$")]
	public void PathSectionsFollowTheirGenerationType(ePathSectionGenerationType peType, string pExpected)
	{
		Engine.Reset();
		Seen.Log.Clear();
		GameObject Section(string pName)
		{
			GameObject lPrefab = Prefab(pName, typeof(PathComponent), typeof(Seen));
			// An empty placeholder set means no section places anything, so only the sections
			// themselves show up in the log.
			lPrefab.GetComponent<PathComponent>()._PlaceHolderSet = new PlaceHolderSet[0];
			return lPrefab;
		}
		Transform lTarget = new GameObject("Target").transform;
		Build<PathManager>(m =>
		{
			m._TargetGameObject = lTarget;
			m._PathType = new[]
			{
				new PathType { _PathTypeName = "Tutorial", _GenrationType = ePathSectionGenerationType.Generate_Sequential_Continious, _Paths = new[] { Section("T") } },
				new PathType { _PathTypeName = "Default", _GenrationType = peType, _NextPathName = "After", _Paths = new[] { Section("A"), Section("B"), Section("C") } },
				new PathType { _PathTypeName = "After", _GenrationType = ePathSectionGenerationType.Generate_Sequential_Continious, _Paths = new[] { Section("Z") } }
			};
		});
		for(int i = 0; i <= 9; i++)
		{
			// Each of the ten rounds moves the target forward by a fixed step and runs one engine
			// step.
			lTarget.position = new Vector3(0f, 0f, 148.8f * i + 1f);
			Engine.Step();
		}
		Assert.StartsWith("TTT", Seen.Log.ToString());
		// The first three letters are the tutorial ones. The Shuffle_Continious pattern takes one
		// permutation such as BCA and needs it twice more (BCABCABCA). The Random_Continious
		// lookahead needs some letter to repeat back to back.
		Assert.Matches(pExpected, Seen.Log.ToString().Substring(3));
	}

	#endregion

	#region Achievements

	[Fact]
	public void AchievementObserverKeepsProgressResetsOnDisapprovalAndUnlocksWhenMet()
	{
		const string lJson = "{\"AchievementId\":\"ID_X\",\"AchievementName\":\"X\",\"Description\":\"d\",\"AcceptanceConditions\":[\"int_Coins_Greater_0_3\",\"float_Dist_Greater_0_2\"],"
			+ "\"DisapproveConditions\":[\"int_Crash_Greater_0_1\"],\"Completed\":false}";
		// The condition strings carry their progress in the fourth field, as the replacements
		// below show: after Coins 2, "int_Coins_Greater_0_3" is stored as "int_Coins_Greater_2_3".
		AchievementObserver lObserver = new AchievementObserver(new JSONObject(lJson));
		lObserver.UpdateAchievement("Coins", 2);
		lObserver.UpdateAchievement("Dist", 2f);
		Assert.False(lObserver.IsCompleted());
		Assert.Equal(lJson.Replace("0_3", "2_3").Replace("0_2", "2_2"), lObserver.getAchievementData().ToString());

		// Coins would reach 3, but the Crash disapproval that follows puts every condition back to
		// 0, so the JSON matches the original again.
		lObserver.UpdateAchievement("Coins", 1);
		lObserver.UpdateAchievement("Crash", 1);
		Assert.False(lObserver.IsCompleted());
		Assert.Equal(lJson, lObserver.getAchievementData().ToString());
		// The unlock is stored in PlayerPrefs under the achievement name, so 0 here means it was
		// not unlocked.
		Assert.Equal(0, PlayerPrefs.GetInt("X"));

		// Coins reach 3 against a target of 3 and Dist reaches 2 against 2, so Greater is met once
		// progress reaches its target.
		lObserver.UpdateAchievement("Coins", 3);
		lObserver.UpdateAchievement("Dist", 2f);
		Assert.True(lObserver.IsCompleted());
		Assert.Equal(1, PlayerPrefs.GetInt("X"));
		Assert.EndsWith("\"Completed\":true}", lObserver.getAchievementData().ToString());

		// With Equal, Coins 4 overshoots the target of 3; adding -1 brings it back to 3 and
		// completes it. Dist_Less_0_1 is met from the start, because 0 is below 1.
		lObserver = new AchievementObserver(new JSONObject(lJson.Replace("Coins_Greater", "Coins_Equal").Replace("Dist_Greater_0_2", "Dist_Less_0_1")));
		lObserver.UpdateAchievement("Coins", 4);
		Assert.False(lObserver.IsCompleted());
		lObserver.UpdateAchievement("Coins", -1);
		Assert.True(lObserver.IsCompleted());
	}

	[Fact]
	public void AchievementUnlocksOnlyOnce()
	{
		ToMainMenu();
		void Crash()
		{
			AchievementsHandler.Instance.OnAchievementUpdate("Crash", 1);
			AchievementsHandler.Instance.CheckAllAchievementsComplete();
		}
		Crash();
		// The first crash reports BEGINNER at 100 through Social under the ACHIEVEMENT_ prefix and
		// shows its name in a toast.
		Assert.Equal(100, Social.Progress["ACHIEVEMENT_ID_BEGINNER"]);
		Assert.Equal("BEGINNER", Screen("ToastMessage").GetComponent<ToastMessage>()._InfoText.text);
		Social.Progress.Clear();
		Crash();
		AchievementsHandler.Instance.LoadData();	// the definitions again, not completed
		Crash();
		// Even after LoadData, nothing is reported again, so the once-only rule rests on state
		// that LoadData leaves alone. The single toast confirms this.
		Assert.Empty(Social.Progress);
		Assert.Single(UICanvasHandler.Instance.GetComponentsInChildren<ToastMessage>(true));
	}

	#endregion

	#region Flight

	[Fact]
	public void MultiplierStepsTo6XAndCoinsCountOneAfterItRunsOut()
	{
		ToFlight();
		CollectionHandler lHandler = GameObject.Find("CollectionHandler").GetComponent<CollectionHandler>();
		int Collect(eCollectionType peType)
		{
			int liCoins = PlayerPrefs.GetInt("Coins");
			lHandler._eCollectionType = peType;
			lHandler.CollectionCollected();
			return PlayerPrefs.GetInt("Coins") - liCoins;
		}
		// Each multiplier pick-up raises the value by one from 2, and the sixth pick-up stays
		// capped at 6.
		foreach(float lfValue in new[] { 2f, 3f, 4f, 5f, 6f, 6f })
		{
			Collect(eCollectionType.COLLECTION_COIN_MULTIPLIER);
			Assert.Equal(lfValue, GameVariable._fMultiplierValue);
		}
		// While the multiplier is on, one coin pays the multiplier value, 6 here, and it pays 1
		// once the multiplier has run out.
		Assert.Equal(6, Collect(eCollectionType.COLLECTION_COIN));
		Until(() => !GameVariable._IsMultiplierOn, 1000);
		Assert.Equal(eJetState.JET_STATE_FLYING, GameVariable._eJetState);
		Assert.Equal(1, Collect(eCollectionType.COLLECTION_COIN));
	}

	[Fact]
	public void FuelBarWarnsBelowThreeTenthsAndRunsOutAtZero()
	{
		ToFlight();
		FuelBar lFuel = Screen("GamePlayUI").GetComponentInChildren<FuelBar>();
		bool Warning()
		{
			// Two frames let the blink and low-fuel animations show before their alpha is read.
			mGame.Frames(2);
			return lFuel._BlinkAnimation.GetComponent<UnityEngine.UI.Image>().color.a > 0f && lFuel._LowFuelAnimation._LowFuelText.color.a > 0f;
		}
		lFuel.SetProgress(60f);
		Assert.False(Warning());
		// Read as cumulative use, 60 and then 11 make 71, leaving 0.29 of the bar, which is below
		// three tenths.
		lFuel.SetProgress(11f);
		Assert.True(Warning());
		Assert.Equal("", lFuel._LowFuelAnimation._FuelText.text);
		lFuel.ResetProgress();
		Assert.False(Warning());
		Assert.Equal("FUEL", lFuel._LowFuelAnimation._FuelText.text);
		Assert.Equal(eJetState.JET_STATE_FLYING, GameVariable._eJetState);
		// After ResetProgress a use of 100 empties the bar and puts the jet out of fuel.
		lFuel.SetProgress(100f);
		Assert.Equal(eJetState.JET_STATE_OUT_OF_FUEL, GameVariable._eJetState);
		Assert.Equal(0f, lFuel._FuelImage.fillAmount);
	}

	[Fact]
	public void ThirdCrashGoesStraightToGameOver()
	{
		ToFlight();
		for(int i = 0; i < 2; i++)
		{
			GameVariable._eJetState = eJetState.JET_STATE_COLLIDE;
			Until(() => Screen("ReviveScreen") != null);
			// The wait lets the revive screen finish entering; buttons tapped while a screen
			// enters are ignored.
			mGame.Frames(10);
			mGame.Tap("Yes");
			Until(() => GameVariable._eJetState == eJetState.JET_STATE_FLYING);
		}
		// The third collision gets no revive offer and goes on to game over.
		GameVariable._eJetState = eJetState.JET_STATE_COLLIDE;
		Until(() => GameVariable._eGameState == eGameState.GAME_STATE_OVER);
		Until(() => Screen("GameOver") != null);
		Assert.Empty(UICanvasHandler.Instance.GetComponentsInChildren<ReviveScreen>(true));
		Assert.Equal(40, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void BackKeyGoesToTheTopScreenOnly()
	{
		ToFlight();
		mGame.Key(KeyCode.Escape);
		Until(() => Screen("Pause") != null);
		// Pause must finish entering before the second Escape will count.
		mGame.Frames(10);
		mGame.Key(KeyCode.Escape);
		Until(() => Screen("CountDownScreen") != null);
		// The second Escape leaves through the countdown back to flying and removes Pause, rather
		// than acting on the screen below it.
		Until(() => GameVariable._eJetState == eJetState.JET_STATE_FLYING);
		Assert.Empty(UICanvasHandler.Instance.GetComponentsInChildren<Pause>(true));
	}

	[Fact]
	public void ButtonsAreIgnoredWhileTheScreenEntersOrLeaves()
	{
		Until(() => Screen("MainMenu") != null);
		// Tapped at once while the main menu is still entering, so nothing opens.
		mGame.Tap("Settings");
		mGame.Frames(20);
		Assert.Null(Screen("Settings"));
		mGame.Tap("Settings");
		// Play is tapped while the menu is leaving for Settings, so it is ignored and GameLoading
		// never appears.
		mGame.Tap("Play");
		Until(() => Screen("Settings") != null);
		Assert.Null(Screen("GameLoading"));
	}

	#endregion

	[Fact]
	public void ActionSetsRunSequencesSpawnsAndEasesOnFramesEvenWhenTimeStands()
	{
		Engine.Reset();
		// Time stands still, yet the actions below still advance, because they step on frames.
		Time.timeScale = 0f;
		string lDone = "";
		Transform[] lT = new Transform[6];
		for(int i = 0; i < lT.Length; i++)
			lT[i] = new GameObject("T" + i).transform;
		CActionSet Run(CAction pAction, string pName)
		{
			CActionSet lSet = CActionSet.CreateWithMainAction(pAction, () => lDone += pName);
			CSharedActionsHandler.Instance.RunActionSet(lSet);
			return lSet;
		}
		CAction Move(int i, float pfTime) { return CMoveBy.Move(lT[i], new Vector3(1f, 0f, 0f), pfTime); }
		Run(CSequence.SequenceWithActions(Move(0, 1f), Move(1, 1f)), "S");
		Run(CSpawnAction.SpawnWithActions(Move(2, 1f), Move(3, 2f)), "P");
		Run(CEaseWRTCurve.EaseWith(Move(4, 1f), new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 0.9f), new Keyframe(1f, 1f))), "E");
		CActionSet lStopped = Run(Move(5, 1f), "X");
		void After(int piFrames, params float[] pX)
		{
			mGame.Frames(piFrames);
			for(int i = 0; i < pX.Length; i++)
				Assert.Equal(pX[i], lT[i].position.x, 2);
		}
		// Fifteen frames are half of a one-second move here. The sequence is halfway through its
		// first move, the two-second spawn member is at 0.25, and the curve maps the halfway point
		// to 0.9.
		After(15, 0.5f, 0f, 0.5f, 0.25f, 0.9f, 0.5f);
		// A stopped set stays where it is and never calls its completion callback.
		CSharedActionsHandler.Instance.StopActionSet(lStopped);
		After(30, 1f, 0.5f, 1f, 0.75f, 1f, 0.5f);
		Assert.Equal("E", lDone);
		After(16, 1f, 1f, 1f, 1f, 1f, 0.5f);
		// The sequence and the spawn both end on the same frame, and their callbacks run in the
		// order the sets were started, after E.
		Assert.Equal("ESP", lDone);
	}

	[Fact]
	public void FreeCoinsWithNoVideoReadySaysSoAndPaysNothing()
	{
		// With no ad fill, Free Coins can only show the not-ready popup.
		AdSettings.Fill = false;
		try
		{
			ToMainMenu();
			int liCoins = PlayerPrefs.GetInt("Coins");
			mGame.Tap("FreeCoins");
			Assert.Equal("Video is not ready yet.\nPlease try again later.", Screen("InfoPopUp").GetComponent<InfoPopUp>()._InfoText.text);
			// The wait gives any late reward time to arrive before the balance is compared.
			mGame.Frames(90);
			Assert.Equal(liCoins, PlayerPrefs.GetInt("Coins"));
		}
		finally
		{
			AdSettings.Fill = true;
		}
	}
}
