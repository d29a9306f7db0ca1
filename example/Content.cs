// The content that the Unity editor's scenes and prefabs would hold, built in code with the plainest objects
// that the game's scripts need.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Registers a builder delegate with Resources or SceneManager for each prefab, screen and scene
/// instead of a ready object. Every object hierarchy is put together inside those delegates.
/// </summary>
public static class Content
{
	/// <summary>
	/// Also used as the key of the first AddScene, so that scene's callback is tied to this name.
	/// </summary>
	public const string FirstScene = "LoadingScene";

	/// <summary>
	/// Every prefab and screen builder is registered before any scene is added. A scene callback
	/// that loads "GamePlayHandler" or opens "LoadingScreen" therefore finds its builder
	/// registered.
	/// </summary>
	public static void Register()
	{
		RegisterGamePrefabs();
		RegisterUIPrefabs();
		RegisterScreens();

		SceneManager.AddScene(FirstScene, () => UICanvasHandler.Instance.LoadScreen("LoadingScreen"));
		// The menu scene's callback creates nothing.
		SceneManager.AddScene("MenuScene", () => { });
		SceneManager.AddScene("GameScene", () =>
		{
			// ScoreHandler exists only as a component on this object, and the reference to it is
			// not kept.
			new GameObject("ScoreHandler", typeof(ScoreHandler));
			// GameHandler is given the GamePlayHandler prefab returned by Resources.Load, not an
			// object placed in the scene.
			new GameObject("GameHandler", typeof(GameHandler)).GetComponent<GameHandler>()._GamePlayHandler = Resources.Load<GameObject>("GamePlayHandler");
		});
	}

	#region Helpers

	/// <summary>
	/// With a null parent the object stays at the root. SetParent with worldPositionStays false
	/// keeps the local position and scale as they are, relative to the new parent.
	/// </summary>
	static GameObject Node(string pName, Transform pParent, params Type[] pComponents)
	{
		GameObject lObject = new GameObject(pName, pComponents);
		if(pParent != null)
			lObject.transform.SetParent(pParent, false);
		return lObject;
	}

	/// <summary>
	/// RectTransform goes first so that it takes the place of the plain Transform before any UI
	/// component is added. For example, UI("X", p, typeof(Image)) passes [RectTransform, Image].
	/// </summary>
	static GameObject UI(string pName, Transform pParent, params Type[] pComponents)
	{
		Type[] lComponents = new Type[pComponents.Length + 1];
		lComponents[0] = typeof(RectTransform);
		pComponents.CopyTo(lComponents, 1);
		return Node(pName, pParent, lComponents);
	}

	/// <summary>
	/// Text is prepended here and RectTransform in UI. Label(n, p, s, typeof(GUIItem)) therefore
	/// builds [RectTransform, Text, GUIItem].
	/// </summary>
	static Text Label(string pName, Transform pParent, string pText, params Type[] pComponents)
	{
		Type[] lComponents = new Type[pComponents.Length + 1];
		lComponents[0] = typeof(Text);
		pComponents.CopyTo(lComponents, 1);
		Text lText = UI(pName, pParent, lComponents).GetComponent<Text>();
		lText.text = pText;
		return lText;
	}

	static T Item<T>(string pName, Transform pParent, bool pbAnimateOnInit = true) where T : GUIItem
	{
		// Image is added before T, so GUIItem.GetColor and SetColor find a Graphic on the same
		// object. _AnimateOnInit is set after the components are added.
		T lItem = UI(pName, pParent, typeof(Image), typeof(T)).GetComponent<T>();
		lItem._AnimateOnInit = pbAnimateOnInit;
		return lItem;
	}

	static GUIItemButton Button(string pName, Transform pParent)
	{
		// The child label's text is the button's own name, so the name serves as both the caption
		// and the button GUIItemButton passes to its screen.
		GUIItemButton lButton = UI(pName, pParent, typeof(Button), typeof(Image), typeof(GUIItemButton)).GetComponent<GUIItemButton>();
		Label("Label", lButton.transform, pName);
		return lButton;
	}

	/// <summary>
	/// The created buttons are not returned. They exist only as named children of pParent.
	/// </summary>
	static void Buttons(Transform pParent, params string[] pNames)
	{
		foreach(string lName in pNames)
			Button(lName, pParent);
	}

