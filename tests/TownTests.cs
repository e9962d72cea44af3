/*
 * Scripted sessions in the town check the traffic cars (spawning, hiding, driving, braking and
 * speed zones), the traffic light phases, the day and night cycle, crashes, street lamps and the
 * water setting. Each test enters the town through Play.Town, often with a seven-value options
 * string where the fourth value sets traffic and the fifth sets water. It then moves objects, sets
 * script fields or holds keys, and checks the scene after a set number of frames.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Water;
using Xunit;

public class TownTests {
	/// <summary>
	/// Traffic cars are read from the list the bot_spawn component keeps, not found by name.
	/// </summary>
	static GameObject[] Bots() { return Play.Get<bot_spawn>("bot_spawn").Bots; }
	/// <summary>
	/// Road points are the positions of every object tagged Point.
	/// </summary>
	static Vector3[] Points() { return GameObject.FindGameObjectsWithTag("Point").Select(p => p.transform.position).ToArray(); }

	[Fact]
	public void Traffic_HighBringsFifteenCarsAtShuffledRoadPoints() {
		// A traffic value of 3 is expected to bring 15 cars.
		Play.Town("3 2 0 3 1 0 0");
		Vector3[] at = Bots().Select(b => b.transform.position).ToArray();
		Assert.Equal(15, at.Length);
		// Each car is matched to the first road point within 0.5 units. Fifteen different matches
		// mean no two cars share a point.
		Assert.Equal(15, at.Select(p => Points().First(q => (q - p).magnitude < 0.5f)).Distinct().Count());
		// If the matched points differed from the first 15 points in their list order only by
		// chance, this check would fail; the spawn is expected to shuffle them.
		Assert.NotEqual(Points().Take(15), at.Select(p => Points().First(q => (q - p).magnitude < 0.5f)));
	}

	[Fact]
	public void Traffic_NoneWhenSetToNo() {
		Play.Town(Play.NoTraffic);
		Assert.Empty(Bots());
		Assert.Null(Play.Obj("bot(Clone)"));
	}

	[Fact]
	public void Traffic_AFarCarIsHiddenAndPutBackAtAFreePointFartherThanDistmin() {
		GameObject car = Play.Town();
		// Moving the player's car to z 190 puts every traffic car out of range.
		car.transform.position = new Vector3(0, 0, 190);
		Play.Do("frames 10");
		Vector3 cam = Play.Obj("camera").transform.position;
		Assert.All(Bots(), b => Assert.False(b.activeSelf));
		// A car whose target equals its own position has just been put back on a road point, and
		// that point must be more than 50 units from the camera.
		GameObject moved = Bots().First(b => b.GetComponent<bot_AI>().target.position == b.transform.position);
		Assert.True((moved.transform.position - cam).magnitude > 50);
		// Back at the origin, five frames are enough for every car to become active again.
		car.transform.position = Vector3.zero;
		Play.Do("frames 5");
		Assert.All(Bots(), b => Assert.True(b.activeSelf));
	}

	[Fact]
	public void TrafficCars_DriveFromPointToPointBlinkingForTheirTurnsInRandomColours() {
		Play.Town();
		bot_AI bot = Bots()[0].GetComponent<bot_AI>();
		Vector3 start = bot.transform.position;
		Transform first = bot.target;
		pointNext from = first.GetComponent<pointNext>();
		// The loop waits up to 500 frames for the car to pick its next point.
		for (int i = 0; i < 100 && bot.target == first; i++) Play.Do("frames 5");
		// The new target must be one of the first point's NextPoint entries, and forPovor at the
		// same index gives the blinker the car must use.
		int k = System.Array.IndexOf(from.NextPoint, bot.target);
		Assert.True(k >= 0);
		Assert.Equal(from.forPovor[k], bot.povor);
		Play.Do("frames 300");
		Assert.True((bot.transform.position - start).magnitude > 20);
		// The speed limit check allows 20% plus 2 over maxSpeed.
		Assert.True(bot.GetComponent<realspeed>().spe <= bot.maxSpeed * 1.2f + 2);
		Assert.NotEqual(0, bot.transform.FindChild("botwheelRL").GetComponent<bot_wheels>().rot);
		Assert.Equal(bot.GetComponent<bot_engine>().strangl, bot.transform.FindChild("botwheelFL").GetComponent<WheelCollider>().steerAngle);
		Color body = bot.transform.FindChild("body").GetComponent<MeshRenderer>().sharedMaterials[0].color;
		// The body colour must be one of the colours in the bot prefab's random_color list.
		Assert.Contains(body, Play.Get<bot_spawn>("bot_spawn").Bot.GetComponent<random_color>().col);
		bool right = false;
		// Over 30 frames the left blinker never lights, and the right one lights at least once
		// exactly when povor is 2.
		for (int i = 0; i < 30; i++) { Play.Do("frames 1"); right |= bot.PovorR.activeSelf; Assert.False(bot.PovorL.activeSelf); }
		Assert.Equal(bot.povor == 2, right);
	}

	[Fact]
	public void TrafficCars_BrakeWithTheirBrakeLightWhenTheirSensorsSeeACarAhead() {
		GameObject car = Play.Town();
		Transform bot = Bots()[0].transform;
		Play.Do("frames 50");
		// The player's car is placed 7 units straight ahead of the traffic car, in reach of its
		// sensors.
		car.transform.position = bot.position + bot.forward * 7;
		Play.Do("frames 1");
		Assert.True(bot.GetComponent<bot_AI>().stop);
		// Braking is full: brk equals brktorq, the rear wheel gets no motor torque and the stop
		// light is on.
		Assert.Equal(bot.GetComponent<bot_engine>().brk, bot.GetComponent<bot_engine>().brktorq);
		Assert.Equal(0, bot.FindChild("botwheelRL").GetComponent<WheelCollider>().motorTorque);
		Assert.True(bot.FindChild("stop").gameObject.activeSelf);
	}

	[Fact]
	public void SpeedZones_ACarEnteringSlowsToInspeedAndLeavingGetsOutspeed() {
		Play.Town();
		bot_AI bot = Bots()[0].GetComponent<bot_AI>();
		bot_SpeedSektor zone = Play.Get<bot_SpeedSektor>("speedzone");
		// The other cars are lifted 50 units so that they cannot trigger the sensors.
		foreach (GameObject other in Bots().Skip(1)) other.transform.position += Vector3.up * 50;
		// The car is placed facing -z, stopped and aimed at a point with x above 39.9 so that it
		// drives through the speed zone.
		bot.transform.position = new Vector3(40, 0, 44);
		bot.transform.rotation = Quaternion.Euler(0, 180, 0);
		bot.GetComponent<Rigidbody>().velocity = Vector3.zero;
		bot.target = GameObject.FindGameObjectsWithTag("Point").First(p => p.transform.position.x > 39.9f).transform;
		// The speed limit starts at 60 and changes to inspeed on entering, then to outspeed after
		// leaving, by which time the car is below z 24.
		for (int i = 0; i < 100 && bot.maxSpeed == 60; i++) Play.Do("frames 5");
		Assert.Equal(zone.inspeed, bot.maxSpeed);
		for (int i = 0; i < 200 && bot.maxSpeed == zone.inspeed; i++) Play.Do("frames 5");
		Assert.Equal(zone.outspeed, bot.maxSpeed);
		Assert.True(bot.transform.position.z < 24);
	}

	[Fact]
	public void TrafficLights_FourTimedPhasesSwitchTheLampGroups() {
		Play.Town();
		Svetofor light = Play.Get<Svetofor>("svetofor");
		string[] groups = { "green", "yellow", "red", "redyellow" };
		// Each start time is 0.01 before a boundary, so one frame crosses it: just before t4 the
		// cycle wraps to phase 0 (green), just before t1 it enters phase 1 (yellow), and so on.
		// Exactly one lamp group is lit in each phase.
		float[] before = { light.t4 - 0.01f, light.t1 - 0.01f, light.t2 - 0.01f, light.t3 - 0.01f };
		for (int n = 0; n < 4; n++) {
			light.time = before[n];
			Play.Do("frames 1");
			Assert.Equal(n, light.n);
			Assert.Equal(groups[n], groups.Single(g => Play.Obj(g).activeSelf));
		}
	}

	[Fact]
	public void TrafficLights_StartAtRandomPointsAndKeepTheirPhaseOnABoundary() {
		Play.Town();
		Svetofor light = Play.Get<Svetofor>("svetofor");
		Assert.InRange(light.time, 0, light.t4);
		light.time = 5;
		Play.Do("frames 1");
		// With t1 moved to 0.02 after the current time, the next frame stops the time exactly on
		// t1 and the phase stays 0.
		light.t1 = light.time + 0.02f;
		Play.Do("frames 1");
		Assert.Equal(light.t1, light.time);
		Assert.Equal(0, light.n);
	}

	[Fact]
	public void DayAndNight_ByDayTheSunStandsAtNoonAndByNightItIsDark() {
		Play.Town();
		Assert.True(Play.Obj("sun").activeSelf);
		// By day the sun points straight down and the sky blend is 0. Night is checked after a new
		// start with the sun off and the blend at 1.
		Assert.Equal(new Vector3(0, -1, 0), Play.Obj("sun").transform.forward);
		Assert.Equal(0, Play.Get<Times>("clock").skymat.GetFloat("_Blend"));
		Play.Town(null, "Night");
		Assert.False(Play.Obj("sun").activeSelf);
		Assert.Equal(1, Play.Get<Times>("clock").skymat.GetFloat("_Blend"));
	}

	[Fact]
	public void DayAndNight_TheSunRisesAndFadesAtDawnAndDuskAndTheHourWraps() {
		Play.Town();
		Times clock = Play.Get<Times>("clock");
		Light sun = Play.Get<Light>("sun");
		// At hour 4, second 30 the sun is at half intensity and 5 degrees up, with the sky blend
		// at 0.25. Hour 19 gives the same intensity and blend at dusk.
		clock.H = 4;
		clock.S = 30;
		Play.Do("frames 1");
		Assert.Equal(0.5f, sun.intensity, 2);
		Assert.Equal(0.25f, clock.skymat.GetFloat("_Blend"), 2);
		Assert.Equal(5, sun.transform.eulerAngles.x, 2);
		clock.H = 19;
		Play.Do("frames 1");
		Assert.Equal(0.5f, sun.intensity, 2);
		Assert.Equal(0.25f, clock.skymat.GetFloat("_Blend"), 2);
		// At 23 hours and 59.99 seconds one frame wraps the hour to 0, where the sun is off.
		clock.H = 23;
		clock.S = 59.99f;
		Play.Do("frames 1");
		Assert.Equal(0, clock.H);
		Assert.False(sun.gameObject.activeSelf);
	}

	[Fact]
	public void Crashes_PlayTheCrashSoundAndAShortLivedSpark() {
		GameObject car = Play.Town(Play.NoTraffic);
		// Reversing in short bursts, for up to 100 tries, until the crash sound plays.
		for (int i = 0; i < 100 && car.GetComponent<AudioSource>().oneShot == null; i++) Play.Do("key S 5");
		Assert.Equal("crash", car.GetComponent<AudioSource>().oneShot.name);
		Assert.NotNull(Play.Obj("spark(Clone)"));
		Play.Do("frames 30");
		// The spark spawned by the crash is gone 30 frames later.
		Assert.Null(Play.Obj("spark(Clone)"));
	}

	[Fact]
	public void StreetLamps_MarkersBecomeLampPostsThatGoDarkWhenKnockedOver() {
		GameObject car = Play.Town(Play.NoTraffic);
		// The stolb markers are replaced, leaving two lamp posts.
		Assert.Null(Play.Obj("stolb"));
		Assert.Equal(2, Host.Objects().Count(o => o.name == "lamppost(Clone)"));
		LensFlare flare = Play.Get<LensFlare>("lamp");
		float far = flare.brightness;
		Play.Do("key S 60");
		// The lamp flare grows brighter as the car comes nearer.
		Assert.True(flare.brightness > far);
		for (int i = 0; i < 100 && car.GetComponent<AudioSource>().oneShot == null; i++) Play.Do("key S 5");
		Play.Do("frames 1");
		// After the crash only one object named lamp and one FixedJoint are found, so the post
		// that was hit no longer has either.
		Assert.Equal(1, Host.Objects().Count(o => o.name == "lamp"));
		Assert.Equal(1, Host.Objects().Count(o => o.GetComponent<FixedJoint>() != null));
	}

	[Theory]
	[InlineData(0, true, false, Water.WaterMode.Simple)]
	[InlineData(1, false, true, Water.WaterMode.Simple)]
	[InlineData(2, false, true, Water.WaterMode.Refractive)]
	public void Water_TheSettingPicksPlainSimpleOrRefractiveWater(int setting, bool plain, bool water, Water.WaterMode mode) {
		// The fifth options value picks the water. 0 shows the plain water object, while 1 and 2
		// show water4 in Simple or Refractive mode.
		Play.Town("3 2 0 1 " + setting + " 0 0");
		Assert.Equal(plain, Play.Obj("water").activeSelf);
		Assert.Equal(water, Play.Obj("water4").activeSelf);
		if (water) Assert.Equal(mode, Play.Get<Water>("water4").waterMode);
	}
}
