/*
 * Drives a run past its countdown and checks the rules that act during it: steering and skid
 * marks, engine pitch and muting, distance scoring with its coin per hundred, moving road pieces
 * forward, coin and water pickups, and the burn, shield, slow and crash effects. Each test sets
 * state directly on VehicleController, LevelController or MenuManager, advances simulated time,
 * and then reads back positions, HP, coins, time scale and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Jobs 6 to 11: the run, and the rules it rests on.</summary>
public class RunTests {
	[Fact]
	public void SteeringTurnsRollsSkidsAgainstTheSlideAndPitchFollowsSpeed() {
		Drive();
		Input.Held.Add(KeyCode.A);
		Engine.Run(2);
		Transform model = Car.transform.GetChild(0);
		// Holding A for two seconds should turn the model to a yaw between 300 and 359, a negative
		// turn wrapped past 360, and carry the vehicle toward positive z.
		Assert.InRange(model.localRotation.eulerAngles.y, 300, 359);
		Assert.InRange(Car._CarBody.localRotation.eulerAngles.z, 1, 5);
		Assert.True(Car.transform.position.z > 1);
		Assert.NotEqual(Quaternion.identity, Car._Wheels[0].localRotation);
		// No skid marks appear while the steering follows the slide.
		Assert.Null(GameObject.Find("SkidMark(Clone)"));
		Input.Held.Clear();
		Input.Held.Add(KeyCode.RightArrow);
		Engine.Frame();
		// Right steers as -1; reversing against the slide is what spawns the first skid mark.
		Assert.Equal(-1, Car._SteerValue);
		Assert.NotNull(GameObject.Find("SkidMark(Clone)"));
		Input.Held.Clear();
		Engine.Frame();
		Assert.Equal(0, Car._SteerValue);
		// A held mouse at x = 100 is expected to steer as +1.
		Input.mousePosition = new Vector3(100, 300);
		Input.MouseHeld = true;
		Engine.Frame();
		Assert.Equal(1, Car._SteerValue);
		AudioSource engine = Car.GetComponent<AudioSource>();
		Rigidbody body = Car.GetComponent<Rigidbody>();
		float pitch = engine.pitch;
		body.velocity = new Vector3(200, 0, 0);
		Engine.Frame();
		// Setting the velocity to 200 along x should raise the engine pitch by 0.01 to 0.1 within
		// one frame.
		Assert.InRange(engine.pitch, pitch + 0.01f, pitch + 0.1f);
		Menu.PausePressed();
		Engine.Frame();
		Assert.Equal(0, engine.volume);
	}

	[Fact]
	public void DistanceLabelShowsScoreAndBestAndEachFullHundredGivesACoin() {
		Select();
		// The best distance is stored under Level, so 40 becomes the best shown on the label.
		PlayerPrefs.SetInt("Level", 40);
		Click("StartLevel");
		Engine.Run(3.6f);
		// The position 99.6 is expected to show as a score of 100 and to cross the first full
		// hundred, which gives one coin. A further second inside the same hundred gives no more.
		Car.transform.position = new Vector3(99.6f, 0, 5);
		int coins = Menu._Coins;
		Engine.Frame();
		Assert.Equal("分数: 100\n\n最高: 40", Menu._DistanceLabel.text);
		Assert.Equal(coins + 1, Menu._Coins);
		Engine.Run(1);
		Assert.Equal(coins + 1, Menu._Coins);
	}

	[Fact]
	public void RoadBehindIsPlacedOneLengthPastTheFrontAndStartObjectsGo() {
		Drive();
		LevelController level = LevelController.Instance;
		Assert.True(level._StartObjects);
		Car.transform.position = new Vector3(100, 0, 5);
		Engine.Frame();
		Assert.False(level._StartObjects);
		Transform roads = level._ActiveRoadsParent.transform;
		// At x = 100, the last road piece is expected at x = 210 and the first at x = 60, which
		// are 150 apart, and the background index should reach 6.
		Assert.Equal(210, roads.GetChild(roads.childCount - 1).position.x);
		Assert.Equal(60, roads.GetChild(0).position.x);
		Assert.Equal(6, level._BackgroundIndex);
	}

	[Fact]
	public void DrivingThroughACoinGivesFiveWithSoundAndEffect() {
		Drive();
		// The first child of the first road piece is a coin that spins every frame.
		Transform coin = LevelController.Instance._ActiveRoadsParent.transform.GetChild(0).GetChild(0);
		Quaternion spin = coin.rotation;
		Engine.Frame();
		Assert.NotEqual(spin, coin.rotation);
		int coins = Menu._Coins;
		Car.transform.position = coin.position;
		Engine.Frame();
		Assert.Equal(coins + 5, Menu._Coins);
		Assert.Same(Menu._CoinClip, Menu._SFXSource.lastOneShot);
		Assert.NotNull(GameObject.Find("CoinCollect(Clone)"));
		Assert.False(coin);
	}

	[Fact]
	public void BurnSpawnsWaterAheadAndDrivingThroughItStopsTheBurn() {
		Drive();
		float x = Car.transform.position.x;
		Car.Burn(4);
		Assert.True(Car._Flames.isPlaying);
		GameObject water = GameObject.Find("WaterPickup(Clone)");
		// The water pickup spawns 150 ahead of the vehicle along x, compared to 2 decimal places.
		Assert.Equal(x + 150, water.transform.position.x, 2);
		Engine.Run(1);
		Assert.True(Car._HP < 10);
		Car.transform.position = water.transform.position;
		Engine.Frame();
		Assert.False(Car._Flames.isPlaying);
		Assert.False(Car._Flames.GetComponent<AudioSource>().isPlaying);
		Assert.False(water);
	}

	[Fact]
	public void BurnLastsTwiceItsAmountAtAQuarterHpASecond() {
		Drive();
		// Burn(1) lasts 2 seconds at 0.25 HP a second, so HP goes from 10 to 9.5. The flames are
		// still on at 1.9 s and off at 2.1 s.
		Car.Burn(1);
		Engine.Run(1.9f);
		Assert.True(Car._Flames.isPlaying);
		Engine.Run(0.2f);
		Assert.False(Car._Flames.isPlaying);
		Assert.Equal(9.5f, Car._HP, 1);
	}

	[Fact]
	public void ShieldDropsDamageUntilItEndsThenDamageFlashesTheLens() {
		Drive();
		FxPro fx = Camera.main.GetComponent<FxPro>();
		Car.Shield(1);
		Assert.True(Car._Shield.activeSelf);
		// While the shield is up, damage is ignored and the lens dirt stays at 0. After it ends, a
		// hit of 5 sets the dirt near 1, and it fades to 0.01 to 0.5 over the next second.
		Car.ChangeHP(-5);
		Assert.Equal(10, Car._HP);
		Assert.Equal(0, fx.LensDirtIntensity);
		Engine.Run(1.1f);
		Assert.False(Car._Shield.activeSelf);
		Car.ChangeHP(-5);
		Assert.Equal(5, Car._HP);
		Assert.InRange(fx.LensDirtIntensity, 0.9f, 1);
		Engine.Run(1);
		Assert.InRange(fx.LensDirtIntensity, 0.01f, 0.5f);
	}

	[Fact]
	public void SlowZeroesVelocityAndHalvesTheForceForItsTime() {
		Drive();
		Assert.True(Car.GetComponent<Rigidbody>().velocity.x > 10);
		// The velocity is zeroed at once; one frame later it reads 3.6 along x, and it recovers
		// past 17 within 2 seconds.
		Car.Slow(1, 0);
		Assert.Equal(Vector3.zero, Car.GetComponent<Rigidbody>().velocity);
		Engine.Frame();
		Assert.Equal(3.6f, Car.GetComponent<Rigidbody>().velocity.x, 2);
		Engine.Run(2);
		Assert.True(Car.GetComponent<Rigidbody>().velocity.x > 17);
	}

	[Fact]
	public void CrashShowsTheWreckShakesSlowsTimeThenShowsAndSavesTheBest() {
		Drive();
		Engine.Run(1);
		Car.Crash();
		// A crash sets the time scale to 0.8 and the camera target to the wreck. After 6 seconds
		// the time scale is about 0.3, and the best is saved and shown with leading spaces.
		Assert.Equal(0.8f, Time.timeScale);
		Transform wreck = CameraController.Instance.target;
		Assert.Equal("WreckBody", wreck.name);
		Engine.Frame();
		Assert.False(Car);
		float shake = Vector3.Distance(wreck.position + new Vector3(-10, 5, 0), Camera.main.transform.position);
		// One frame after the crash, the camera should be shaken by a small offset of up to 0.18
		// from its usual place, and it should settle back within a second.
		Assert.InRange(shake, 0.0001f, 0.18f);
		Engine.Run(1);
		Near(wreck.position + new Vector3(-10, 5, 0), Camera.main.transform.position);
		Engine.Run(5);
		Assert.True(Menu._CrashedSubScreen2.activeSelf);
		Assert.InRange(Time.timeScale, 0.29f, 0.3f);
		int distance = Menu._Distance;
		Assert.Equal(distance, PlayerPrefs.GetInt("Level"));
		Assert.Equal("  分数: " + distance + "\n\n  最高: " + distance, Menu._CrashedDistanceLabel.text);
		Assert.Equal(Menu._CoinsCollected.ToString(), Menu._CrashedCoinsLabel.text);
	}

	[Fact]
	public void HpAtZeroCrashesOnceAndTheBestIsKeptUnlessBeaten() {
		Select();
		PlayerPrefs.SetInt("Level", 10000);
		Click("StartLevel");
		Engine.Run(4);
		VehicleController car = Car;
		// HP at zero followed by a direct Crash call should still leave a single Player-tagged
		// object, and the 10000 best is kept because it was not beaten.
		car.ChangeHP(-100);
		car.Crash();
		Engine.Run(6);
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
		Assert.Equal(10000, PlayerPrefs.GetInt("Level"));
		Assert.EndsWith("最高: 10000", Menu._CrashedDistanceLabel.text);
	}
}