	/// <summary>
	/// Registers the screen under "Screens/" + pName. The builder creates a parentless root
	/// carrying T, then hands both T and the root transform to pBuild to fill in the children.
	/// </summary>
	static void Screen<T>(string pName, Action<T, Transform> pBuild) where T : GUIItemsManager
	{
		Resources.AddPrefab("Screens/" + pName, () =>
		{
			GameObject lScreen = UI(pName, null, typeof(T));
			pBuild(lScreen.GetComponent<T>(), lScreen.transform);
			return lScreen;
		});
	}

	/// <summary>
	/// The object is named after the enum value and sits at a fixed height of 2. X is the side
	/// offset and Z the distance along the section, so Place(set, Coin, 0, 60) lands at local (0,
	/// 2, 60).
	/// </summary>
	static PlaceHolder Place(Transform pSet, ePlaceHolderObjectType peType, float pfX, float pfZ)
	{
		PlaceHolder lPlace = Node(peType.ToString(), pSet, typeof(PlaceHolder)).GetComponent<PlaceHolder>();
		lPlace._Type = peType;
		lPlace.transform.localPosition = new Vector3(pfX, 2f, pfZ);
		return lPlace;
	}

	#endregion

	#region Game prefabs

	static void PoolItem(string pName, Vector3 pSize, bool pbTrigger, string pTag, params Type[] pComponents)
	{
		Resources.AddPrefab(pName, () =>
		{
			// Builds [CPoolObject, Collider, extras...]. The collider gets the size and trigger
			// flag passed in.
			Type[] lComponents = new Type[pComponents.Length + 2];
			lComponents[0] = typeof(CPoolObject);
			lComponents[1] = typeof(Collider);
			pComponents.CopyTo(lComponents, 2);
			GameObject lObject = Node(pName, null, lComponents);
			lObject.tag = pTag;
			lObject.GetComponent<Collider>().size = pSize;
			lObject.GetComponent<Collider>().isTrigger = pbTrigger;
			Collection lCollection = lObject.GetComponent<Collection>();
			if(lCollection != null)
			{
				// The type is chosen by name: "Coin" gives a coin, "Fuel" gives fuel, and any
				// other name gives the coin multiplier. A new pickup with a Collection and a
				// different name would become a multiplier.
				lCollection._eCollectionType = pName == "Coin" ? eCollectionType.COLLECTION_COIN : pName == "Fuel" ? eCollectionType.COLLECTION_FUEL : eCollectionType.COLLECTION_COIN_MULTIPLIER;
				lCollection._Glow = Node("Glow", lObject.transform, typeof(GlowAnimation));
			}
			return lObject;
		});
	}

	static void Section(string pName, Action<Transform> pPlace)
	{
		Resources.AddPrefab(pName, () =>
		{
			// Each section is a PathComponent with one PlaceHolderSet child, filled by pPlace, and
			// an empty "Obstacles" container.
			PathComponent lPath = Node(pName, null, typeof(PathComponent)).GetComponent<PathComponent>();
			GameObject lSet = Node("PlaceHolderSet", lPath.transform, typeof(PlaceHolderSet));
			pPlace(lSet.transform);
			lPath._PlaceHolderSet = new[] { lSet.GetComponent<PlaceHolderSet>() };
			lPath._ObstacleContainer = Node("Obstacles", lPath.transform);
			return lPath.gameObject;
		});
	}

