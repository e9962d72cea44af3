/*
 * Scripted player sessions check the garage: choosing a car, painting and saving its colours, the
 * options, settings, steering, about and exit menus, the language flag, the orbiting camera, the
 * lights and the FPS label. Each test boots a fresh game through Play, drives it with text
 * commands, and reads back scene objects, drawn GUI entries, script statics and the files written
 * to the save folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests {
	/// <summary>
	/// The garage colour component sits on the object named camera, so every colour check reads it
	/// from there.
	/// </summary>
	static CarColor Colors() { return Play.Get<CarColor>("camera"); }

	[Fact]
	public void CarChoice_StepsThroughTheCarsWrapsAroundAndWearsTheirSavedColours() {
		Play.Garage();
		Play.Do("click >", "frames 1");
		Assert.NotNull(Play.Obj("garagecar1(Clone)"));
		Assert.Null(Play.Obj("garagecar0(Clone)"));
		// Going left twice from car 1 gives 1 → 0 → 5, so stepping below the first car wraps to
		// the last one.
		Play.Do("click <", "click <", "frames 2");
		Assert.Equal(5, spawn.numbcar);
		Assert.NotNull(Play.Obj("garagecar5(Clone)"));
		// After the wrap the material must show car 5's red value, not the one left over from the
		// previous car.
		Assert.Equal(0.4926471f, Colors().mat1.color.r, 5);
		// From car 5 one step right wraps back to car 0.
		Play.Do("click >", "frames 1");
		Assert.Equal(0, spawn.numbcar);
	}

	[Fact]
	public void CarColours_PaintAcceptCancelAndCopy() {
		Play.Garage();
		Play.Do("click Color 1", "touch 100 400");
		Color picked = Colors().col1;
		// The touch must have moved green away from 0.5213999, the default that a rewritten save
		// holds.
		Assert.NotEqual(0.5213999f, picked.g, 3);
		// The material takes the picked colour at once, before Accept.
		Assert.Equal(picked.g, Colors().mat1.color.g);
		Play.Do("click Accept");
		string[] lines = File.ReadAllLines(Play.Save("save.n4e"));
		// Accept writes a 36-line save, and the green of colour 1 is stored on its second line.
		Assert.Equal(36, lines.Length);
		Assert.Equal(picked.g, float.Parse(lines[1]), 5);
		// A pick followed by Cancel must leave colour 2 at the red it had before.
		Play.Do("click Color 2", "touch 300 650", "click Cancel", "frames 1");
		Assert.Equal(0.7647059f, Colors().col2.r, 5);
		// Copy gives colour 2 the colour picked for colour 1.
		Play.Do("click Color 2", "click Copy");
		Assert.Equal(picked.g, Colors().col2.g);
	}

	[Fact]
	public void CarColours_ADamagedSaveFileIsWrittenAnewWithTheDefaults() {
		Play.New();
		// A two-line save counts as damaged, so two frames later it must be replaced by a full
		// 36-line file holding the defaults.
		File.WriteAllText(Play.Save("save.n4e"), "1\n2\n");
		Play.Do("frames 2");
		string[] lines = File.ReadAllLines(Play.Save("save.n4e"));
		Assert.Equal(36, lines.Length);
		Assert.Equal("0.5213999", lines[1]);
		Assert.Equal(0.5213999f, Colors().mat1.color.g, 5);
	}

	[Fact]
	public void OptionsMenu_OpensWithABannerThatGoesOnContinue() {
		Play.Garage();
		Play.Do("click Menu");
		// Only entries of kind button are compared, in the order they were drawn.
		Assert.Equal(new[] { "Continue", "Settings", "Control", "About the developer", "Exit" }, Host.drawn.Where(e => e.kind == "button").Select(e => e.text));
		// Opening the menu shows the ad banner, and Continue hides it again and leaves the garage
		// screen with its Into town button.
		Assert.True(admob.Admob.Instance().bannerShown);
		Play.Do("click Continue");
		Assert.False(admob.Admob.Instance().bannerShown);
		Assert.NotNull(Play.Drawn("Into town"));
	}

	[Fact]
	public void Settings_StepThroughTheirValuesAcceptSavesAndCancelRestores() {
		Play.Garage();
		Play.Do("click Menu", "click Settings", "click Quality", "click Car traffic", "click Show FPS");
		Assert.NotNull(Play.Drawn("Quality level: Beautiful"));
		Play.Do("click Accept");
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		// The options file holds seven lines, one value per setting, written only on Accept.
		Assert.Equal(new[] { "4", "2", "0", "2", "1", "1", "0" }, File.ReadAllLines(Play.Save("option.solvaro")));
		// After Accept, Cancel must bring Quality, Reflection and Water back to the saved 4, 2 and
		// 1.
		Play.Do("click Settings", "click Quality", "click Reflection", "click Water", "click Cancel");
		Assert.Equal(4, menuoptions.quallvl);
		Assert.Equal(2, menuoptions.reflect);
		Assert.Equal(1, menuoptions.water);
	}

	[Fact]
	public void Settings_EachWrapsAroundToItsFirstValue() {
		Play.Garage();
		Play.Do("click Menu", "click Settings");
		// The number of clicks for each button is chosen so that, from a fresh save, every setting
		// goes around its range and lands on 0.
		foreach (string b in new[] { "Quality", "Quality", "Quality", "Reflection", "Reflection", "Reflection", "Car traffic", "Car traffic", "Car traffic", "Water", "Water", "Show FPS", "Show FPS" })
			Play.Do("click " + b);
		Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { menuoptions.quallvl, menuoptions.reflect, menuoptions.bots, menuoptions.water, menuoptions.sfps });
	}

	[Fact]
	public void Steering_SwitchesToAccelerometerForTheTownsControls() {
		Play.Garage();
		Play.Do("click Menu", "click Control", "click Steering");
		Assert.NotNull(Play.Drawn("Steering: Accelerometer"));
		// Accept saves the choice, Day enters the town, and the tilt is then held for 50 frames.
		Play.Do("click Accept", "click Continue", "click Day", "frames 3", "tilt -0.5", "frames 50");
		// The seventh line of the options file stores the steering mode, 1 for the accelerometer.
		Assert.Equal("1", File.ReadAllLines(Play.Save("option.solvaro"))[6]);
		// With the accelerometer on, the on-screen A button is not drawn, the steering input
		// follows the tilt below -0.5, and the camera rolls more than 10 degrees.
		Assert.Null(Play.Drawn("A"));
		Assert.True(control.H < -0.5f);
		Assert.True(Play.Obj("camera").transform.eulerAngles.z > 10);
	}

	[Fact]
	public void Steering_CancelKeepsTheSavedChoice() {
		Play.Garage();
		Play.Do("click Menu", "click Control", "click Steering", "click Cancel");
		Assert.Equal(0, menuoptions.rulen);
	}

	[Fact]
	public void About_OpensTheDevelopersPages() {
		Play.Garage();
		Play.Do("click Menu", "click About the developer", "click vk.com", "click youtube.com");
		Assert.Equal(new[] { "https://vk.com/example.developer", "https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID" }, Host.urls);
	}

	[Fact]
	public void Exit_AsksThenNoGoesBackAndYesEndsTheGame() {
		Play.Garage();
		Play.Do("click Menu", "click Exit");
		Assert.NotNull(Play.Drawn("Are you sure?"));
		Play.Do("click No");
		// No returns the menu index to 1 without quitting.
		Assert.Equal(1, menuoptions.ind);
		Play.Do("click Exit", "click Yes");
		Assert.True(Host.quit);
	}

	[Fact]
	public void Language_AFlagTouchSwitchesTheTextsAndTheNextStart() {
		Play.Garage();
		// The touch lands on the language flag, so the menu is drawn again in the other language.
		Play.Do("click Menu", "touch 1150 660", "frames 1");
		Assert.NotNull(Play.Drawn("Продолжить"));
		string folder = Play.Folder;
		// Restarting on the same folder keeps the saved files, so the language chosen before must
		// show at the next start.
		Play.New(null, folder);
		Play.Do("frames 1");
		Assert.NotNull(Play.Drawn("loadRUS"));
		Play.Do("touch 1000 660", "frames 1");
		Assert.NotNull(Play.Drawn("Меню"));
	}

	[Fact]
	public void GarageCamera_TurnsOnItsOwnAfterSevenSecondsAndByDragAndPinch() {
		Play.Garage();
		camorbit orbit = Play.Get<camorbit>("camera");
		Vector3 start = orbit.transform.position;
		Play.Do("frames 50");
		Assert.NotEqual(start, orbit.transform.position);
		// The counter runs on after the drag: 300 frames at the 50 fps the FPS label shows are 6
		// seconds, so timemovex is still above 0. After 60 more frames (7.2 seconds) it has
		// reached 0.
		Play.Do("drag 600 300 10 0 10", "frames 300");
		Assert.True(orbit.timemovex > 0);
		Play.Do("frames 60");
		Assert.Equal(0, orbit.timemovex);
		// Pinch distances far beyond the limits show that the orbit distance is clamped to MinDist
		// and MaxDist.
		Play.Do("pinch 200 400 10");
		Assert.Equal(orbit.MinDist, orbit.distance);
		Play.Do("pinch 400 100 10");
		Assert.Equal(orbit.MaxDist, orbit.distance);
	}

	[Fact]
	public void GarageCamera_ADragOnTheOpenPaletteDoesNotTurnIt() {
		Play.Garage();
		// The drag starts inside the open palette, so it must not start the camera's turn timer.
		Play.Do("click Color 1", "drag 100 400 5 0 5");
		Assert.Equal(0, Play.Get<camorbit>("camera").timemovex);
	}

	[Fact]
	public void GarageLights_KeysAndButtonsSwitchHeadlightsAndBlinkers() {
		Play.Garage();
		// L turns on the headlight and Q the left blinker.
		Play.Do("key L", "key Q", "frames 1");
		Assert.True(Play.Obj("light").activeSelf);
		Assert.True(Play.Obj("povoL").activeSelf);
		// 25 frames later the left lamp has blinked off.
		Play.Do("frames 25");
		Assert.False(Play.Obj("povoL").activeSelf);
		// The touch hits the hazard button: povor becomes 3 and both blinkers switch on and off
		// together, then F clears povor.
		Play.Do("touch 1050 680", "frames 10");
		Assert.Equal(3, controlGar.povor);
		Assert.Equal(Play.Obj("povoL").activeSelf, Play.Obj("povoR").activeSelf);
		Play.Do("key F");
		Assert.Equal(0, controlGar.povor);
	}

	[Fact]
	public void FpsCounter_ShowsAtTheTopLeftWhenSwitchedOn() {
		Play.Garage();
		Assert.DoesNotContain(Host.drawn, e => e.kind == "label");
		Play.Do("click Menu", "click Settings", "click Show FPS", "click Accept", "frames 60");
		// Once switched on, the counter is a label at rect position 0,0 showing " fps: 50.00".
		Assert.Equal(" fps: 50.00", Host.drawn.Single(e => e.kind == "label" && e.rect.x == 0 && e.rect.y == 0).text);
	}
}
