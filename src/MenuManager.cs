using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.VR;


public class MenuManager : MonoBehaviour {
	public static MenuManager Instance = null;
	public GameObject Mai;
	
	public GameObject _VehiclePrefab;
	public GameObject[] _VehiclePrefabs;
	public int _VehiclePrefabIndex = 0; // set current quad bike


	public GameObject[] _Levels;
	public int _LevelIndex = 0;


	public string _LevelName = string.Empty;

	public GameObject _MainMenu;
	public GameObject _LoadScreen;
	public GameObject _PausedScreen;
	public GameObject _CrashedScreen;
	public GameObject _GameScreen1;
	public GameObject _GameScreen2;
	public GameObject _CrashedSubScreen1;
	public GameObject _CrashedSubScreen2;
	public GameObject _LoadingImage;
	public GameObject _SocialPanel1;
	public GameObject _SocialPanel2;
	public GameObject _MoreGamesButton1;
	public GameObject _MoreGamesButton2;	
	public GameObject _CharacterSelectScreen;
	public GameObject _SoundIconOn;
	public GameObject _SoundIconOff;
	public GameObject _SoundIconOn1;
	public GameObject _SoundIconOff1;
	public GameObject _MusicIconOn;
	public GameObject _MusicIconOff;
	public GameObject _LoadingScreen;
	public GameObject _RewardButton;
	public GameObject _Popup;
	public GameObject _BuyRiderButton;
	public GameObject _StartLevelButton;
	public GameObject _ShopPopup;
	public GameObject _BuyLevelPopup;
	public GameObject _HighScoreButton1;
	public GameObject _HighScoreButton2;
	public GameObject _ShopButton1;
	public GameObject _ShopButton2;
	

	
	public int _LevelNumber = 1;
	public int _LevelMax = 1;
	
	public bool _Crashed = false;
	public bool _IsOnGround = true;
	public bool FuHuo_bool = false;


	// time
	public float _TimeSinceBoost = 0f;
	private string _WorldBestTime = string.Empty;


	// txt
	public Text _SubTitleText;
	public Text _TimeLabel;
	public Text _DistanceLabel;
	public Text _LevelLabel;
	public Text _WinLabel;
	public Text _TapToStartLabel;
	public Text _PauseInfoLabel;
	
	public Text _UserText;
	public Text _UserText2;
	public Text _RiderSelectCoinsText;
	public Text _CrashedDistanceLabel;
	public Text _CrashedBestLabel;
	public Text _CrashedCoinsLabel;
	
	public Text _PopLabel;
	public Text _RiderCostLabel;
	public Text _ShopPriceLabel;
	public Text _BuyLevelPopupLabel;
	
	public Image _Overlay;
	
	
	public Text _LoadingLabel;
	
	public ScrollRect _ScrollRect;





	// camera shake
	public CameraShake _CameraShake;
	// sound
	public AudioSource _SFXSource;
	public AudioSource _MusicAudioSource;
	
	public AudioClip _CountDownClip;
	public AudioClip _CrashedClip;
	public AudioClip _ButtonClip;
	public AudioClip _BoostClip;
	public AudioClip _CoinClip;
	public AudioClip[] _SkidClips;

	// dis
	public int _Distance = 0;
	public int _BestDistance = 0;

	private int _DeathCount = 0;
	private static bool _HasAutoLoggedIn = false; // Don't ask twice

	private bool _MusicOn = true;


	public int _Coins = 0;
	public int _CoinsCollected = 0;
	private int _Cost;

	// slider
	public Slider _BoostSlider;
	public Slider _SliderHP;
	public Slider _SliderSpeed;
	public Slider _SliderHandling;

	
	
	private int _DeathCountMax = 3; // Max times player can die before ad break
	
	private bool _FirstLoad = true;

	public GameObject _Blood;
	public GameObject _Explosion;
	public GameObject _CoinCollect;
	public PhysicMaterial _BouncyMaterial;
	
	[Tooltip("This needs to be set to run AdMob ads on Android")]
	public string _AdMobIdAndroid = string.Empty;
	[Tooltip("This needs to be set to run AdMob ads on iOS")]
	public string _AdMobIdIOS = string.Empty; // Set in editor
	[Tooltip("This needs to be set to run Unity ads on mobile. Or you can set it through services window")]
	public string _UnityAdID = string.Empty;

	private bool _FullGame = false;

	private LevelButtonScript _LevelToBuy;

	public RectTransform _RiderSelectSubpanel;
	private GameObject play;