	static void RegisterGamePrefabs()
	{
		// Pickups are 2×2×2 triggers tagged "Untagged". Obstacles are 4×4×4 solid colliders tagged
		// "Obstacle".
		Vector3 lPickUp = new Vector3(2f, 2f, 2f), lObstacle = new Vector3(4f, 4f, 4f);
		PoolItem("Coin", lPickUp, true, "Untagged", typeof(Collection));
		PoolItem("Fuel", lPickUp, true, "Untagged", typeof(Collection));
		PoolItem("Multiplier", lPickUp, true, "Untagged", typeof(Collection));
		PoolItem("Obstacle_1", lObstacle, false, "Obstacle");
		PoolItem("Obstacle_Triangle", lObstacle, false, "Obstacle", typeof(ConstantRotation));
		Resources.AddPrefab("JetExplosion", () => Node("JetExplosion", null, typeof(ParticleSystem)));

		// Obstacles stand 6 to the side of the lane the jet holds: flying straight is safe, steering into them is a crash.
		Section("Tutorial_1", lSet => { Place(lSet, ePlaceHolderObjectType.Coin, 0f, 60f); Place(lSet, ePlaceHolderObjectType.Obstacle_1, 6f, 100f); });
		Section("Tutorial_2", lSet => { Place(lSet, ePlaceHolderObjectType.Obstacle_1, -6f, 50f); Place(lSet, ePlaceHolderObjectType.Coin, 0f, 90f); });
		Section("Tutorial_3", lSet => { Place(lSet, ePlaceHolderObjectType.Obstacle_Triangle, 6f, 70f); Place(lSet, ePlaceHolderObjectType.Coin, 0f, 120f); });
		// The obstacles switch sides, +6 at z 40 and -6 at z 110, with a centred coin at z 75
		// between them.
		Section("Section_A", lSet => { Place(lSet, ePlaceHolderObjectType.Obstacle_1, 6f, 40f); Place(lSet, ePlaceHolderObjectType.Coin, 0f, 75f); Place(lSet, ePlaceHolderObjectType.Obstacle_1, -6f, 110f); });
		Section("Section_B", lSet => { Place(lSet, ePlaceHolderObjectType.Obstacle_Triangle, -6f, 60f); Place(lSet, ePlaceHolderObjectType.Coin, 0f, 100f); Place(lSet, ePlaceHolderObjectType.Obstacle_Triangle, 6f, 130f); });

		// Builds the player, camera, collection handler, pools and path manager as children of one
		// handler and stores each reference in the matching handler field.
		Resources.AddPrefab("GamePlayHandler", () =>
		{
			GamePlayHandler lHandler = Node("GamePlayHandler", null, typeof(GamePlayHandler)).GetComponent<GamePlayHandler>();
			Transform lRoot = lHandler.transform;

			PlayerHandler lPlayer = Node("Player", lRoot, typeof(PlayerHandler), typeof(Collider), typeof(Rigidbody), typeof(PlayerSparks)).GetComponent<PlayerHandler>();
			// The player's collider is 2 wide, 1 high and 3 long.
			lPlayer.GetComponent<Collider>().size = new Vector3(2f, 1f, 3f);
			lPlayer._GoJetModel = Node("JetModel", lPlayer.transform);
			lPlayer._JetExhaust = Node("JetExhaust", lPlayer.transform, typeof(ParticleSystem));
			// The explosion is the registered prefab from Resources, not a child of the player.
			lPlayer._GoJetExplosion = Resources.Load<GameObject>("JetExplosion");
			lPlayer.GetComponent<PlayerSparks>()._Sparks = Node("Sparks", lPlayer.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			lHandler._PlayerHandler = lPlayer;

			CameraHandler lCamera = Node("Main Camera", lRoot, typeof(CameraHandler)).GetComponent<CameraHandler>();
			// The camera starts 6 units above and 12 behind the root and is given the player as
			// its target.
			lCamera.transform.localPosition = new Vector3(0f, 6f, -12f);
			lCamera._TargetTransform = lPlayer.transform;
			lCamera._ParticleSystem = Node("SpeedParticles", lCamera.transform, typeof(ParticleSystem));
			lHandler._CameraHandler = lCamera;

			lHandler._CollectionHandler = Node("CollectionHandler", lRoot, typeof(CollectionHandler)).GetComponent<CollectionHandler>();

			// Every pool shares this one holding position, 100 units below the origin.
			Vector3 lHoldingArea = new Vector3(0f, -100f, 0f);
			CCollectionPoolHandler lCoins = Node("CoinPool", lRoot, typeof(CCollectionPoolHandler)).GetComponent<CCollectionPoolHandler>();
			// One pool mixes the three pickup prefabs, with a capacity of 3.
			lCoins._PoolObjectPrefabs = new[] { Resources.Load<GameObject>("Coin"), Resources.Load<GameObject>("Fuel"), Resources.Load<GameObject>("Multiplier") };
			lCoins._PoolCapacity = 3;
			lCoins._OffScreenHoldingArea = lHoldingArea;
			// Each obstacle type gets its own pool with a capacity of 4, growth allowed and the
			// prefab name as its prefix.
			foreach(string lName in new[] { "Obstacle_1", "Obstacle_Triangle" })
			{
				CHomoPoolHandler lPool = Node(lName, lRoot, typeof(CHomoPoolHandler)).GetComponent<CHomoPoolHandler>();
				lPool._PoolObjectPrefab = Resources.Load<GameObject>(lName);
				lPool._PoolCapacity = 4;
				lPool._ExpandIfRequired = true;
				lPool._PoolPrefix = lName;
				lPool._OffScreenHoldingArea = lHoldingArea;
			}

			PathManager lPath = Node("PathManager", lRoot, typeof(PathManager)).GetComponent<PathManager>();
			lPath._TargetGameObject = lPlayer.transform;
			// The tutorial sections play in order once and then hand over to "Default". "Default"
			// shuffles Section_A and Section_B and names itself as its own successor.
			lPath._PathType = new[]
			{
				new PathType { _PathTypeName = "Tutorial", _GenrationType = ePathSectionGenerationType.Generate_Sequential_Once, _NextPathName = "Default",
					_Paths = new[] { Resources.Load<GameObject>("Tutorial_1"), Resources.Load<GameObject>("Tutorial_2"), Resources.Load<GameObject>("Tutorial_3") } },
				new PathType { _PathTypeName = "Default", _GenrationType = ePathSectionGenerationType.Generate_Shuffle_Continious, _NextPathName = "Default",
					_Paths = new[] { Resources.Load<GameObject>("Section_A"), Resources.Load<GameObject>("Section_B") } }
			};
			lHandler._PathManager = lPath;
			return lHandler.gameObject;
		});
	}

	#endregion

	#region UI prefabs and screens

	static void RegisterUIPrefabs()
	{
		// The countdown and score text carry a Text, so GUIItem colour changes reach the visible
		// text.
		Resources.AddPrefab("CountDownAnimation", () => UI("CountDown", null, typeof(Text), typeof(GUIItem), typeof(CountDownAnimation)));
		Resources.AddPrefab("ScoreText", () => UI("ScoreText", null, typeof(Text), typeof(GUIItem), typeof(ScoreTextAnimation)));
		Resources.AddPrefab("CoinIcon", () =>
		{
			GameObject lCoin = UI("CoinIcon", null, typeof(Image), typeof(BezierCurve));
			// CoinIcon is the prefab handed to CoinAnimations as _Coins.
			lCoin.GetComponent<BezierCurve>()._Speed = 2f;
			return lCoin;
		});
	}

	/// <summary>
	/// Adds the component to an existing object and links it to the CoinIcon and ScoreText prefabs
	/// and the given shop object, with counts of 5 and 10.
	/// </summary>
	static CoinAnimations CoinAnimation(GameObject pObject, GameObject pShop)
	{
		CoinAnimations lAnimation = pObject.AddComponent<CoinAnimations>();
		lAnimation._Coins = Resources.Load<GameObject>("CoinIcon");
		lAnimation._ScoreText = Resources.Load<GameObject>("ScoreText");
		lAnimation._Shop = pShop;
		lAnimation._CoinCount = 5;
		lAnimation._ScoreCount = 10;
		return lAnimation;
	}

	static void RegisterScreens()
	{
		Screen<LoadingScreen>("LoadingScreen", (lScreen, lRoot) =>
		{
			lScreen._Logo = Item<GUIItemImage>("Logo", lRoot).transform;
			Label("Title", lRoot, "CHASE THE SUN\nNEON RACER", typeof(GUIItem));
		});

		Screen<MainMenu>("MainMenu", (lScreen, lRoot) =>
		{
			// These buttons are reachable only through their names, which are also their captions.
			Buttons(lRoot, "Play", "Settings", "Share", "MoreGames", "LeaderBoard", "FreeCoins");
			GameObject lShop = UI("Shop", lRoot, typeof(Image), typeof(GUIItem));
			UI("CoinIcon", lShop.transform, typeof(Image), typeof(ScaleAnimation));
			lScreen._CoinsText = Label("Coins", lShop.transform, "0");
			// The free-coins animation and the bonus animation both point at the same shop object.
			lScreen._FreeCoins = CoinAnimation(UI("FreeCoinsAnimation", lRoot), lShop);

			GameObject lBonus = UI("BonusCoins", lRoot);
			CoinAnimation(lBonus, lShop);
			BonusCoins lBonusCoins = lBonus.AddComponent<BonusCoins>();
			// The screen name matches the key the screen is registered under in Screen.
			lBonusCoins._ScreenName = "MainMenu";
			lBonusCoins._BonusPanel = UI("BonusPanel", lBonus.transform);
			lBonusCoins._Button = UI("Bonus", lBonusCoins._BonusPanel.transform, typeof(Button), typeof(Image)).GetComponent<Button>();
			lBonusCoins._Icon = UI("BonusIcon", lBonusCoins._BonusPanel.transform, typeof(Image), typeof(GUIStaticAnimation));
			lBonusCoins._BonusGlowAnimation = UI("BonusGlow", lBonusCoins._BonusPanel.transform, typeof(Image), typeof(BonusGlowAnimation)).GetComponent<BonusGlowAnimation>();
			// The glow's _Glow is the Image on the glow object itself.
			lBonusCoins._BonusGlowAnimation._Glow = lBonusCoins._BonusGlowAnimation.GetComponent<Image>();
			lBonusCoins._Timer = Label("BonusTimer", lBonus.transform, "");
		});

		Screen<Settings>("Settings", (lScreen, lRoot) =>
		{
			Buttons(lRoot, "BackButton", "CreditsButton", "FBButton", "TwitterButton", "YouTube");
			// Each toggle gets its ON label first and its OFF label second. The caption is the
			// name with "Button" removed, so "SoundButton" gives "Sound ON" and "Sound OFF".
			foreach(string lName in new[] { "SoundButton", "MusicButton" })
			{
				GUIToggleButton lToggle = UI(lName, lRoot, typeof(Button), typeof(Image), typeof(GUIToggleButton)).GetComponent<GUIToggleButton>();
				lToggle._States = new[] { Label("ON", lToggle.transform, lName.Replace("Button", "") + " ON").gameObject, Label("OFF", lToggle.transform, lName.Replace("Button", "") + " OFF").gameObject };
			}
			lScreen._VolumeController = UI("Volume", lRoot, typeof(Slider), typeof(GUIItem)).GetComponent<Slider>();
		});

		Screen<CreditPage>("CreditPage", (lScreen, lRoot) =>
		{
			Buttons(lRoot, "BackButton", "FBButton", "TwitterButton", "YouTube");
			lScreen._ScrollRect = UI("Credits", lRoot, typeof(ScrollRect), typeof(GUIItem)).GetComponent<ScrollRect>();
			// The cast holds because Label passes through UI, which adds a RectTransform. The
			// credits scroll upward at a velocity of (0, 20).
			lScreen._ScrollRect.content = (RectTransform)Label("CreditsText", lScreen._ScrollRect.transform, "CHASE THE SUN NEON RACER\nA GAME BY LORVADOR").transform;
			lScreen._Velocity = new Vector2(0f, 20f);
		});

		Screen<GameLoading>("GameLoading", (lScreen, lRoot) =>
		{
			Label("LoadingText", lRoot, "LOADING", typeof(GUIItem));
			lScreen._ProgressFill = Item<GUIItemImage>("ProgressFill", lRoot).GetComponent<Image>();
		});

		Screen<GamePlayUI>("GamePlayUI", (lScreen, lRoot) =>
		{
			lScreen._PauseButton = Button("PauseButton", lRoot);
			// Button has no animate flag, so it is switched off after the button is created.
			lScreen._PauseButton._AnimateOnInit = false;
			lScreen._ScoreBoard = Item<GUIItemImage>("ScoreBoard", lRoot, false);
			lScreen._ScoreText = Label("Score", lScreen._ScoreBoard.transform, "");
			lScreen._HighScoreText = Label("Best", lScreen._ScoreBoard.transform, "");
			lScreen._CollectedCoinsText = Label("CollectedCoins", lScreen._ScoreBoard.transform, "");

			FuelBar lFuel = UI("FuelBar", lRoot, typeof(Image), typeof(FuelBar)).GetComponent<FuelBar>();
			lFuel._FuelImage = lFuel.GetComponent<Image>();
			lFuel._BlinkAnimation = UI("FuelBlink", lFuel.transform, typeof(Image), typeof(BlinkAnimation)).GetComponent<BlinkAnimation>();
			lFuel._LowFuelAnimation = UI("LowFuel", lFuel.transform, typeof(LowFuelAnimation)).GetComponent<LowFuelAnimation>();
			lFuel._LowFuelAnimation._LowFuelText = Label("LowFuelText", lFuel._LowFuelAnimation.transform, "LOW FUEL");
			lFuel._LowFuelAnimation._FuelText = Label("FuelText", lFuel._LowFuelAnimation.transform, "FUEL");
			// _FuelBar and the FuelBar's _FuelImage are the same Image.
			lScreen._FuelBar = lFuel.GetComponent<Image>();

			lScreen._CollectedItemNotifier = Item<GUIItemImage>("Notifier", lRoot, false);
			lScreen._CollectedItemNotifierText = Label("NotifierText", lScreen._CollectedItemNotifier.transform, "");

			lScreen._MultiplierTimer = Item<GUIItemImage>("MultiplierTimer", lRoot, false);
			// The timer frame is the Image that Item added to this object.
			MultiplierTimer lTimer = lScreen._MultiplierTimer.gameObject.AddComponent<MultiplierTimer>();
			lTimer._MultiplierTimerFrame = lTimer.GetComponent<Image>();
			lTimer._Timer = UI("TimerFill", lTimer.transform, typeof(Image)).GetComponent<Image>();
			lTimer._MultiplierText = Label("MultiplierText", lTimer.transform, "");

			lScreen._LeftImage = Item<GUIItemImage>("TapLeft", lRoot, false);
			lScreen._LeftText = Label("TapLeftText", lRoot, "TAP LEFT", typeof(GUIItem)).GetComponent<GUIItem>();
			lScreen._RightImage = Item<GUIItemImage>("TapRight", lRoot, false);
			lScreen._RightText = Label("TapRightText", lRoot, "TAP RIGHT", typeof(GUIItem)).GetComponent<GUIItem>();
			// The tap hints are created without an entry animation, matching the other Items here
			// that pass false.
			lScreen._LeftText._AnimateOnInit = lScreen._RightText._AnimateOnInit = false;
		});

		Screen<Pause>("Pause", (lScreen, lRoot) =>
		{
			Label("PauseTitle", lRoot, "PAUSED", typeof(GUIItem));
			Buttons(lRoot, "Resume", "Retry", "Home");
		});

		Screen<CountDownScreen>("CountDownScreen", (lScreen, lRoot) =>
		{
			// Uses the prefab registered in RegisterUIPrefabs.
			lScreen._CountDownAnimation = Resources.Load<GameObject>("CountDownAnimation");
			lScreen._Panel = UI("Panel", lRoot);
		});

		Screen<ReviveScreen>("ReviveScreen", (lScreen, lRoot) =>
		{
			lScreen._InfoText = Label("Info", lRoot, "REVIVE?", typeof(GUIItem));
			lScreen._CoinCountText = Label("CoinCount", lRoot, "", typeof(GUIItem));
			lScreen._CoinRevive = UI("CoinRevive", lRoot);
			Label("CoinReviveText", lScreen._CoinRevive.transform, "REVIVE FOR 5 COINS");
			// Each revive option is a panel with its own buttons, so button names such as "Resume"
			// repeat across screens.
			Buttons(lScreen._CoinRevive.transform, "Yes", "No");
			lScreen._VideoRevive = UI("VideoRevive", lRoot);
			Label("VideoReviveText", lScreen._VideoRevive.transform, "WATCH A VIDEO TO REVIVE");
			Buttons(lScreen._VideoRevive.transform, "WatchVideo", "CancelVideo");
			lScreen._Congratulations = UI("Congratulations", lRoot);
			Label("CongratulationsText", lScreen._Congratulations.transform, "CONGRATULATIONS!");
			Buttons(lScreen._Congratulations.transform, "Resume");
		});

		Screen<GameOver>("GameOver", (lScreen, lRoot) =>
		{
			Label("GameOverTitle", lRoot, "GAME OVER", typeof(GUIItem));
			lScreen._Score = Label("Score", lRoot, "", typeof(GUIItem));
			lScreen._BestScore = Label("Best", lRoot, "", typeof(GUIItem));
			lScreen._TotalCoins = Label("TotalCoins", lRoot, "", typeof(GUIItem));
			lScreen._CoinsCollected = Label("CoinsCollected", lRoot, "", typeof(GUIItem));
			Buttons(lRoot, "Home", "Retry", "ShareButton", "MoreGames", "LeaderBoard");
		});

		Screen<InfoPopUp>("InfoPopUp", (lScreen, lRoot) =>
		{
			lScreen._goPanel = UI("Panel", lRoot, typeof(Image));
			// The popup panel starts at scale zero.
			lScreen._goPanel.transform.localScale = Vector3.zero;
			lScreen._InfoText = Label("Info", lScreen._goPanel.transform, "");
		});

		Screen<ToastMessage>("ToastMessage", (lScreen, lRoot) =>
		{
			// The toast background is built without an entry animation.
			lScreen._ToastBg = Item<GUIItemImage>("ToastBg", lRoot, false);
			lScreen._InfoText = Label("Info", lScreen._ToastBg.transform, "", typeof(GUIItem));
		});
	}

	#endregion
}
