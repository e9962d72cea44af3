/*
 * Each test drives the player's car through the town with traffic turned off and checks the
 * results of key, touch and frame inputs: gears and speed, steering, dashboard needles, engine
 * sound and exhaust, lights and blinkers, grip on each surface, skids, the chase camera's views
 * and the pause menu. Each test begins with Play.Garage or Play.Town, then feeds inputs as strings
 * to Play.Do. It then reads component fields, the active flags of child objects and Host's record
 * of what was drawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DrivingTests {
	/// <summary>
	/// Looks up a direct child of the car by name and returns its first live component of type T; a
	/// child name that is not found makes FindChild return null, and the call then throws.
	/// </summary>
	static T Of<T>(GameObject car, string child) { return car.transform.FindChild(child).GetComponent<T>(); }
	/// <summary>
	/// Reads the child's own active flag, not whether it is active in the hierarchy, so a child
	/// switched on under an inactive parent still counts as on.
	/// </summary>
	static bool On(GameObject car, string child) { return car.transform.FindChild(child).gameObject.activeSelf; }

	[Fact]
	public void Arrival_TheChosenCarStandsAtTheSpawnInItsColoursAndTheCameraFollows() {
		Play.Garage(Play.NoTraffic);
		Play.Do("click >", "click Day", "frames 3");
		GameObject car = Play.Car();
		Assert.Equal("car1(Clone)", car.name);
		Assert.Equal(Play.Obj("spawnpoint").transform.position, car.transform.position);
		Assert.Equal(0.5291075f, Of<MeshRenderer>(car, "body1").sharedMaterials[0].color.g, 5);
		Assert.Same(car.transform, Play.Get<CamCar>("camera").car);
		// After 100 frames of W the car has moved along +z, and the camera should sit distance
		// behind it on z, within half a unit.
		Play.Do("key W 100");
		Assert.Equal(car.transform.position.z - Play.Get<CamCar>("camera").distance, Play.Obj("camera").transform.position.z, 0.5f);
	}

	[Fact]
	public void Driving_WShiftsUpThroughTheGearsAndSBrakesAndShiftsDown() {
		engine e = Play.Town(Play.NoTraffic).GetComponent<engine>();
		// At a standstill the car is in first gear with the stop light on. After 500 frames of W,
		// realsp must pass 40, the gear must reach at least 3 and the light must be off. Ten
		// frames of S must light it again.
		Assert.Equal(1, e.gear);
		Assert.True(e.stop.activeSelf);
		Play.Do("key W 500");
		Assert.True(e.realsp > 40);
		Assert.True(e.gear >= 3);
		Assert.False(e.stop.activeSelf);
		Play.Do("key S 10");
		Assert.True(e.stop.activeSelf);
		Play.Do("key S 100");
		Assert.True(e.gear <= 2);
	}

	[Fact]
	public void Driving_SFromAStopReversesWithTheReverseLight() {
		GameObject car = Play.Town(Play.NoTraffic);
		engine e = car.GetComponent<engine>();
		Play.Do("key S 50");
		// Gear 0 is reverse: holding S from rest lights zads and moves the car back along -z.
		Assert.Equal(0, e.gear);
		Assert.True(e.zads.activeSelf);
		Assert.True(car.transform.position.z < -0.5f);
	}

	[Fact]
	public void Driving_SAndWHeldTogetherStayInNeutral() {
		GameObject car = Play.Town(Play.NoTraffic);
		Play.Do("key W+S 50");
		Assert.Equal(1, car.GetComponent<engine>().gear);
		// An exact zero shows that the car did not creep at all while both pedals were held.
		Assert.Equal(Vector3.zero, car.transform.position);
	}

	[Fact]
	public void Driving_TheOnScreenButtonsDriveAndSteer() {
		GameObject car = Play.Town(Play.NoTraffic);
		// A touch at 1190, 630 held for 50 frames must move the car forward, and a one-frame touch
		// at 260, 630 must set control.H to 1.
		Play.Do("touch 1190 630 50");
		Assert.True(car.transform.position.z > 0.2f);
		Play.Do("touch 260 630 1");
		Assert.Equal(1, control.H);
	}

	[Fact]
	public void Driving_SteeringNarrowsWithSpeedAndSpaceHoldsTheRearWheels() {
		engine e = Play.Town(Play.NoTraffic).GetComponent<engine>();
		Play.Do("key D 2");
		// Standing still, the full steering range str is allowed. After 500 frames of W the limit
		// maxstr must have fallen to 0.33 of str, to three decimals.
		Assert.Equal(e.str, e.maxstr);
		Play.Do("key W 500", "key D+W 1");
		Assert.Equal(0.33f * e.str, e.maxstr, 3);
		Play.Do("key Space");
		// Space sets the rear wheels' brake torque to spbrk and leaves the front wheels unbraked.
		Assert.Equal(e.spbrk, Of<WheelCollider>(e.gameObject, "wheelRL").brakeTorque);
		Assert.Equal(0, Of<WheelCollider>(e.gameObject, "wheelFL").brakeTorque);
	}

	[Fact]
	public void Dashboard_NeedlesTurnWithSpeedAndRevs() {
		engine e = Play.Town(Play.NoTraffic).GetComponent<engine>();
		// At rest the two strl needles read -45 and -20. While driving, the first turns 1.5
		// degrees per unit of realsp, so realsp 60 gives -45 + 90 = 45, and the second follows
		// obor1 from -55.
		Assert.Equal(new[] { -45f, -20f }, Host.drawn.Where(d => d.text == "strl").Select(d => d.rotation));
		Play.Do("key W 400");
		float[] turned = Host.drawn.Where(d => d.text == "strl").Select(d => d.rotation).ToArray();
		Assert.Equal(-45 + e.realsp * 1.5f, turned[0], 3);
		Assert.Equal(-55 + e.obor1 * 0.035f, turned[1], 3);
		Assert.True(turned[0] > 0);
	}

	[Fact]
	public void EngineSoundAndExhaust_FollowTheRevsAndThinWithSpeed() {
		GameObject car = Play.Town(Play.NoTraffic);
		AudioSource sound = Of<AudioSource>(car, "audio1");
		// At idle the engine pitch is 1.325 and the volume is 0.3 times the pitch. Once moving,
		// the volume and the smoke size are both half the pitch, and the smoke's alpha falls with
		// spe: spe 15 gives 1 - 15/30 = 0.5.
		Assert.Equal(1.325f, sound.pitch, 3);
		Assert.Equal(0.3f * 1.325f, sound.volume, 3);
		Play.Do("key W 100");
		ParticleSystem smoke = car.transform.FindChild("exhaust").FindChild("smoke").GetComponent<ParticleSystem>();
		Assert.True(sound.pitch > 1.4f);
		Assert.Equal(0.5f * sound.pitch, sound.volume, 3);
		Assert.Equal(0.5f * sound.pitch, smoke.startSize, 3);
		Assert.Equal(1 - car.GetComponent<realspeed>().spe / 30f, smoke.startColor.a, 3);
	}

	[Fact]
	public void CarLights_LSwitchesHeadlightsAndTheBlinkersBlinkUntilPressedAgain() {
		GameObject car = Play.Town(Play.NoTraffic);
		// At rest light is on and light2 off, and driving switches light2 on. L turns light off,
		// and Q starts the left blinker povoL, which flips every 25 frames until Q is pressed
		// again. F lights both blinkers within a frame.
		Assert.True(On(car, "light"));
		Assert.False(On(car, "light2"));
		Play.Do("key W 10");
		Assert.True(On(car, "light2"));
		Play.Do("key L", "key Q");
		Assert.False(On(car, "light"));
		Assert.True(On(car, "povoL"));
		Play.Do("frames 25");
		Assert.False(On(car, "povoL"));
		Play.Do("frames 25");
		Assert.True(On(car, "povoL"));
		Play.Do("key Q");
		Assert.False(On(car, "povoL"));
		Play.Do("key F", "frames 1");
		Assert.True(On(car, "povoL") && On(car, "povoR"));
	}

	[Fact]
	public void Surfaces_EachWheelTakesTheRoadOrTerrainLayerUnderIt() {
		GameObject car = Play.Town(Play.NoTraffic);
		wheels wheel = Of<wheels>(car, "wheelFL");
		// The car starts on layer 3, whose damping is 0.2; past z 51 it is on layer 1, with
		// damping 0.9.
		Assert.Equal(3, wheel.materialInd);
		Assert.Equal(0.2f, wheel.wheelcol.wheelDampingRate);
		while (car.transform.position.z < 51) Play.Do("key W 10");
		Assert.Equal(1, wheel.materialInd);
		Assert.Equal(0.9f, wheel.wheelcol.wheelDampingRate, 3);
	}

	[Fact]
	public void Surfaces_TheTableOfDampingAndGrip() {
		GameObject car = Play.Town(Play.NoTraffic);
		wheels wheel = Of<wheels>(car, "wheelRR");
		// Both tables are indexed by materialInd: z 55 lies in layer 1, so it gives damping 0.9
		// and grip 0.7. At x -20 the car stays clear of the lawn.
		float[] damping = { 0.7f, 0.9f, 0.45f, 0.2f }, grip = { 0.6f, 0.7f, 0.8f, 1 };
		// the terrain's strips are 10 m wide along z, layer 0 from z 40, lawn at x 4 to 16
		foreach (float z in new[] { 45f, 55, 65, 75 }) {
			car.transform.position = new Vector3(-20, 0, z);
			Play.Do("frames 1");
			Assert.Equal(damping[wheel.materialInd], wheel.wheelcol.wheelDampingRate, 3);
			Assert.Equal(grip[wheel.materialInd], wheel.frictionIntens, 3);
		}
		Assert.Equal(3, wheel.materialInd);
		// At x 9 the car stands on the lawn, which gives index 0. The material name carries "
		// (Instance)" because reading a renderer's material copies it.
		car.transform.position = new Vector3(9, 0, 20);
		Play.Do("frames 1");
		Assert.Equal(0, wheel.materialInd);
		Assert.Equal("city01Grass (Instance)", wheel.materialName);
		// a collider with neither Terr nor a renderer counts as everything else
		GameObject bare = new GameObject("bare");
		// The box is 0.1 thick and centred at y -0.05, so its top lies at y 0, where the car
		// stands.
		bare.AddComponent<BoxCollider>().size = new Vector3(4, 0.1f, 4);
		bare.transform.position = new Vector3(-20, -0.05f, 45);
		car.transform.position = new Vector3(-20, 0, 45);
		Play.Do("frames 1");
		Assert.Equal(3, wheel.materialInd);
		Assert.Equal(0.2f, wheel.wheelcol.wheelDampingRate, 3);
	}

	[Fact]
	public void Skids_TheHandbrakeAtSpeedSmokesSquealsAndLaysMarksThatVanish() {
		GameObject car = Play.Town(Play.NoTraffic);
		// Only the rear wheels are braked by Space, so at speed the rear wheels skid and the front
		// wheels do not.
		Play.Do("key W 200", "key Space 20");
		skid rear = Of<skid>(car, "wheelRL");
		Assert.True(rear.skidwh);
		Assert.False(Of<skid>(car, "wheelFL").skidwh);
		Assert.True(rear.sound.activeSelf);
		Assert.True(rear.particle3.GetComponent<ParticleSystem>().emissionRate > 0);
		Mesh mesh = Host.Objects().First(o => o.name == "Mark").GetComponent<MeshFilter>().mesh;
		Play.Do("frames 251");
		Assert.DoesNotContain(Host.Objects(), o => o.name == "Mark");
		// mesh == null goes through Object's equality, which treats a destroyed object as null;
		// Assert.Null would see only a real null reference.
		Assert.True(mesh == null);
	}

	[Fact]
	public void Skids_HardCorneringSlipsSideways() {
		GameObject car = Play.Town(Play.NoTraffic);
		Play.Do("key W 300", "key W+D 15");
		skid front = Of<skid>(car, "wheelFL");
		// Steering hard at speed must push the front wheel's sideways value to at least skidAtS,
		// which sets the skid flags on both the wheel and the engine.
		Assert.True(front.currentSidewaysValue >= front.skidAtS);
		Assert.True(front.skidwh);
		Assert.True(car.GetComponent<engine>().privwhskid);
	}

	[Fact]
	public void ChaseCamera_CStepsThroughSevenViews() {
		GameObject car = Play.Town(Play.NoTraffic);
		Play.Do("key W 100");
		Transform cam = Play.Obj("camera").transform;
		Assert.True(cam.position.z < car.transform.position.z);
		Assert.True(Play.Get<Camera>("camera").fieldOfView > Play.Get<CamCar>("camera").DefaultFOV);
		// Three presses of C and the touch at 80, 100 together step the view from 0 to 4, and view
		// 4 keeps the default field of view. Two more presses give view 6, and one more wraps back
		// to 0, so there are seven views.
		Play.Do("key C", "key C", "key C", "touch 80 100", "frames 1");
		Assert.Equal(4, Play.Get<CamCar>("camera").zadcam);
		Assert.Equal(car.transform.FindChild("camcar4").position, cam.position);
		Assert.Equal(Play.Get<CamCar>("camera").DefaultFOV, Play.Get<Camera>("camera").fieldOfView);
		Play.Do("key C", "key C", "frames 1");
		Assert.Equal(car.transform.FindChild("camcar6").position, cam.position);
		Play.Do("key C", "frames 1");
		Assert.Equal(0, Play.Get<CamCar>("camera").zadcam);
		// a view set after CamCar's Update is taken up in the next one, though FixedUpdate comes first
		Play.Get<CamCar>("camera").zadcam = 5;
		Play.Do("frames 1");
		Assert.Equal(car.transform.FindChild("camcar5").position, cam.position);
	}

	[Fact]
	public void Pause_EscapeStopsTimeWithABannerAndResumes() {
		GameObject car = Play.Town(Play.NoTraffic);
		Play.Do("key Escape");
		// Pausing sets timeScale to 0 and shows a banner, and W then moves nothing. A second
		// Escape, or the Continue button, resumes time.
		Assert.Equal(0, Time.timeScale);
		Assert.True(admob.Admob.Instance().bannerShown);
		Play.Do("key W 50");
		Assert.Equal(Vector3.zero, car.transform.position);
		Play.Do("key Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.False(admob.Admob.Instance().bannerShown);
		Play.Do("key Escape", "click Continue", "key W 50");
		Assert.True(car.transform.position.z > 0);
	}

	[Fact]
	public void Pause_GarageAsksThenGoesBackThroughAnAdWhenOneIsDue() {
		Play.Town(Play.NoTraffic);
		Play.Do("key Escape", "click Garage", "click No");
		Assert.NotNull(Play.Drawn("Garage"));
		// A negative timeAdmob makes an ad due, so going back to the garage shows a second
		// interstitial before level 1 loads.
		timeAd.timeAdmob = -1;
		Play.Do("click Garage", "click Yes");
		Assert.NotNull(Play.Drawn("WAIT..."));
		Assert.Equal(2, admob.Admob.Instance().interstitialsShown);
		Play.Do("frames 2");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Pause_ExitAsksThenEndsTheGame() {
		Play.Town(Play.NoTraffic);
		Play.Do("key Escape", "click Exit");
		Assert.NotNull(Play.Drawn("Are you sure?"));
		Play.Do("click Yes");
		// Host.quit records that the game asked to quit.
		Assert.True(Host.quit);
	}
}
