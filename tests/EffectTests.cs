/*
 * Checks the cheat code, the camera rig and the small effect scripts. Most tests start from Empty,
 * build bare GameObjects with Play's Add, set component fields directly, then step Engine.Frame or
 * Engine.Run and check positions, velocities and flags. Clip gives an object an Animation with one
 * two-second clip named Open, and Player builds an object tagged Player with a Rigidbody and a
 * Collider for the trigger and push scripts to act on.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Jobs 23 to 25: the cheat code, the camera rig and the effect scripts.</summary>
public class EffectTests {
	[Fact]
	public void CheatCodeCoggGivesFiveHundredAndAWrongKeyStartsOver() {
		Select();
		// X breaks the sequence, so the G G after it completes nothing; typing C O G G afresh then
		// adds 500.
		foreach(KeyCode key in new[] { KeyCode.C, KeyCode.O, KeyCode.X, KeyCode.G, KeyCode.G }) Key(key);
		Assert.Equal(0, Menu._Coins);
		foreach(KeyCode key in new[] { KeyCode.C, KeyCode.O, KeyCode.G, KeyCode.G }) Key(key);
		Assert.Equal(500, Menu._Coins);
	}

	[Fact]
	public void CameraSwitchesOffsetsFadesTheLensAndRestoresItsPoses() {
		Drive();
		CameraController camera = CameraController.Instance;
		Transform t = camera.transform;
		Assert.True(t.forward.x > 0.8f);
		// A one-shot request: after a frame the camera sits at the car plus (-6, 3, 0) and the
		// flag is cleared again.
		camera._OffsetB = true;
		Engine.Frame();
		Near(Car.transform.position + new Vector3(-6, 3, 0), t.position);
		Assert.False(camera._OffsetB);
		camera._OffsetC = true;
		Engine.Frame();
		Near(Car.transform.position + new Vector3(0, 20, -1), t.position);
		FxPro fx = camera.GetComponent<FxPro>();
		// Toggling the lens sets dirt intensity to about 0.9802, which then fades below 0.5 within
		// one second.
		camera.ToggleLensEffect();
		Assert.Equal(0.9802f, fx.LensDirtIntensity, 3);
		Engine.Run(1);
		Assert.InRange(fx.LensDirtIntensity, 0.01f, 0.5f);
		// The camera goes to the car plus (-10, 5, 0) with depth of field aimed at the car; the
		// character screen pose is fixed at (-8, 4, 0).
		camera.ResetCamera(Car.transform);
		Assert.Same(Car.transform, fx.DOFParams.Target);
		Near(Car.transform.position + new Vector3(-10, 5, 0), t.position);
		camera.SetCharacterScreenCamera();
		Near(new Vector3(-8, 4, 0), t.position);
	}

	[Fact]
	public void CloudDriftsRightAndWrapsPastTwenty() {
		Empty();
		CloudController cloud = Add<CloudController>();
		Engine.Frame();
		Vector3 start = cloud.transform.localPosition;
		// The first frame places the cloud somewhere between heights 2 and 4 and depths -19 and
		// -10.
		Assert.InRange(start.y, 2, 4);
		Assert.InRange(start.z, -19, -10);
		Engine.Frame();
		Assert.Equal(start.x + 0.02f, cloud.transform.localPosition.x, 4);
		cloud.transform.localPosition = new Vector3(21, 3, -12);
		Engine.Frame();
		// Each frame adds 0.02 to x; once x is past 20, here 21, it jumps back to -40.
		Assert.Equal(-40, cloud.transform.localPosition.x);
	}

	[Fact]
	public void UVScrollerStepsSpriteFramesAndHidesAfterItsRepeats() {
		Empty();
		GameObject go = new GameObject("Sprite");
		go.SetActive(false);
		Renderer renderer = Add<Renderer>(go);
		renderer.sharedMaterial = new Material();
		UVScroller scroller = Add<UVScroller>(go);
		scroller.FrameRate = 250;
		scroller._LoopForever = false;
		go.SetActive(true);
		Engine.Frame();
		// At 250 frames a second each frame shows a quarter of the texture width, as the 0.25
		// scale shows; after 0.06 seconds, about 15 frames, with looping off the renderer is
		// hidden.
		Assert.Equal(0.25f, renderer.sharedMaterial.GetTextureOffset("_MainTex").x);
		Assert.Equal(0.5f, renderer.sharedMaterial.GetTextureOffset("_MainTex").y);
		Assert.Equal(0.25f, renderer.sharedMaterial.GetTextureScale("_MainTex").x);
		Engine.Run(0.06f);
		Assert.False(renderer.enabled);
	}

	static Animation Clip(GameObject go) {
		Animation animation = Add<Animation>(go);
		animation.AddClip(new AnimationClip { length = 2 }, "Open");
		return animation;
	}

	[Fact]
	public void AnimationDelayHoldsTheClipForItsDelay() {
		Empty();
		GameObject go = new GameObject("Door");
		Animation animation = Clip(go);
		// The clip is started before AnimationDelay is added; after a frame it is held, and it
		// plays again once 0.5 seconds have passed.
		animation.Play();
		Add<AnimationDelay>(go)._Delay = 0.5f;
		Engine.Frame();
		Assert.False(animation.IsPlaying("Open"));
		Engine.Run(0.5f);
		Assert.True(animation.IsPlaying("Open"));
	}

	[Fact]
	public void AnimationModAndReverserRunTheClipBackFromItsEnd() {
		Empty();
		GameObject go = new GameObject("Door");
		Animation animation = Clip(go);
		AnimationMod mod = Add<AnimationMod>(go);
		mod._ClipName = "Open";
		mod._Reverse = true;
		mod._Speed = 2;
		// Reversed at speed 2, the clip starts from its end at 2 and runs back at 2 a second, so
		// 0.1 seconds leave it near 1.8.
		Engine.Run(0.1f);
		Assert.True(animation.IsPlaying("Open"));
		Assert.Equal(-2, animation["Open"].speed);
		Assert.InRange(animation["Open"].time, 1.8f, 1.97f);
		GameObject other = new GameObject("Flag");
		Animation flag = Clip(other);
		Add<AnimationReverser>(other)._ClipName = "Open";
		Engine.Frame();
		Assert.True(flag.IsPlaying("Open"));
		Assert.Equal(-1, flag["Open"].speed);
		// Speed -1 from the end: the 1.98 expected after one frame matches a step of 0.02.
		Assert.Equal(1.98f, flag["Open"].time, 3);
	}

	static GameObject Player(Vector3 position) {
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.transform.position = position;
		Add<Rigidbody>(player);
		Add<Collider>(player);
		return player;
	}

	[Fact]
	public void ActivateOnTriggerShowsItsChildrenWhenAPlayerEnters() {
		Empty();
		GameObject zone = new GameObject("Zone");
		GameObject child = new GameObject("Ramp");
		child.transform.parent = zone.transform;
		Add<Collider>(zone).isTrigger = true;
		Add<ActivateOnTrigger>(zone);
		// The child is hidden before any frame runs; a player at x 5 leaves it hidden, and moving
		// the player into the zone shows it.
		Assert.False(child.activeSelf);
		GameObject player = Player(new Vector3(5, 0, 0));
		Engine.Frame();
		Assert.False(child.activeSelf);
		player.transform.position = Vector3.zero;
		Engine.Frame();
		Assert.True(child.activeSelf);
	}

	[Fact]
	public void FanPushesAPlayerInsideAlongItsUp() {
		Empty();
		GameObject fan = new GameObject("Fan");
		Add<Collider>(fan).isTrigger = true;
		Add<FanController>(fan)._Strength = 1000;
		Rigidbody body = Player(Vector3.zero).GetComponent<Rigidbody>();
		Engine.Run(0.1f);
		// The fan is unrotated, so its up is world up: the player gains upward speed and none
		// along x.
		Assert.True(body.velocity.y > 0.5f);
		Assert.Equal(0, body.velocity.x);
	}

	[Fact]
	public void ToggleOnOffSwitchesParticlesAndColliderByItsTimes() {
		Empty();
		GameObject hazard = new GameObject("Steam");
		ParticleSystem particles = Add<ParticleSystem>(hazard);
		Collider collider = Add<Collider>(hazard);
		ToggleOnOff toggle = Add<ToggleOnOff>(hazard);
		toggle._ParticleSystem = particles;
		toggle._OnTime = 1;
		toggle._OffTime = 0.5f;
		particles.Play();
		// On for 1 second, off for 0.5: still on at 0.98, particles and collider both off at 1.02,
		// both on again at 1.52.
		Engine.Run(0.98f);
		Assert.True(particles.isPlaying);
		Engine.Run(0.04f);
		Assert.False(particles.isPlaying || collider.enabled);
		Engine.Run(0.5f);
		Assert.True(particles.isPlaying && collider.enabled);
	}

	[Fact]
	public void FollowLookAtDestroySelfAndLimbStretchHackMoveTheirObjects() {
		Empty();
		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(10, 2, 3);
		Follow follow = Add<Follow>();
		follow._Target = target;
		LookAtBehaviour look = Add<LookAtBehaviour>();
		look.Target = target;
		LimbStretchHack limb = Add<LimbStretchHack>();
		limb.transform.parent = target;
		limb.transform.localPosition = new Vector3(1, 2, 3);
		Engine.Frame();
		limb.transform.localPosition = new Vector3(4, 4, 4);
		Engine.Frame();
		// The follower ends at the target plus (300, -7, 0), the looker at the origin faces along
		// the target's direction, and the limb's local position is put back to the (1, 2, 3) it
		// had at the first frame.
		Near(new Vector3(310, -5, 3), follow.transform.position);
		Near(target.position.normalized, look.transform.forward);
		Near(new Vector3(1, 2, 3), limb.transform.localPosition);
		Add<DestroySelf>(look.gameObject).OnDestroySelf();
		Assert.False(look.gameObject.activeSelf);
	}

	[Fact]
	public void NitroAndImpulseKeysPushTheRigidbody() {
		Empty();
		GameObject car = Player(Vector3.zero);
		Rigidbody body = car.GetComponent<Rigidbody>();
		Add<VehicleNitro>(car).mode = VehicleNitro.Mode.Impulse;
		Add<EVP.RigidbodyImpulse>(car);
		body.velocity = new Vector3(0, 0, 45);
		Key(KeyCode.N);
		// N adds 10 to the forward speed of 45, a second N adds nothing, and E gives an upward
		// speed of 6.
		Assert.Equal(55, body.velocity.z, 3);
		Key(KeyCode.N);
		Assert.Equal(55, body.velocity.z, 3);
		Key(KeyCode.E);
		Assert.Equal(6, body.velocity.y, 3);
	}

	[Fact]
	public void GroundMaterialLookupReturnsTheFirstMatchOrNull() {
		Empty();
		PhysicMaterial ice = new PhysicMaterial();
		EVP.GroundMaterialManager manager = Add<EVP.GroundMaterialManager>();
		manager.groundMaterials = new[] { new EVP.GroundMaterial { grip = 1 }, new EVP.GroundMaterial { physicMaterial = ice, grip = 0.2f }, new EVP.GroundMaterial { physicMaterial = ice } };
		// The first entry has no physic material, so ice matches the second entry (grip 0.2) ahead
		// of the third; an unlisted material gives null.
		Assert.Equal(0.2f, manager.GetGroundMaterial(ice).grip);
		Assert.Null(manager.GetGroundMaterial(new PhysicMaterial()));
	}
}