	void Awake() {
		Instance = this;
		
		if(!PlayerPrefs.HasKey("Vehicle0")) {
			PlayerPrefs.SetInt("Vehicle0", 1);
			PlayerPrefs.Save();
		}
		
		if(PlayerPrefs.HasKey("Full")) {
			_FullGame = true;
		}

		_RewardButton.SetActive(false);

		GameObject bike = Instantiate(_VehiclePrefabs[Random.Range(0, _VehiclePrefabs.Length)], new Vector3(0.0f, 0.0f, 0.0f), Quaternion.Euler(0.0f, 90.0f, 0.0f)) as GameObject;
		_Overlay.canvasRenderer.SetAlpha(0.0f);


		if (Advertisement.isSupported && !Advertisement.isInitialized)
		{
			Advertisement.Initialize(_UnityAdID, false);
		}

	}

	void OnEnable () { // before appearing on scene

		}

	void OnDisable () {

	}

	void RequestInterstitial () {
		string adMobId = _AdMobIdAndroid;
#if UNITY_IOS
		adMobId = _AdMobIdIOS;
#endif
	}

	void Start () { // after awake()
		StartCoroutine(FadeMusic(true));
		_HighScoreButton1.SetActive(false);
		_HighScoreButton2.SetActive(false);
		

		// check and init
		if(!PlayerPrefs.HasKey("Coins")) {
			PlayerPrefs.SetInt("Coins", 0);
			PlayerPrefs.Save();
			_Coins = 0;
		}
		else {
			_Coins = PlayerPrefs.GetInt("Coins");
		}
	}

	
	void Update () {
		if (_MainMenu.activeSelf) { 
			if (Input.GetMouseButtonDown(0))
			{
				LoadLevelSelect();
				LoadLevel("Level");
			}
			return;
		}
					
		if(!_FullGame && Advertisement.isSupported && Advertisement.IsReady("rewardedVideo")) {
			
			_RewardButton.SetActive(true);
		}
		else {
			_RewardButton.SetActive(false);
		}
		
		
		if(_PausedScreen.activeSelf && Input.GetKeyDown(KeyCode.Escape)) {
			PausePressed();
			return;
		}


		// level active, GameScreen2 active, true , false
		if(!_LoadScreen.activeSelf && _GameScreen2.activeSelf) {
			
			if(_TimeSinceBoost > 0) {
				_TimeSinceBoost -= Time.deltaTime;
			}
		
			if(VehicleController.Instance != null) {
				int dis = Mathf.RoundToInt(VehicleController.Instance._Transform.position.x);
				

				if(dis > _Distance) {
					_Distance = dis;
					
					// Every 100 meters
					if(_Distance % 100 == 0) {
						AddCoin(1);
					}

				}
				
				
				_DistanceLabel.text = "分数: " + _Distance;
				if(_BestDistance > 0) {
					_DistanceLabel.text += "\n\n最高: " + _BestDistance;
				}
				_BoostSlider.value = VehicleController.Instance._HP;
			}
			
			// Keys
			if(Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.A)) {
				LeftStop();
			}
			else if(Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)) {
				LeftStart();
			}

			if (Input.GetMouseButtonUp(0))
			{
				LeftStop();
				RightStop();
			}
			else if (Input.GetMouseButton(0))
			{
				float dis = Input.mousePosition.x;
				dis -= Screen.width / 2;
				if (dis < 0)
				{
					LeftStart();
				}
				else
				{
					RightStart();
				}
			}

