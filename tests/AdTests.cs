/*
 * Drives the whole game through the Play helpers to check the full-game unlock and the ad rewards:
 * a test opens a screen with Select, Drive or NewGame, acts with Click, Tap or Engine frames, and
 * then reads the menu's fields and the values held in PlayerPrefs. Advertisement.NextResult is set
 * before a click to choose how the next ad ends, and Output captures printed text so ad requests
 * can be seen. PlayerPrefs written in the lambda given to Select act as saved progress that the
 * menu is expected to find.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Play;

/// <summary>Jobs 17 to 22: the full game, and the ads that reward coins or a revive.</summary>
public class AdTests {
	[Fact]
	public void UnlockGameOwnsEveryVehicleAndLevelAndHidesTheRewardButton() {
		Select();
		Assert.True(Menu._RewardButton.activeSelf);
		Menu.UnlockGameAndRemoveAds();
		Engine.Frame();
		Assert.False(Menu._RewardButton.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Full"));
		// Another vehicle showing the start button, and the second level's label reading Select
		// rather than a price, show that vehicles and levels are both owned.
		Click("PreviousVehicle");
		Assert.True(Menu._StartLevelButton.activeSelf);
		Click("ChangeLevel");
		Assert.Equal("Select", Menu._Levels[1].GetComponent<LevelButtonScript>()._PriceLabel.text);
	}

	[Fact]
	public void RewardButtonStaysHiddenInASavedFullGame() {
		Select(() => PlayerPrefs.SetInt("Full", 1));
		Assert.False(Menu._RewardButton.activeSelf);
	}

	[Fact]
	public void FinishedRewardedVideoGivesFiftyCoins() {
		Select();
		Click("ShowRewardAd");
		Assert.True(Menu._Popup.activeSelf);
		Assert.Equal("You earned 50 coins", Menu._PopLabel.text);
		// Read back from PlayerPrefs, so the 50 coins are already stored once the ad finishes.
		Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void SkippedOrFailedRewardedVideoShowsItsMessageAndGivesNoCoins() {
		Select();
		Advertisement.NextResult = ShowResult.Skipped;
		Click("ShowRewardAd");
		Assert.True(Menu._Popup.activeSelf);
		Assert.Equal("You skipped the ad :(", Menu._PopLabel.text);
		// Closed so the failed-ad message is checked on a fresh popup.
		Click("ClosePopup");
		Advertisement.NextResult = ShowResult.Failed;
		Click("ShowRewardAd");
		Assert.True(Menu._Popup.activeSelf);
		Assert.Equal("The ad failed to be shown", Menu._PopLabel.text);
		Assert.Equal(0, Menu._Coins);
	}

	[Fact]
	public void FaQiangAdGivesAThousandCoinsToTheBalanceAndNoOtherButton() {
		Select();
		Scenes.Click("FaQiang");
		Assert.Equal("点击广告免费领取1000金币", Menu._PopLabel.text);
		// The label changes only after a frame; the other ad's count key staying unset shows that
		// the two ads count their claims apart.
		Engine.Frame();
		Assert.Equal(1000, Menu._Coins);
		Assert.Equal("1000", Menu._RiderSelectCoinsText.text);
		Assert.Equal("已成功获得1000金币", Menu._PopLabel.text);
		Assert.Equal(1, PlayerPrefs.GetInt("ChiShu12312"));
		Assert.Equal(DateTime.Now.Date, DateTime.Parse(PlayerPrefs.GetString("PuFuJieMianGG_QianDaoShiJian")).Date);
		Assert.False(PlayerPrefs.HasKey("PuFuJieMianGG_ChiShu"));
	}

	[Fact]
	public void FaQiangHidesAtFiveClaimsResetsOnANewDayAndToastsAFailedAd() {
		string today = DateTime.Now.ToString();
		Select(() => { PlayerPrefs.SetString("PuFuJieMianGG_QianDaoShiJian", today); PlayerPrefs.SetInt("ChiShu12312", 4); });
		Click("FaQiang");
		// Starting from 4 claims today, one more makes 5 and the button is removed.
		Assert.Null(GameObject.Find("FaQiang"));
		Select(() => { PlayerPrefs.SetString("PuFuJieMianGG_QianDaoShiJian", today); PlayerPrefs.SetInt("ChiShu12312", 5); });
		Assert.Null(GameObject.Find("FaQiang"));
		// The same 5 claims dated yesterday count as a new day, so the button is back and can be
		// clicked.
		string yesterday = DateTime.Now.AddDays(-1).ToString();
		Select(() => { PlayerPrefs.SetString("PuFuJieMianGG_QianDaoShiJian", yesterday); PlayerPrefs.SetInt("ChiShu12312", 5); });
		Advertisement.NextResult = ShowResult.Failed;
		Click("FaQiang");
		Assert.Equal("未成功点击广告无法领取奖励", Menu._PopLabel.text);
		Assert.Equal(0, Menu._Coins);
	}

	[Fact]
	public void PiFuGouMaiAdAddsThreeHundredToTheBalanceOnceADay() {
		Select();
		Click("PiFuGouMai");
		Assert.Equal("已成功获得300金币", Menu._PopLabel.text);
		// A second claim on the same day adds nothing: the balance stays 300, not 600, and the
		// count stays 1.
		Click("PiFuGouMai");
		Assert.Equal(300, Menu._Coins);
		Assert.Equal(300, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("PuFuJieMianGG_ChiShu"));
		Assert.False(PlayerPrefs.HasKey("ChiShu12312"));
	}

	[Fact]
	public void AdButtonsHideWhenClaimedTodayOrWhenTheAdTypeIsNotTwoOrThree() {
		Select(() => PlayerPrefs.SetString("PuFuJieMianGG_QianDaoShiJian", DateTime.Now.ToString()));
		Assert.Null(GameObject.Find("PiFuGouMai"));
		Assert.NotNull(GameObject.Find("FaQiang"));
		NewGame();
		GameObject.FindGameObjectWithTag("Musice").GetComponent<GuangGao_QuanJu>().GgType = 1;
		Tap();
		Assert.Null(GameObject.Find("FaQiang"));
		Assert.Null(GameObject.Find("PiFuGouMai"));
	}

	[Fact]
	public void FuHuoRevivesAtTheWreckAndTheRunGoesOn() {
		Drive();
		Engine.Run(1);
		Car.Crash();
		Engine.Run(1);
		// One second after the crash the revive button can't be clicked yet; it is tried again
		// five seconds later.
		Assert.False(Scenes.Click("FuHuo"));
		Engine.Run(5);
		float x = GameObject.Find("Wreck(Clone)").transform.position.x;
		Click("FuHuo");
		Assert.Equal("成功复活", Menu._PopLabel.text);
		// The car is put back at the wreck's x to one decimal place and a countdown from 3 starts;
		// 3.6 seconds later the player steers again and the car has moved over 5 units on.
		Assert.Equal(x, Car.transform.position.x, 1);
		Assert.Equal("3", Menu._LoadingLabel.text);
		Assert.Null(GameObject.Find("Wreck(Clone)"));
		Engine.Run(3.6f);
		Assert.True(Car._CanControl);
		Assert.False(Menu._CrashedScreen.activeSelf);
		Assert.True(Car.transform.position.x > x + 5);
	}

	[Fact]
	public void MainMenuAndCrashScreenAskForInterstitialAds() {
		Assert.Contains("Ad: video", Output(() => NewGame()));
		Tap();
		Click("StartLevel");
		Engine.Run(3.6f);
		Assert.Contains("Ad: video", Output(() => Car.Crash()));
	}
}
