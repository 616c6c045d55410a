/*
 * Plays the menu side of the game through the shared Play helpers: each test loads a fresh game
 * scene, drives it with taps, clicks, keys and simulated time, and then checks which screens are
 * active, the coin and PlayerPrefs values, and the loaded objects. The flow runs from the loading
 * screen to the main menu, then vehicle select with buying, then level purchase, the countdown,
 * pause, restart and the audio toggles.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>Jobs 1 to 5 and 12 to 16: the screens around a run.</summary>
public class MenuTests {
	[Fact]
	public void LoadingScreenShowsPercentLoadsTheGameAndOpensStoreAddresses() {
		// Loads scene 0 directly instead of going through Play.Load, so PlayerPrefs and input
		// state are left as they are.
		Scenes.Register();
		Engine.LoadScene(0);
		Engine.Frame();
		Text label = GameObject.Find("LoadingLabel").GetComponent<Text>();
		Assert.Equal("LOADING\n0 %", label.text);
		// 0.04 simulated seconds should move the label from 0 % to 50 %.
		Engine.Run(0.04f);
		Assert.Equal("LOADING\n50 %", label.text);
		string output = Output(() => {
			Scenes.Click("COGGButton");
			Scenes.Click("AppStoreButton");
			Scenes.Click("GooglePlayButton");
		});
		// Split gives one more piece than there are matches, so subtracting one counts the logged
		// URL openings: one for each of the three buttons.
		Assert.Equal(3, output.Split("OpenURL: http").Length - 1);
		Assert.Contains("play.google.com", output);
		Engine.Run(0.1f);
		// A destroyed Unity object compares as false, so this checks that the loading scene was
		// replaced by 0.14 seconds.
		Assert.False(label);
		Assert.True(Menu._MainMenu.activeSelf);
	}

	[Fact]
	public void TapOnMainMenuShowsVehicleSelectWithCoinsAndStats() {
		NewGame(() => PlayerPrefs.SetInt("Coins", 70));
		Assert.True(Menu._MainMenu.activeSelf);
		Tap();
		Assert.False(Menu._MainMenu.activeSelf);
		Assert.True(Menu._CharacterSelectScreen.activeSelf);
		Assert.True(Car);
		Assert.Equal("70", Menu._RiderSelectCoinsText.text);
		Assert.Equal(0.5f, Menu._SliderHP.value);
		// The speed slider is expected to show 30000 over 70000, about 0.43, for the vehicle at
		// index 0.
		Assert.Equal(30000f / 70000, Menu._SliderSpeed.value);
		Assert.Equal(0.5f, Menu._SliderHandling.value);
	}

	[Fact]
	public void ChangeCharacterWrapsAndShowsBuyOrStart() {
		Select();
		// Stepping back from index 0 wraps to index 2, which is not owned and shows the Mai button
		// with a price of 1000 in place of the start button.
		Click("PreviousVehicle");
		Assert.Equal(2, Menu._VehiclePrefabIndex);
		Assert.Equal(60000, Car._Speed);
		Assert.True(Menu.Mai.activeSelf);
		Assert.False(Menu._StartLevelButton.activeSelf);
		Assert.Equal("1000", Menu.Mai.transform.Find("text").GetComponent<Text>().text);
		// Stepping forward from index 2 wraps to 0, which is owned from the start, so the start
		// button returns.
		Click("NextVehicle");
		Assert.Equal(0, Menu._VehiclePrefabIndex);
		Assert.False(Menu.Mai.activeSelf);
		Assert.False(Menu._RiderCostLabel.gameObject.activeInHierarchy);
		Assert.True(Menu._StartLevelButton.activeSelf);
		// Switching vehicles must replace the shown vehicle, leaving exactly one Player-tagged
		// object.
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
	}

	[Fact]
	public void GouMaiPaysOwnsAndSavesOrTellsOfTooFewCoins() {
		Select();
		// Coins start at 0 because PlayerPrefs were cleared, so 600 minus the 500 price of index 1
		// leaves 100.
		Menu.AddCoin(600);
		Click("NextVehicle");
		Click("Mai");
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
		Assert.True(Menu._StartLevelButton.activeSelf);
		Click("NextVehicle");
		// Index 2 costs 1000, so with 100 coins the purchase is refused and no coins are taken.
		Click("Mai");
		Assert.Equal("金钱不足", Menu._PopLabel.text);
		Assert.Equal(100, Menu._Coins);
		Click("PreviousVehicle");
		Assert.True(Menu._StartLevelButton.activeSelf);
		// The saved ownership list starts with three entries: index 0 and the index 1 just bought
		// are owned, index 2 is not.
		Assert.StartsWith("true,true,false", PlayerPrefs.GetString("JiaoShe"));
	}

	[Fact]
	public void BuyCharacterOwnsTheVehicleForChangeCharacter() {
		Select();
		Click("NextVehicle");
		// With 0 coins, buying index 1 fails with the English message; after adding exactly 500,
		// the purchase leaves 0.
		Menu.BuyCharacter();
		Assert.Equal("Not Enough Money", Menu._PopLabel.text);
		Menu.AddCoin(500);
		Menu.BuyCharacter();
		Assert.Equal(0, Menu._Coins);
		Assert.True(Menu._StartLevelButton.activeSelf);
		Assert.False(Menu.Mai.activeSelf);
	}

	[Fact]
	public void StartLevelCountsDownThenTheVehicleDrivesWithTheCamera() {
		Select();
		Click("StartLevel");
		Assert.Equal("3", Menu._LoadingLabel.text);
		// The countdown steps once a second; control is only handed to the vehicle when GO shows,
		// just after 3 seconds.
		Engine.Run(1.1f);
		Assert.Equal("2", Menu._LoadingLabel.text);
		Engine.Run(1f);
		Assert.Equal("1", Menu._LoadingLabel.text);
		Assert.False(Car._CanControl);
		Engine.Run(1f);
		Assert.Equal("GO", Menu._LoadingLabel.text);
		Assert.True(Car._CanControl);
		Assert.True(Menu._GameScreen1.activeSelf && Menu._GameScreen2.activeSelf);
		Engine.Run(1f);
		Assert.False(Menu._LoadScreen.activeSelf);
		Assert.InRange(Car.transform.position.x, 10, 20);
		// The camera is expected to trail the vehicle at an offset of (-10, 5, 0).
		Near(Car.transform.position + new Vector3(-10, 5, 0), Camera.main.transform.position);
	}

	[Fact]
	public void PauseStopsTimeEscapeResumesAndButtonPressClearsTheGui() {
		Drive();
		Click("PausePressed");
		Assert.True(Menu._PausedScreen.activeSelf);
		float x = Car.transform.position.x;
		// With the game paused, a full simulated second must not move the vehicle.
		Engine.Run(1);
		Assert.Equal(x, Car.transform.position.x);
		Key(KeyCode.Escape);
		Assert.False(Menu._PausedScreen.activeSelf);
		Assert.True(Menu._GameScreen2.activeSelf);
		Assert.Equal(1, Time.timeScale);
		GameObject gui = new GameObject("InGameGUI");
		GameObject motorcycle = new GameObject("Motorcycle");
		Menu._PausedScreen.GetComponent<LevelSelectButtonPress>().ButtonPress();
		// Unity destroys objects at the end of a frame, so one frame must pass before the
		// Motorcycle object compares as false.
		Engine.Frame();
		Assert.False(gui.activeSelf);
		Assert.False(motorcycle);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void RestartReloadsTheLevelFromResourcesAndShowsVehicleSelect() {
		Drive();
		LevelController level = LevelController.Instance;
		VehicleController car = Car;
		Click("PausePressed");
		Click("RestartPress");
		// The reload takes just over 2 seconds. Afterwards the old level and vehicle are gone, and
		// exactly one Level-tagged object exists.
		Engine.Run(2.1f);
		Assert.False(level);
		Assert.False(car);
		Assert.Single(GameObject.FindGameObjectsWithTag("Level"));
		Assert.True(Menu._CharacterSelectScreen.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void LoadMainMenuShowsTheMenuAndRemovesThePlayer() {
		Drive();
		Click("PausePressed");
		Click("LoadMainMenu");
		Assert.True(Menu._MainMenu.activeSelf);
		Assert.False(Menu._PausedScreen.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
	}

	[Fact]
	public void SoundAndMusicToggleTheirVolumesAndIconsAndMusicFades() {
		NewGame();
		Engine.Run(1);
		Assert.True(Menu._MusicAudioSource.volume >= 0.5f);
		Tap();
		Click("StartLevel");
		Engine.Run(1);
		// Starting a run is expected to fade the music from at least 0.5 to at most 0.2 within a
		// second.
		Assert.True(Menu._MusicAudioSource.volume <= 0.2f);
		Menu.PausePressed();
		Click("SoundButton");
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Menu._SoundIconOff.activeSelf && Menu._SoundIconOff1.activeSelf && !Menu._SoundIconOn.activeSelf);
		Click("SoundButton");
		Assert.Equal(1, AudioListener.volume);
		Assert.True(Menu._SoundIconOn.activeSelf && !Menu._SoundIconOff.activeSelf);
		Click("MusicButton");
		Assert.Equal(0, Menu._MusicAudioSource.volume);
		Assert.True(Menu._MusicIconOff.activeSelf && !Menu._MusicIconOn.activeSelf);
		Click("MusicButton");
		// Turning music back on restores 0.2, the in-run volume, not the louder menu volume.
		Assert.Equal(0.2f, Menu._MusicAudioSource.volume);
		Assert.True(Menu._MusicIconOn.activeSelf);
	}

	[Fact]
	public void LockedLevelShowsItsPriceAndIsBoughtThroughThePopup() {
		Select();
		Assert.Equal("Select", Menu._Levels[0].GetComponent<LevelButtonScript>()._PriceLabel.text);
		// ChangeLevel hides the first level button and shows Level2, priced at 300.
		Click("ChangeLevel");
		Assert.False(Menu._Levels[0].activeSelf);
		Text price = Menu._Levels[1].GetComponent<LevelButtonScript>()._PriceLabel;
		Assert.Equal("300", price.text);
		// Clicking Level2 with 0 coins refuses it; with exactly 300 it opens the popup, whose
		// label gives the level name and price.
		Click("Level2");
		Assert.Equal("Not Enough Money", Menu._PopLabel.text);
		Menu.AddCoin(300);
		Click("Level2");
		Assert.Equal("Level2\n300", Menu._BuyLevelPopupLabel.text);
		Click("BuyLevelButton");
		Assert.Equal(0, Menu._Coins);
		Assert.Equal("Select", price.text);
		// The purchase is recorded as a PlayerPrefs key named after the level.
		Assert.True(PlayerPrefs.HasKey("Level2"));
		Click("Level2");
		Engine.Run(2.1f);
		Assert.Equal("Level2", Menu._LevelName);
		Assert.Single(GameObject.FindGameObjectsWithTag("Level"));
	}

	[Fact]
	public void PaidLevelIsUnlockedOnlyByItsSavedKey() {
		// The key exists but holds 0, so the test shows that unlocking depends on the key being
		// present, not on its value.
		Select(() => PlayerPrefs.SetInt("Level2", 0));
		Click("ChangeLevel");
		Assert.Equal("Select", Menu._Levels[1].GetComponent<LevelButtonScript>()._PriceLabel.text);
		Click("Level2");
		Assert.False(Menu._BuyLevelPopup.activeSelf);
		Assert.Equal("Level2", Menu._LevelName);
	}
}