			if(Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.D)) {
				RightStop();
			}
			else if(Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)) {
				RightStart();
			}

			if(Input.GetKeyDown(KeyCode.R)) {
				Restart();
			}
			if(Input.GetKeyDown(KeyCode.Escape)) {
				PausePressed();

			}
		}
	
	}

	public void LoadMainMenu() { // after lading level, to back to the main menu

		_CrashedScreen.SetActive(false);
		_MainMenu.SetActive(true);
		_PausedScreen.SetActive(false);
		_Overlay.gameObject.SetActive(true);
		_Overlay.canvasRenderer.SetAlpha(0.01f);
		_Overlay.CrossFadeAlpha(1.0f, 0f, false);
		GameObject oldPlayer = GameObject.FindGameObjectWithTag("Player");
		if(oldPlayer) {
			Destroy(oldPlayer);
		}
		Time.timeScale = 1.0f;
		StartCoroutine(FadeMusic(true));
	}

	public void LoadLevelSelect()
	{
		StartCoroutine(LoadLevelSelectCoroutine());
	}

	IEnumerator LoadLevelSelectCoroutine()
	{

		Time.timeScale = 1.0f;
		StartCoroutine(FadeMusic(true));
		GameObject oldPlayer = GameObject.FindGameObjectWithTag("Player");
		if (oldPlayer)
		{
			Destroy(oldPlayer);
		}

		_PausedScreen.SetActive(false);
		_GameScreen1.SetActive(false);
		_GameScreen2.SetActive(false);
		_CrashedScreen.SetActive(false);
		_MainMenu.SetActive(false);
		yield return null;
	}

	public void ChangeLevel(int dir)
	{
		_Levels[_LevelIndex].SetActive(false);

		_LevelIndex += dir;
		if (_LevelIndex < 0)
		{
			_LevelIndex = _Levels.Length - 1;
		}
		if (_LevelIndex >= _Levels.Length)
		{
			_LevelIndex = 0;
		}

		_Levels[_LevelIndex].SetActive(true);
	}

	public void Restart() {
		LoadLevel (_LevelName);
	}

	// Video Ad reward method
	public void ShowRewardAd()
	{
		var options = new ShowOptions { resultCallback = HandleShowResult };

		Advertisement.Show("rewardedVideo", options);
	}
	
	private void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			_Popup.SetActive(true);
			_PopLabel.text = "You earned 50 coins";
			AddCoin(50);
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			_Popup.SetActive(true);
			_PopLabel.text = "You skipped the ad :(";
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			_Popup.SetActive(true);
			_PopLabel.text = "The ad failed to be shown";
			break;
		}
	}

	public void LoadLevel(string levelName)
	{
		StartCoroutine(LoadLevelCoroutine(levelName));
	}

	IEnumerator LoadLevelCoroutine(string levelName) {
		_UserText.gameObject.SetActive(false);
		StopCoroutine("CrashedCoroutine");
		yield return new WaitForEndOfFrame();
		StartCoroutine(FadeMusic(true));
		
		Time.timeScale = 1.0f;
		if(!_FirstLoad) {
			_Overlay.gameObject.SetActive(true);
			_Overlay.canvasRenderer.SetAlpha(0.01f);
			_Overlay.CrossFadeAlpha(1.0f, 0f, false);
			_PausedScreen.SetActive(false);
			_CrashedScreen.SetActive(false);
			_GameScreen1.SetActive(false);
			_GameScreen2.SetActive(false);
		}
		
		
		_LoadingImage.SetActive(true);
		_LoadingLabel.text = "加载中...";
		_LoadScreen.SetActive(true);

		_LevelName = levelName;

		if(!_FirstLoad) {
			// Destroy existing player and level objects
			
			// Player
			GameObject oldPlayer = GameObject.FindGameObjectWithTag("Player");
			if(oldPlayer) {
				Destroy(oldPlayer);
			}
			
			yield return new WaitForSeconds(1.0f);
			
			
			// Levels
			GameObject[] oldLevels = GameObject.FindGameObjectsWithTag("Level");
			foreach(GameObject level in oldLevels) {
				Destroy(level);
			}

			// New level
			GameObject level2 = Resources.Load(levelName) as GameObject;
			yield return new WaitForSeconds(1.0f);
			GameObject levelObj = (GameObject)Instantiate(level2, Vector3.zero, Quaternion.identity);
			// Fade screen in
			_Overlay.CrossFadeAlpha(0.01f, 1.0f, false);
		}
		
		_FirstLoad = false;
		
		ChangeCharacter(0);

		_CharacterSelectScreen.SetActive(true);
		
		_LoadingLabel.text = string.Empty;
		_LoadingImage.SetActive(false);

		CameraController.Instance.SetCharacterScreenCamera();
	}

	public void Crashed() {
		// avoid crash calling when pause
		if(_PausedScreen.activeSelf) {
			return;
		}
		
		if(!_Crashed) {
			_Crashed = true;
			StartCoroutine("CrashedCoroutine");
		}
	}
	
	public void BuyCharacter() {
		
		if(_Coins >= _Cost) {
			PlayerPrefs.SetInt("Vehicle" + _VehiclePrefabIndex, 1);
			PlayerPrefs.Save();
			AddCoin(-_Cost);
			ChangeCharacter(0);
		}
		else {
			_Popup.SetActive(true);
			_PopLabel.text = "Not Enough Money";
		}
	}
	
	public void ChangeCharacter(int dir) {

		_RiderSelectCoinsText.text = string.Empty + _Coins;

		// Destroy existing player
		GameObject[] oldPlayers = GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject oldPlayer in oldPlayers) {
			Destroy(oldPlayer);
		}

		_VehiclePrefabIndex += dir;
		
		if(_VehiclePrefabIndex < 0) {
			_VehiclePrefabIndex = _VehiclePrefabs.Length - 1;
		}
		if(_VehiclePrefabIndex >= _VehiclePrefabs.Length) {
			_VehiclePrefabIndex = 0;
		}

		GameObject currentPlayer = Instantiate(_VehiclePrefabs[_VehiclePrefabIndex], new Vector3(0.0f, 0.0f, 0.0f), Quaternion.Euler(0.0f, 90.0f, 0.0f)) as GameObject;

		_Cost = currentPlayer.GetComponent<VehicleController>()._Cost;

		string buy = PlayerPrefs.GetString ("JiaoShe", "true,false,false,false,false,false,false,false,false,false");
		List<string> jiaoshe = new List<string>(buy.Split(','));

		if(System.Convert.ToBoolean(jiaoshe[_VehiclePrefabIndex]) || PlayerPrefs.GetInt("Vehicle" + _VehiclePrefabIndex) == 1) {
			Mai.SetActive(false);
			_StartLevelButton.SetActive(true);
		}
		else {
			Mai.SetActive(true);
			_StartLevelButton.SetActive(false);
			_RiderCostLabel.text = string.Empty + _Cost;

			Mai.transform.Find("text").GetComponent<Text>().text =  string.Empty +  JiaGe[_VehiclePrefabIndex];
		}


		// slide bar value
		_SliderHP.value = VehicleController.Instance._HPMax/20;
		_SliderSpeed.value = VehicleController.Instance._Speed / 70000;
		_SliderHandling.value = VehicleController.Instance._TurnSpeed / 10;
	}

	public int[] JiaGe;  // 价格
	public void GouMai() { // 购买按钮

		int coins = PlayerPrefs.GetInt ("Coins", 0);
		if (coins >= JiaGe[_VehiclePrefabIndex]) { // 金币是否够，足够后执行下面操作
			AddCoin (-JiaGe [_VehiclePrefabIndex]); // 扣除金币
			Mai.SetActive (false); // 购买按钮隐藏
			_StartLevelButton.SetActive (true); // 出现开始按钮

			string buy = PlayerPrefs.GetString ("JiaoShe", "true,false,false,false,false,false,false,false,false,false");
			List<string> jiaoshe = new List<string> (buy.Split(','));
			jiaoshe[_VehiclePrefabIndex] = "true";
			string josnstr = string.Join (",", jiaoshe.ToArray ());
			PlayerPrefs.SetString ("JiaoShe", josnstr);
			PlayerPrefs.Save ();

		} else { // 不足，这个
			new GuangGaoTool ().TuShi ("金钱不足");
		}
	}

	public void StartLevel() {

		play = GameObject.FindGameObjectWithTag ("Player").gameObject;
		_CharacterSelectScreen.SetActive(false);
		StartCoroutine(StartLevelCoroutine ());

	}

	public void StartLevel1()
	{
		GameObject current = GameObject.FindGameObjectWithTag("Player").gameObject;
		GameObject eee = Instantiate(_VehiclePrefabs[_VehiclePrefabIndex]) as GameObject;
		eee.transform.position = new Vector3(current.transform.position.x, eee.transform.position.y, eee.transform.position.z);
		play = eee;

		Destroy(current);
		Time.timeScale = 1.0f;
		_LoadingLabel.text = "3";
		_LoadScreen.SetActive(true);
		
		_CrashedScreen.SetActive(false);
		_DistanceLabel.text = "  分数: ";
		if(_BestDistance > 0) {
			_DistanceLabel.text += "\n\n  最高: ";
		}
		_CharacterSelectScreen.SetActive(false);
		StartCoroutine(StartLevelCoroutine());
	}
	
	IEnumerator StartLevelCoroutine() {
		
		_BoostSlider.maxValue = VehicleController.Instance._HPMax;
		_BoostSlider.value = VehicleController.Instance._HPMax;
		
		Camera.main.GetComponent<CameraController>().ResetCamera(VehicleController.Instance._Transform);
		
		_Distance = 0;
		_BestDistance = 0;
		if(PlayerPrefs.HasKey(_LevelName)) {
			_BestDistance = PlayerPrefs.GetInt(_LevelName);
		}

		_CoinsCollected = 0; // 收集金币
		_LevelLabel.text = string.Empty + _CoinsCollected;
		
		_DistanceLabel.text = "分数: " + Mathf.RoundToInt(VehicleController.Instance._Transform.position.x);
		if(_BestDistance > 0) {
			_DistanceLabel.text += "\n\n最高: " + _BestDistance;
		}

		_Crashed = false;


		CanvasGroup cG = _GameScreen1.GetComponent<CanvasGroup>();
		cG.alpha = 1f;

		StartCoroutine(FadeMusic(false));
		_LoadingImage.SetActive(false);
		
		yield return new WaitForEndOfFrame();
		
		_LoadingLabel.text = "3";
		yield return new WaitForEndOfFrame();
		_SFXSource.PlayOneShot(_ButtonClip);
		yield return new WaitForSeconds(1.0f);
		
		_LoadingLabel.text = "2";
		_SFXSource.PlayOneShot(_ButtonClip);
		yield return new WaitForSeconds(1.0f);
		
		_LoadingLabel.text = "1";
		_SFXSource.PlayOneShot(_ButtonClip);
		yield return new WaitForSeconds(1.0f);
		
		_GameScreen1.SetActive(true);
		_SFXSource.PlayOneShot(_CountDownClip);
		
		if(VehicleController.Instance != null) {
			VehicleController.Instance._CanControl = true;
		}
		
		_LoadingLabel.text = "GO";
		_LoadingLabel.fontSize = 140;
		
		_Overlay.gameObject.SetActive(false);

		if (VehicleController.Instance != null)
		{
			VehicleController.Instance._MovePosition.x = 1f;
		}
		_GameScreen2.SetActive(true);
		
		yield return new WaitForSeconds(0.5f);
		_LoadScreen.SetActive(false);
		
		float alpha = 1.0f;
		while(alpha > 0.0f) {
			cG.alpha = alpha;
			alpha -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		cG.alpha = 0.0f;
				
	}
	
	IEnumerator CrashedCoroutine() {
		_DeathCount ++;
		
		_CrashedScreen.SetActive(true);
		_CrashedSubScreen1.SetActive(false);
		_CrashedSubScreen2.SetActive(false);
		_CameraShake.DoShake(0.1f);
		
		_GameScreen1.SetActive(false);
		_GameScreen2.SetActive(false);
		
		CameraController.Instance.target = VehicleController.Instance._DestroyedVersionTransform;
		
		Time.timeScale = 0.8f;
		
		yield return new WaitForSeconds(0.5f);


		while(Time.timeScale > 0.3f) {
			Time.timeScale -= Time.deltaTime * 0.25f;
			yield return new WaitForEndOfFrame();
		}
		
		CameraController.Instance.target = null;
		
		_CrashedSubScreen1.SetActive(true);
		_DistanceLabel.text = string.Empty;
		_CrashedCoinsLabel.text = string.Empty;
		
		if(PlayerPrefs.HasKey(_LevelName)) {
			// Check for a new best scores
			if(_Distance > PlayerPrefs.GetInt(_LevelName)) {
				PlayerPrefs.SetInt(_LevelName, _Distance);
				PlayerPrefs.Save();
				_BestDistance = _Distance;
			}
		}
		else {
			// New level
			PlayerPrefs.SetInt(_LevelName, _Distance);
			PlayerPrefs.Save();
			_BestDistance = _Distance;
		}	

		_DistanceLabel.text = "  分数: " + _Distance;
		if(_BestDistance > 0) {
			_DistanceLabel.text += "\n\n  最高: " + _BestDistance;
		}
		
		_CrashedDistanceLabel.text = _DistanceLabel.text;
		_CrashedCoinsLabel.text = string.Empty + _CoinsCollected;
		_CrashedSubScreen2.SetActive(true);
		print (111111);
		
		
		yield return null;
	}
	
	public void PausePressed() {
		if(Time.timeScale == 1.0f) {
			_PausedScreen.SetActive(true);
			_GameScreen1.SetActive(false);
			_GameScreen2.SetActive(false);
			Time.timeScale = 0.0f;
		}
		else {
			_PausedScreen.SetActive(false);
			_GameScreen2.SetActive(true);
			Time.timeScale = 1.0f;
			_GameScreen1.SetActive(true);
		}
	}
	
	public void OnGround() {
		_IsOnGround = true;
	}
	
	public void OffGround() {
		_IsOnGround = false;
	}
	
	public void LeftStart() {
		if(VehicleController.Instance != null) {
			VehicleController.Instance._SteerValue = 1.0f;
		}
	}
	
	public void LeftStop() {
		if(VehicleController.Instance != null) {
			VehicleController.Instance._SteerValue = 0.0f;
		}
	}
	
	public void RightStart() {
		if(VehicleController.Instance != null) {
			VehicleController.Instance._SteerValue = -1.0f;
		}
	}
	
	public void RightStop() {
		if(VehicleController.Instance != null) {
			VehicleController.Instance._SteerValue = 0.0f;
		}
	}
	
	IEnumerator FadeMusic(bool fadeIn) {
		if(_MusicOn) {
			if(fadeIn) {
				while(_MusicAudioSource.volume < 0.5f) {
					_MusicAudioSource.volume += Time.deltaTime;
					
					yield return new WaitForEndOfFrame();
				}
			}
			else {
				while(_MusicAudioSource.volume > 0.2f) {
					_MusicAudioSource.volume -= Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
			}
		}
		yield return null;
	}
	
	public void SoundButton() {
		if(AudioListener.volume == 1.0f) {
			AudioListener.volume  = 0.0f;
			_SoundIconOn.SetActive(false);
			_SoundIconOff.SetActive(true);
			_SoundIconOn1.SetActive(false);
			_SoundIconOff1.SetActive(true);
		}
		else {
			AudioListener.volume = 1.0f;
			_SoundIconOn.SetActive(true);
			_SoundIconOff.SetActive(false);
			_SoundIconOn1.SetActive(true);
			_SoundIconOff1.SetActive(false);
		}
	}
	
	public void MusicButton() {
		_MusicOn = !_MusicOn;
		if(_MusicAudioSource.volume > 0.0f) {
			_MusicAudioSource.volume = 0.0f;
			_MusicIconOn.SetActive(false);
			_MusicIconOff.SetActive(true);
		}
		else {
			_MusicAudioSource.volume = 0.2f;
			_MusicIconOn.SetActive(true);
			_MusicIconOff.SetActive(false);
		}
	}
	
	public void PlayButtonSound() {
		_SFXSource.PlayOneShot(_ButtonClip);
	}
	
	public void PlayBoostSound() {
		_SFXSource.PlayOneShot(_BoostClip);
	}
	
	public void PlaySkidSound() {
		_SFXSource.PlayOneShot(_SkidClips[Random.Range(0, _SkidClips.Length)]);
	}
	
	public void PlayOneShot(AudioClip clip) {
		_SFXSource.PlayOneShot(clip);
	}
	
	public void HighscoresButton() {
	}
	
	public void AddCoin(int amount = 1, bool playSound = false)
	{
		_Coins += amount;
		_CoinsCollected += amount;
		
		_LevelLabel.text = string.Empty + _CoinsCollected;


		// all labels
		_RiderSelectCoinsText.text = string.Empty + _Coins;
		
		PlayerPrefs.SetInt("Coins", _Coins);
		PlayerPrefs.Save();
		
		if(playSound) {
			_SFXSource.PlayOneShot(_CoinClip);
		}
	}
	
	public void ShowShop() {
		_ShopPopup.SetActive(true);
	}
	
	public void HideShop() {
		_ShopPopup.SetActive(false);
	}
	
	public void UnlockGameAndRemoveAds() {
		
		// Unlock riders
		for(int i = 0; i < _VehiclePrefabs.Length; i ++) {
			PlayerPrefs.SetInt("Vehicle" + i, 1);
			PlayerPrefs.Save();
		}
		
		// Unlocks levels
		foreach(GameObject level in _Levels) {
			level.GetComponent<LevelButtonScript>().UnlockLevel();
		}
		
		PlayerPrefs.SetInt("Full", 1);
		PlayerPrefs.Save();
		
		_FullGame = true;
	}
	
	public void ShowLevelBuyPopup(LevelButtonScript level) {
		
		if(_Coins >= level._LevelCost) {
			_BuyLevelPopup.SetActive(true);
			_BuyLevelPopupLabel.text = level._LevelName + "\n" + level._LevelCost;
			_LevelToBuy = level;
		}
		else {
			_Popup.SetActive(true);
			_PopLabel.text = "Not Enough Money";
		}
		
	}
	
	public void BuyLevelButton() {
		AddCoin(-_LevelToBuy._LevelCost);
		_LevelToBuy.UnlockLevel();
		_BuyLevelPopup.SetActive(false);
	}
}
