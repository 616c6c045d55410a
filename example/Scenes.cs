/*
 * Each scene builder clears _Ui, then creates the scene's objects and fills the game scripts'
 * fields directly. Engine.LoadScene holds back Awake until the builder returns. Prefabs come from
 * Engine.Prefab and live on fields or in Engine.Resources, outside the scene. _Ui then serves the
 * console: Click finds an active button by name, and Screen lists what is visible. Some button
 * names repeat on separate screens, so which one responds depends on which screen is active.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game: builds in code the objects that the game's two scenes
/// hold (0, the loading screen; 1, the game), with blank placeholder art.
/// </summary>
public static class Scenes {
	
	/// <summary>The labels, sliders and buttons of the scene last built.</summary>
	static readonly List<Component> _Ui = new List<Component>();
	
	/// <summary>
	/// Only the builder delegates are stored; Engine.LoadScene(index) calls them later.
	/// </summary>
	public static void Register() {
		Engine.Scenes[0] = LoadingScene;
		Engine.Scenes[1] = GameScene;
	}
	
	/// <summary>
	/// The parent is set before SetActive, so an inactive child is inactive within its parent from
	/// the start.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if(parent != null) {
			go.transform.parent = parent.transform;
		}
		go.SetActive(active);
		return go;
	}
	
	/// <summary>
	/// Labels are recorded in _Ui, which is how Screen finds them.
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "") {
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		_Ui.Add(label);
		return label;
	}
	
	/// <summary>
	/// onClick may be null when the caller must first add another component whose method becomes
	/// the listener; see LevelButton and FaQiang.
	/// </summary>
	static GameObject Button(string name, GameObject parent, UnityAction onClick, bool active = true) {
		GameObject go = Make(name, parent, active);
		_Ui.Add(go.AddComponent<Button>());
		if(onClick != null) {
			go.GetComponent<Button>().onClick.AddListener(onClick);
		}
		return go;
	}
	
	static Slider Slider(string name, GameObject parent) {
		Slider slider = Make(name, parent).AddComponent<Slider>();
		_Ui.Add(slider);
		return slider;
	}
	
	/// <summary>Selects the active button of that name and clicks it; false when there is none.</summary>
	public static bool Click(string name) {
		// Takes the first match in build order among buttons that are not destroyed and are active
		// in the hierarchy. For example, RestartPress exists on both PausedScreen and
		// CrashedSubScreen2, and the one whose screen is shown is found.
		Button button = _Ui.OfType<Button>().FirstOrDefault(b => b && b.gameObject.activeInHierarchy && b.name == name);
		if(button == null) {
			return false;
		}
		// Selecting first matters because GuangGaoTool reads
		// EventSystem.current.currentSelectedGameObject to know which button to answer after an
		// ad.
		EventSystem.current.SetSelectedGameObject(button.gameObject);
		button.onClick.Invoke();
		return true;
	}
	
	/// <summary>What the screen shows: each active label and slider, then the active buttons.</summary>
	public static string Screen() {
		// Destroyed components and anything under an inactive parent are left out.
		IEnumerable<Component> shown = _Ui.Where(c => c && c.gameObject.activeInHierarchy);
		// Labels come first, then sliders, then one buttons line. Newlines are escaped so each
		// label stays on one line. "0.##" prints 0.5 as 0.5, 1 as 1 and 0.333 as 0.33.
		IEnumerable<string> lines = shown.OfType<Text>().Select(t => t.name + ": " + t.text.Replace("\n", "\\n"))
			.Concat(shown.OfType<Slider>().Select(s => s.name + ": " + s.value.ToString("0.##")));
		// With no active buttons the last line is just "buttons: ".
		return string.Join("\n", lines.Append("buttons: " + string.Join(", ", shown.OfType<Button>().Select(b => b.name))));
	}
	
	static void LoadingScene() {
		// The previous scene's components were destroyed by LoadScene, so their entries are
		// dropped.
		_Ui.Clear();
		LoadingScreen loading = Make("LoadingScreen").AddComponent<LoadingScreen>();
		loading._LoadingLabel = Label("LoadingLabel", loading.gameObject);
		Button("COGGButton", loading.gameObject, loading.COGGButton);
		Button("AppStoreButton", loading.gameObject, loading.AppStoreButton);
		Button("GooglePlayButton", loading.gameObject, loading.GooglePlayButton);
		// Click selects through EventSystem.current, so each scene builds one EventSystem.
		Make("EventSystem").AddComponent<EventSystem>();
	}
	
	/// <summary>
	/// Builds a vehicle prefab and its wreck prefab, both tagged Player. Example: Vehicle(1, 500,
	/// 45000, 15, 7) is Vehicle1, costing 500 with speed 45000, 15 HP and turn speed 7.
	/// </summary>
	static GameObject Vehicle(int index, int cost, float speed, float hp, float turnSpeed) {
		GameObject wreck = Engine.Prefab("Wreck");
		wreck.tag = "Player";
		Make("WreckBody", wreck);
		
		GameObject vehicle = Engine.Prefab("Vehicle" + index);
		vehicle.tag = "Player";
		vehicle.AddComponent<Rigidbody>().drag = 20;
		vehicle.AddComponent<Collider>().size = new Vector3(2, 2, 2);
		vehicle.AddComponent<AudioSource>();
		GameObject model = Make("Model", vehicle);
		GameObject flames = Make("Flames", model);
		flames.AddComponent<AudioSource>();
		VehicleController controller = vehicle.AddComponent<VehicleController>();
		controller._Cost = cost;
		controller._Speed = speed;
		// HP starts full, equal to its maximum.
		controller._HP = controller._HPMax = hp;
		controller._TurnSpeed = turnSpeed;
		controller._CarBody = Make("Body", model).transform;
		controller._Wheels = new[] { Make("Wheel0", model).transform, Make("Wheel1", model).transform };
		controller._Flames = flames.AddComponent<ParticleSystem>();
		// The shield starts inactive.
		controller._Shield = Make("Shield", model, false);
		controller._SkidMarkPoints = new[] { Make("SkidPoint0", model).transform, Make("SkidPoint1", model).transform };
		controller._SkidMarkPrefab = Engine.Prefab("SkidMark");
		// Each vehicle gets its own wreck through _DestroyedVersion.
		controller._DestroyedVersion = wreck.transform;
		vehicle.AddComponent<VehicleNitro>();
		vehicle.AddComponent<EVP.RigidbodyImpulse>();
		return vehicle;
	}
	
	static GameObject Road(string name) {
		GameObject road = Engine.Prefab(name);
		// x takes -10, 0 and 10, so each road carries three trigger coins in a row along x.
		for(int x = -10; x <= 10; x += 10) {
			GameObject coin = Make("Coin", road);
			coin.transform.localPosition = new Vector3(x, 0, 0);
			coin.AddComponent<Collider>().isTrigger = true;
			coin.AddComponent<CoinController>();
		}
		return road;
	}
	
	/// <summary>
	/// The level prefab carries its road and background prefabs, pool counts and parent objects for
	/// active and inactive pieces.
	/// </summary>
	static GameObject Level() {
		GameObject level = Engine.Prefab("Level");
		level.tag = "Level";
		LevelController controller = level.AddComponent<LevelController>();
		controller._RoadPrefabs = new[] { Road("Road0"), Road("Road1") };
		controller._RoadPoolCount = 4;
		controller._ActiveRoadsParent = Make("ActiveRoads", level);
		controller._InActiveRoadsParent = Make("InActiveRoads", level);
		controller._BackgroundPrefabs = new[] { Engine.Prefab("Background") };
		controller._BackgroundPoolCount = 8;
		controller._ActiveBackgroundsParent = Make("ActiveBackgrounds", level);
		controller._InActiveBackgroundsParent = Make("InActiveBackgrounds", level);
		controller._StartObjects = Make("StartObjects", level);
		controller._WaterPickupPrefab = Engine.Prefab("WaterPickup");
		// The water pickup is a trigger collider, like the coins.
		controller._WaterPickupPrefab.AddComponent<Collider>().isTrigger = true;
		controller._WaterPickupPrefab.AddComponent<WaterPickup>();
		return level;
	}
	
	/// <summary>
	/// Adds a level button whose price label and coin sprite are its children, and registers its
	/// name in Engine.Resources.
	/// </summary>
	static LevelButtonScript LevelButton(string name, int cost, GameObject parent, bool active) {
		GameObject go = Button(name, parent, null, active);
		LevelButtonScript button = go.AddComponent<LevelButtonScript>();
		button._LevelName = name;
		button._LevelCost = cost;
		button._PriceLabel = Label("Price", go);
		button._CoinSprite = Make("CoinSprite", go);
		// Wired after LevelButtonScript is added, since its LoadLevel is the listener.
		go.GetComponent<Button>().onClick.AddListener(button.LoadLevel);
		// Every level name maps to the same prefab. This needs Resources["Level"] to be set first,
		// otherwise the dictionary throws KeyNotFoundException, so GameScene stores it before
		// building the level buttons.
		Engine.Resources[name] = Engine.Resources["Level"];
		return button;
	}
	
	/// <summary>
	/// Builds the game scene. The MenuManager component is added only after the level is stored and
	/// instantiated, and its fields are filled before the builder returns, which is before its
	/// Awake.
	/// </summary>
	static void GameScene() {
		_Ui.Clear();
		GameObject menuObject = Make("MenuManager");
		menuObject.tag = "MenuManager";
		
		GameObject musice = Make("Musice");
		musice.tag = "Musice";
		musice.AddComponent<GuangGao_QuanJu>().GgType = 2;
		
		GameObject cameraObject = Make("Main Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(-8, 4, 0);
		cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<FxPro>();
		CameraController camera = cameraObject.AddComponent<CameraController>();
		camera._Offset = new Vector3(-10, 5, 0);
		camera._LookOffset = new Vector3(10, 0, 0);
		// Three camera offsets and three look offsets; the first of each equals the starting
		// _Offset and _LookOffset.
		camera._Offsets = new[] { new Vector3(-10, 5, 0), new Vector3(-6, 3, 0), new Vector3(0, 20, -1) };
		camera._LookOffsets = new[] { new Vector3(10, 0, 0), new Vector3(5, 1, 0), new Vector3(0, 0, 0) };
		
		Make("EventSystem").AddComponent<EventSystem>();
		Make("CheatCode").AddComponent<CheatCode>();
		
		Engine.Resources["Level"] = Level();
		// The stored prefab stays out of the scene; this clone is the one that plays.
		Object.Instantiate(Engine.Resources["Level"]);
		
		MenuManager menu = menuObject.AddComponent<MenuManager>();
		menu._CameraShake = cameraObject.AddComponent<CameraShake>();
		menu._SFXSource = menuObject.AddComponent<AudioSource>();
		menu._MusicAudioSource = musice.AddComponent<AudioSource>();
		menu._MusicAudioSource.volume = 0;
		menu._CountDownClip = new AudioClip();
		menu._CrashedClip = new AudioClip();
		menu._ButtonClip = new AudioClip();
		menu._BoostClip = new AudioClip();
		menu._CoinClip = new AudioClip();
		menu._SkidClips = new[] { new AudioClip() };
		// JiaGe repeats the three vehicle costs in the same order: 0, 500 and 1000.
		menu._VehiclePrefabs = new[] { Vehicle(0, 0, 30000, 10, 5), Vehicle(1, 500, 45000, 15, 7), Vehicle(2, 1000, 60000, 20, 9) };
		menu.JiaGe = new[] { 0, 500, 1000 };
		menu._CoinCollect = Engine.Prefab("CoinCollect");
		
		GameObject canvas = Make("Canvas");
		menu._MainMenu = Make("MainMenu", canvas);
		menu._MainMenu.AddComponent<ZhuJieMian>();
		Label("Title", menu._MainMenu, "TAP TO START");
		
		menu._LoadScreen = Make("LoadScreen", canvas, false);
		menu._LoadingLabel = Label("LoadingLabel", menu._LoadScreen);
		menu._LoadingImage = Make("LoadingImage", menu._LoadScreen);
		
		// The same object is kept both as the menu's field and as the local parent for the select
		// screen's widgets.
		GameObject select = menu._CharacterSelectScreen = Make("CharacterSelect", canvas, false);
		menu._RiderSelectCoinsText = Label("Coins", select);
		menu._SliderHP = Slider("HP", select);
		menu._SliderSpeed = Slider("Speed", select);
		menu._SliderHandling = Slider("Handling", select);
		// ChangeCharacter steps by -1 or +1 through the vehicle list.
		Button("PreviousVehicle", select, () => menu.ChangeCharacter(-1));
		Button("NextVehicle", select, () => menu.ChangeCharacter(1));
		// The Mai button holds two labels: a plain "text" label and the cost label.
		menu.Mai = Button("Mai", select, menu.GouMai);
		Label("text", menu.Mai);
		menu._RiderCostLabel = Label("Cost", menu.Mai);
		menu._StartLevelButton = Button("StartLevel", select, menu.StartLevel);
		// Level is free and shown; Level2 costs 300 and starts inactive, so Click can't reach it
		// until something activates it.
		menu._Levels = new[] { LevelButton("Level", 0, select, true).gameObject, LevelButton("Level2", 300, select, false).gameObject };
		Button("ChangeLevel", select, () => menu.ChangeLevel(1));
		Button("ShowShop", select, menu.ShowShop);
		GameObject faQiang = Button("FaQiang", select, null);
		// The listener is the GuangGao method of the FaQiang component added on this same button,
		// which is why the button was made with a null listener.
		faQiang.GetComponent<Button>().onClick.AddListener(faQiang.AddComponent<FaQiang>().GuangGao);
		GameObject piFuGouMai = Button("PiFuGouMai", select, null);
		piFuGouMai.GetComponent<Button>().onClick.AddListener(piFuGouMai.AddComponent<PiFuGouMai>().GuangGao);
		
		menu._GameScreen1 = Make("GameScreen1", canvas, false);
		menu._GameScreen1.AddComponent<CanvasGroup>();
		menu._LevelLabel = Label("CoinsCollected", menu._GameScreen1);
		Button("PausePressed", menu._GameScreen1, menu.PausePressed);
		menu._GameScreen2 = Make("GameScreen2", canvas, false);
		menu._DistanceLabel = Label("Distance", menu._GameScreen2);
		menu._BoostSlider = Slider("HPBar", menu._GameScreen2);
		
		menu._PausedScreen = Make("PausedScreen", canvas, false);
		// One LevelSelectButtonPress serves the RestartPress buttons on both the paused and the
		// crashed screens.
		LevelSelectButtonPress press = menu._PausedScreen.AddComponent<LevelSelectButtonPress>();
		Button("Resume", menu._PausedScreen, menu.PausePressed);
		Button("RestartPress", menu._PausedScreen, press.RestartPress);
		Button("LoadMainMenu", menu._PausedScreen, menu.LoadMainMenu);
		Button("SoundButton", menu._PausedScreen, menu.SoundButton);
		menu._SoundIconOn = Make("SoundIconOn", menu._PausedScreen);
		menu._SoundIconOff = Make("SoundIconOff", menu._PausedScreen, false);
		menu._SoundIconOn1 = Make("SoundIconOn1", menu._PausedScreen);
		menu._SoundIconOff1 = Make("SoundIconOff1", menu._PausedScreen, false);
		Button("MusicButton", menu._PausedScreen, menu.MusicButton);
		menu._MusicIconOn = Make("MusicIconOn", menu._PausedScreen);
		menu._MusicIconOff = Make("MusicIconOff", menu._PausedScreen, false);
		
		menu._CrashedScreen = Make("CrashedScreen", canvas, false);
		menu._CrashedScreen.AddComponent<MeiCiTan>();
		menu._CrashedSubScreen1 = Make("CrashedSubScreen1", menu._CrashedScreen);
		menu._CrashedSubScreen2 = Make("CrashedSubScreen2", menu._CrashedScreen);
		menu._CrashedDistanceLabel = Label("CrashedDistance", menu._CrashedSubScreen2);
		menu._CrashedCoinsLabel = Label("CrashedCoins", menu._CrashedSubScreen2);
		Button("RestartPress", menu._CrashedSubScreen2, press.RestartPress);
		Button("LoadMainMenu", menu._CrashedSubScreen2, menu.LoadMainMenu);
		GameObject fuHuo = Button("FuHuo", menu._CrashedSubScreen2, null);
		fuHuo.GetComponent<Button>().onClick.AddListener(fuHuo.AddComponent<FuHuo>().GuangGao);
		
		menu._Popup = Make("Popup", canvas, false);
		menu._PopLabel = Label("PopLabel", menu._Popup);
		// ClosePopup only hides the popup; nothing else runs.
		Button("ClosePopup", menu._Popup, () => menu._Popup.SetActive(false));
		menu._ShopPopup = Make("ShopPopup", canvas, false);
		Button("HideShop", menu._ShopPopup, menu.HideShop);
		menu._BuyLevelPopup = Make("BuyLevelPopup", canvas, false);
		menu._BuyLevelPopupLabel = Label("BuyLevelLabel", menu._BuyLevelPopup);
		Button("BuyLevelButton", menu._BuyLevelPopup, menu.BuyLevelButton);
		// The reward-ad button sits directly on the canvas and starts active, unlike the screens,
		// which start hidden.
		menu._RewardButton = Button("ShowRewardAd", canvas, menu.ShowRewardAd);
		menu._Overlay = Make("Overlay", canvas).AddComponent<Image>();
		menu._UserText = Label("UserText", canvas);
		menu._HighScoreButton1 = Make("HighScoreButton1", canvas);
		menu._HighScoreButton2 = Make("HighScoreButton2", canvas);
	}
}
