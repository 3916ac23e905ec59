/*
 * Plays the game through a Host the way a player would, one scenario per test, and checks the
 * resulting objects, PlayerPrefs and the text that Host.Run returns. Race makes a new host, passes
 * each given pref to it as a "pref" command and then loads the "loading" level. Scene, Player and
 * Bot look up the race objects again on every call, so they only work after a race level is loaded
 * and they see whatever scene the engine holds at that moment. Drive places a car and sets its
 * velocity before time passes, and Ads captures console output so that printed ad messages can be
 * asserted.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state: tests run one at a time, each on a new host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, played through the host as a player would.
public class JobTests
{
	/// <summary>
	/// The prefs are set before the level loads, so the race starts with them in place; each entry
	/// is a "key value" pair as Run expects it.
	/// </summary>
	internal static Host Race(params string[] prefs)
	{
		Host h = new Host();
		foreach (string pref in prefs)
			h.Run("pref " + pref);
		h.Run("load loading");
		return h;
	}

	internal static mainSceneScript Scene()
	{
		// Find returns null when no active object has this name, so this call throws if no race
		// level is loaded.
		return GameObject.Find("mainSceneScript").GetComponent<mainSceneScript>();
	}

	internal static CarControl Player()
	{
		return Scene().currentVhicle.GetComponent<CarControl>();
	}

	internal static CarControl Bot(int i)
	{
		return Scene().bots[i].GetComponent<CarControl>();
	}

	// Sends a car at a point from an offset, at a speed, and lets the game run.
	internal static void Drive(Host h, Component car, Vector3 to, Vector3 from, float speed, float seconds = 0.5f)
	{
		// The car is placed at to + from and sent back along from, so it heads for to; for
		// example, with from (0, 0, -6) and speed 15 it starts 6 units short on z, moves at +15 on
		// z and covers the gap in 0.4 s, inside the default 0.5 s wait.
		car.transform.position = to + from;
		car.rigidbody.velocity = from.normalized * -speed;
		h.Run("wait " + seconds);
	}

	internal static string Ads(Func<string> run)
	{
		// The console is swapped for a StringWriter during the call, and the captured text is
		// appended to the call's result so that printed ad lines can be searched; the finally
		// block puts the old writer back even when run throws, so later tests are unaffected.
		TextWriter console = Console.Out;
		StringWriter captured = new StringWriter();
		Console.SetOut(captured);
		try
		{
			return run() + captured;
		}
		finally
		{
			Console.SetOut(console);
		}
	}

	[Fact]
	public void MainMenu()
	{
		Host h = new Host();
		// The screen is 800 by 480 here, so the main texture is expected to cover the whole
		// screen.
		Assert.Contains("texture mainTexture 0 0 800 480", h.Run("show"));
		GameObject effect = GameObject.Find("mainMenuScript").GetComponent<mainMenuScript>().loadingEffect;
		Assert.False(effect.activeSelf);
		Assert.Contains("level garage", h.Run("tap 600 330"));
		Assert.True(effect.activeSelf);
		Assert.True(PlayerPrefs.HasKey("isFreeRide"));
		Assert.Equal(0, PlayerPrefs.GetInt("isFreeRide"));

		Assert.Contains("level options", new Host().Run("tap 600 420"));
		h = new Host();
		Assert.Contains("quit", h.Run("tap 760 40"));
		Assert.True(h.quit);
	}

	[Fact]
	public void Garage()
	{
		Host h = new Host();
		// With track5 at 1 the garage is expected to store car2open as 1, and with track10 at 0 it
		// is expected to leave car3open unset.
		h.Run("pref track5 1");
		h.Run("pref track10 0");
		h.Run("pref playerMoney 250");
		h.Run("load garage");
		changeCarScript garage = GameObject.Find("changeCarScript").GetComponent<changeCarScript>();
		Assert.Equal(250, garage.playerMoney);
		Assert.Equal(1, PlayerPrefs.GetInt("car2open"));
		Assert.False(PlayerPrefs.HasKey("car3open"));
		Assert.Contains("car car1RccPrefab(Clone) pos 0 0 0", h.Run("show"));

		// A left tap on the first car wraps round to car12, the last car; the next two right taps
		// go to car1 and then car2.
		h.Run("tap 50 215");
		string shown = h.Run("show");
		Assert.Contains("car car12RccPrefab(Clone)", shown);
		Assert.DoesNotContain("car car1RccPrefab", shown);
		h.Run("tap 740 215");
		h.Run("tap 740 215");
		Assert.Contains("car car2RccPrefab(Clone)", h.Run("show"));

		// One RotateCar message is expected to turn both the circle and the car by 1 degree about
		// y.
		h.Run("send changeCarScript RotateCar");
		Assert.Equal(1, garage.circle.transform.eulerAngles.y, 3);
		Assert.Equal(1, garage.currentVhicle.transform.eulerAngles.y, 3);

		Assert.Contains("level loading", h.Run("tap 700 420"));
		// Choosing car2 stores index 1, so carIndex counts from zero.
		Assert.Equal(1, PlayerPrefs.GetInt("carIndex"));
		// On a new host car2 is expected to be locked, so the select button must show the unlock
		// hint and must not start a race.
		h = new Host();
		h.Run("load garage");
		h.Run("tap 740 215");
		Assert.Contains("button \"Car is locked Complete level 5 to unlock\"", h.Run("show"));
		Assert.DoesNotContain("level loading", h.Run("tap 700 420"));
		Assert.Contains("level mainMenu", h.Run("tap 50 420"));
	}

	[Fact]
	public void RaceSetUp()
	{
		// isButtons 0 is expected to hide the left button and switch off button input, and
		// cameraFar sets the far plane; the second race, with no prefs, checks the defaults of 200
		// and a visible button.
		Host h = Race("isButtons 0", "cameraFar 350.5");
		Assert.Contains("texture buttonUp 660 280 160 160", h.Run("show"));
		mainSceneScript s = Scene();
		CarControl player = Player();
		Assert.Equal("car1RccPrefab(Clone)", player.gameObject.name);
		Assert.Equal(Vector3.zero, player.transform.position);
		Assert.True(player.human);
		Assert.Equal(Color.green, player.marker.renderer.material.color);
		Assert.Equal(4, s.bots.Count);
		for (int i = 0; i < 4; i++)
		{
			CarControl bot = Bot(i);
			Assert.False(bot.human);
			Assert.False(bot.randomTargets);
			Assert.Equal(Color.red, bot.marker.renderer.material.color);
			Assert.Equal("bot" + (i + 1) + "health", bot.carHealth.name);
			Assert.Equal(5, bot.target.Count);
			Assert.Same(s.currentVhicle, bot.target[0]);
			Assert.Same(s.currentVhicle, bot.target[4]);
			Assert.DoesNotContain(bot.gameObject, bot.target);
		}
		Assert.False(s.buttonLeft.gameObject.activeSelf);
		Assert.False(s.currentVhicle.GetComponent<GetMobileInput>().isButtons);
		Assert.Equal(350.5f, s.camera.GetComponent<Camera>().farClipPlane);
		Race();
		Assert.Equal(200, Scene().camera.GetComponent<Camera>().farClipPlane);
		Assert.True(Scene().buttonLeft.gameObject.activeSelf);
	}

	[Fact]
	public void Countdown()
	{
		Host h = Race();
		// The count reads 3 at 1.5 s and drops by one each second: 2 at 2.5 s, 1 at 3.5 s, then GO
		// at 4.5 s, which is also the only point where the start flags turn on; the text clears by
		// 6.5 s.
		h.Run("wait 1.5");
		Assert.Equal("3", Scene().countDownText.text);
		h.Run("wait 1");
		Assert.Equal("2", Scene().countDownText.text);
		h.Run("wait 1");
		Assert.Equal("1", Scene().countDownText.text);
		Assert.False(Player().isGameStart);
		h.Run("wait 1");
		Assert.Equal("GO!!!", Scene().countDownText.text);
		Assert.True(Player().isGameStart);
		Assert.True(Scene().currentVhicle.GetComponent<GetMobileInput>().isGameStart);
		for (int i = 0; i < 4; i++)
			Assert.True(Bot(i).isGameStart);
		h.Run("wait 2");
		Assert.Equal("", Scene().countDownText.text);
	}

	[Fact]
	public void PlayerDriving()
	{
		Host h = Race();
		Transform car = Player().transform;
		// Throttle held during the first second moves nothing because the countdown is still
		// running; the 3.5 s wait then takes the clock to 4.5 s, which is GO.
		h.Run("hold 1 740 360");
		Assert.Equal(Vector3.zero, car.position);
		h.Run("wait 3.5");
		h.Run("hold 2 740 360");
		Assert.True(car.rigidbody.velocity.z > 5);
		Assert.True(car.position.z > 5);
		Transform camera = Scene().camera.transform;
		Assert.True(camera.position.z < car.position.z && camera.position.y > car.position.y);
		// The camera's forward must match the unit vector from camera to car within 0.01, which
		// means the camera looks straight at the car.
		Assert.True((camera.forward - (car.position - camera.position).normalized).magnitude < 0.01f);
		// Holding two points presses throttle and a steering button together; the yaw must end
		// between 270 and 359, a turn to the left.
		h.Run("hold 1 740 360 97 383");
		Assert.InRange(car.eulerAngles.y, 270, 359);
		// A 0.1 s hold at this point is expected to bring the speed to exactly zero, and the hold
		// after it must reach a local z velocity below -5, which is reverse.
		h.Run("hold 0.1 754 223");
		Assert.Equal(0, car.rigidbody.velocity.magnitude);
		h.Run("hold 1 603 383");
		Assert.True(car.InverseTransformDirection(car.rigidbody.velocity).z < -5);

		h = Race("isButtons 0");
		// With isButtons 0 the car steers by tilt: an acceleration of 0.5, held under throttle
		// after GO, must turn it to a yaw between 5 and 90.
		h.Run("wait 4.5");
		h.Run("tilt 0.5");
		h.Run("hold 2 740 360");
		Assert.InRange(Player().transform.eulerAngles.y, 5, 90);
	}

	[Fact]
	public void BotAI()
	{
		Host h = Race();
		float[] before = new float[4];
		for (int i = 0; i < 4; i++)
		{
			// Once waypoint 0 is set, each bot must run with motor input 1 and come more than 2
			// units closer to the origin within 5 s.
			Bot(i).currentWaypoint = 0;
			before[i] = Vector3.Distance(Bot(i).transform.position, Vector3.zero);
		}
		h.Run("wait 5");
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(1, Bot(i).GetComponent<CarControllerV2>().motorInput);
			Assert.True(Vector3.Distance(Bot(i).transform.position, Vector3.zero) < before[i] - 2);
		}

		// A bot held still reverses after 3 s, then is lifted upright.
		h = Race();
		CarControl bot = Bot(0);
		bot.transform.eulerAngles = new Vector3(0, 0, 30);
		// 650 steps of 0.02 s make 13 s, and zeroing the velocity every step keeps the bot in
		// place; step 400 is about 8 s after load, some 3.5 s after GO, and by the end the bot
		// must stand at y 3 with its 30-degree roll cleared.
		for (int frame = 0; frame < 650; frame++)
		{
			bot.rigidbody.velocity = Vector3.zero;
			h.Run("wait 0.02");
			if (frame == 400)
			{
				Assert.True(bot.isRear);
				Assert.Equal(-2, bot.GetComponent<CarControllerV2>().motorInput);
				Assert.Equal(0, bot.transform.position.y, 3);
			}
		}
		Assert.Equal(3, bot.transform.position.y, 3);
		Assert.Equal(0, bot.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void DamageAndRewards()
	{
		Host h = Race();
		CarControl player = Player(), bot = Bot(0);
		// The bot has 30 hp at (30, 0, 0) and the player rams it from 6 units behind at 15; damage
		// of 75 to 80 kills it and scores one kill.
		bot.hitPoints = 30;
		bot.transform.position = new Vector3(30, 0, 0);
		Drive(h, player, new Vector3(30, 0, 0), new Vector3(0, 0, -6), 15);
		Assert.InRange(bot.lastReceivedDamage, 75, 80);
		Assert.False(bot.isAlife);
		Assert.False(bot.carHealth.activeSelf);
		Assert.Equal(1, player.killedEnemies);
		Assert.Equal(105, player.roundMoney);
		Assert.Equal("+5$", Scene().fivePoints.text);
		Assert.Contains("object sparks(Clone)", h.Run("show"));

		CarControl second = Bot(1), third = Bot(2);
		// 450 hp gives a bar scale of 0.45, which is hp divided by 1000; one 0.02 s step is enough
		// to recolour the bars, yellow without smoke at 450 and red with smoke at 150.
		second.hitPoints = 450;
		third.hitPoints = 150;
		h.Run("wait 0.02");
		Assert.Equal(0.45f, second.carHealth.transform.localScale.x, 3);
		Assert.Equal(Color.yellow, second.carHealth.renderer.material.color);
		Assert.Equal(Color.red, third.carHealth.renderer.material.color);
		Assert.False(second.smoke.activeSelf);
		Assert.True(third.smoke.activeSelf);
	}

	[Fact]
	public void CheckpointsAndLaps()
	{
		Host h = Race();
		// Waiting until 4.5 s reaches GO; 4 s of throttle must then give lap 1 with 02 as the
		// target, and half a second more turns the target to 00 without adding a lap.
		h.Run("wait 4.5");
		h.Run("hold 4 740 360");
		CarControl player = Player();
		Assert.Equal(1, player.lap);
		Assert.Equal("02", player.currentWaypointObject.name);
		h.Run("hold 0.5 740 360");
		Assert.Equal("00", player.currentWaypointObject.name);
		Assert.Equal(1, player.lap);
		Assert.False(player.compas.activeSelf);

		// The hit at z 200 is expected to kill the player, and the show output must then read
		// alive false.
		Drive(h, player, new Vector3(0, 0, 200), new Vector3(0, 0, -6), 15);
		Assert.False(player.isAlife);
		Assert.Contains("alive false", h.Run("show"));
	}

	[Fact]
	public void Bonuses()
	{
		Host h = Race();
		CarControl player = Player();
		player.hitPoints = 500;
		// At 500 hp the pickup at z 80 is expected to add 300, and the one at z 100 to give one
		// rocket while hp stays at 800.
		Drive(h, player, new Vector3(0, 0, 80), new Vector3(0, 0, -5), 15);
		Assert.Equal(800, player.hitPoints);
		Drive(h, player, new Vector3(0, 0, 100), new Vector3(0, 0, -5), 15);
		Assert.Contains("hp 800 alive true money 0 lap 0 rockets 1", h.Run("show"));
	}

	[Fact]
	public void RoundEnd()
	{
		Host h = Race();
		// Setting hp to -1 counts as a death: with three of the four bots dead the round goes on,
		// and the fourth death ends it without storing playerMoney.
		for (int i = 0; i < 3; i++)
			Bot(i).hitPoints = -1;
		h.Run("wait 0.1");
		Assert.False(Scene().isGameOver);
		Bot(3).hitPoints = -1;
		h.Run("wait 0.1");
		Assert.True(Scene().isGameOver);
		Assert.Contains("label \"GAME OVER\"", h.Run("show"));
		Assert.False(PlayerPrefs.HasKey("playerMoney"));
	}

	[Fact]
	public void Pause()
	{
		Host h = Race();
		h.Run("wait 2");
		// The tap at 750, 85 toggles pause, and timeScale 0 must freeze timeSinceLevelLoad across
		// a 1 s wait; from the pause panel, 300, 315 reloads the race and 500, 315 opens the
		// garage, with timeScale back at 1 after leaving.
		h.Run("tap 750 85");
		Assert.True(Scene().isPaused);
		Assert.Equal(0, Time.timeScale);
		float time = Time.timeSinceLevelLoad;
		Assert.Contains("label \"Pause\"", h.Run("wait 1") + h.Run("show"));
		Assert.Equal(time, Time.timeSinceLevelLoad);
		h.Run("tap 750 85");
		Assert.False(Scene().isPaused);
		Assert.Equal(1, Time.timeScale);
		h.Run("tap 750 85");
		Assert.Contains("level loading", h.Run("tap 300 315"));
		Assert.Equal(1, Time.timeScale);
		h.Run("tap 750 85");
		Assert.Contains("level garage", h.Run("tap 500 315"));
	}

	[Fact]
	public void GameOverPanel()
	{
		Host h = Race();
		Player().hitPoints = -1;
		h.Run("wait 0.1");
		string shown = h.Run("show");
		Assert.Contains("label \"GAME OVER\"", shown);
		Assert.Contains("button \"restart\"", shown);
		Assert.Contains("button \"garage\"", shown);
		// The game-over buttons sit where the pause panel's buttons are, and each must also print
		// an interstitial ad line.
		string restart = Ads(() => h.Run("tap 300 315"));
		Assert.Contains("level loading", restart);
		Assert.Contains("ad: interstitial shown", restart);

		h = Race();
		Player().hitPoints = -1;
		h.Run("wait 0.1");
		string garage = Ads(() => h.Run("tap 500 315"));
		Assert.Contains("level garage", garage);
		Assert.Contains("ad: interstitial shown", garage);
	}

	[Fact]
	public void ResetCar()
	{
		Host h = Race("isEnglish 1");
		h.Run("wait 5");
		Transform car = Player().transform;
		car.position = new Vector3(2, 0, 7);
		car.eulerAngles = new Vector3(20, 90, 10);
		car.rigidbody.velocity = new Vector3(0, 0, 9);
		// The reset tap must print an ad line, lift the car to y 3, clear its pitch and roll, keep
		// its heading of 90 and stop it.
		Assert.Contains("ad: interstitial shown", Ads(() => h.Run("tap 50 223")));
		Assert.Equal(3, car.position.y, 1);
		Assert.Equal(0, car.eulerAngles.x, 2);
		Assert.Equal(90, car.eulerAngles.y, 2);
		Assert.Equal(0, car.eulerAngles.z, 2);
		Assert.Equal(Vector3.zero, car.rigidbody.velocity);
	}

	[Fact]
	public void Hud()
	{
		Host h = Race("careerMode 1", "gameMode 2");
		CarControl player = Player();
		player.totalAppliedDamage = 555;
		player.roundMoney = 12;
		player.hitPoints = 600;
		// The drive to z 120 reaches the zombie, which adds 10 to the 12 already held, giving 22$
		// and +10$; damage 555 is shown as 56%.
		Drive(h, player, new Vector3(0, 0, 120), new Vector3(0, 0, -5), 15);
		string shown = h.Run("show");
		Assert.Contains("text currentMoney \"22$\"", shown);
		Assert.Contains("text multiplyDisplay \"56%\"", shown);
		Assert.Contains("text 5points \"+10$\"", shown);
		Assert.Equal(100, Scene().healthBarColor.pixelInset.width, 2);
		// The minimap camera is expected to sit 100 units straight above the car, and the +$ text
		// must be hidden again after 2.1 s.
		Assert.Equal(player.transform.position + new Vector3(0, 100, 0), Scene().minimapCamera.transform.position);
		h.Run("wait 2.1");
		Assert.False(Scene().fivePoints.gameObject.activeSelf);

		h = Race("gameMode 3");
		Player().killedEnemies = 1;
		// Mode 3 shows kills out of 2 in place of the damage percentage and hides the money text.
		Assert.Contains("text multiplyDisplay \"Killed: 1/2\"", h.Run("wait 0.1") + h.Run("show"));
		Assert.False(Scene().currentMoney.gameObject.activeSelf);
		h = Race("gameMode 1");
		// In mode 1 the display must read 74 at 29.98 s; 104 - 29.98 = 74.02, and 104 s is the
		// time that RuleTests uses for a mode 1 win.
		h.Run("wait 29.98");
		Assert.Equal("74", Scene().multiplyDisplay.text);
	}

	[Fact]
	public void GunTrap()
	{
		Host h = Race();
		CarControl player = Player();
		// 0.2 s of driving toward z 160 is expected to get the car pushed sideways past x 0.3, and
		// to play the gun's push animation and its sound.
		Drive(h, player, new Vector3(0, 0, 160), new Vector3(0, 0, -5), 15, 0.2f);
		Assert.True(player.transform.position.x > 0.3f);
		GameObject gun = GameObject.Find("gunTrap");
		Assert.Equal("push", gun.animation.lastPlayed);
		Assert.Same(gun.GetComponent<gunScript>().sound, gun.GetComponent<AudioSource>().lastPlayed);
	}

	[Fact]
	public void BreakableSign()
	{
		Host h = Race();
		GameObject sign = GameObject.Find("sign");
		// Hitting the sign at z 180 must hide it and move the Exploder to it; splitting on "object
		// fragment" gives one more piece than there are matches, so the count of fragments is 10.
		Drive(h, Player(), new Vector3(0, 0, 180), new Vector3(0, 0, -5), 15);
		Assert.False(sign.activeSelf);
		Assert.Equal(sign.transform.position, GameObject.Find("Exploder").transform.position);
		Assert.Equal(10, GameObject.Find("Exploder").GetComponent<Exploder.ExploderObject>().TargetFragments);
		string shown = h.Run("show");
		Assert.Equal(10, shown.Split("object fragment").Length - 1);
	}
}
