/*
 * Tests the rules of the game case by case through the JobTests helpers, and each case builds its
 * own race with the prefs it needs. Round reduces one finished round to a single string and Reset
 * reduces a reset attempt to a bool, so a single Assert can compare a whole outcome. Bots,
 * BotNames and Cars join opponent names with commas so that the chosen bots can be compared with a
 * ranged list.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static JobTests;

// The rules that the jobs rest on, related cases grouped.
public class RuleTests
{
	/// <summary>
	/// Cars collide here, away from the z axis, where other drives reach pickups, traps and
	/// checkpoints.
	/// </summary>
	static readonly Vector3 open = new Vector3(30, 0, 0);

	[Fact]
	public void DamageByContactPointAndSpeed()
	{
		Host h = Race();
		CarControl player = Player();
		player.transform.position = open;
		// The bot hits the player from the front, the side and the rear at 15: damage rises from 0
		// to 2, to about 40, to about 78, so where the contact lands sets the cost.
		Drive(h, Bot(0), open, new Vector3(0, 0, 6), 15);
		Assert.InRange(player.lastReceivedDamage, 0, 2);
		Drive(h, Bot(0), open, new Vector3(6, 0, 0), 15);
		Assert.InRange(player.lastReceivedDamage, 38, 42);
		Drive(h, Bot(0), open, new Vector3(0, 0, -6), 15);
		Assert.InRange(player.lastReceivedDamage, 76, 80);

		float hp = player.hitPoints;
		// A hit at speed 4 does no damage and one at speed 6 costs about 78, so a speed threshold
		// lies between 4 and 6.
		Drive(h, Bot(1), open, new Vector3(0, 0, -4.05f), 4, 0.1f);
		Assert.Equal(hp, player.hitPoints);
		Drive(h, Bot(2), open, new Vector3(0, 0, -4.05f), 6, 0.1f);
		Assert.InRange(hp - player.hitPoints, 76, 80);

		// The Zombie pays and the explosion costs whatever the speed.
		hp = player.hitPoints;
		int money = player.roundMoney;
		// At speed 1 for 0.1 s the car moves only 0.1 unit, so both effects have to trigger from
		// about 3 units away.
		Drive(h, player, new Vector3(0, 0, 120), new Vector3(0, 0, -3.05f), 1, 0.1f);
		Drive(h, player, new Vector3(0, 0, 140), new Vector3(0, 0, -3.05f), 1, 0.1f);
		Assert.Equal(money + 10, player.roundMoney);
		Assert.Equal(hp - 200, player.hitPoints);
	}

	/// <summary>
	/// Returns playerMoney, playerScore, careerProgress, the picture that is shown and any bonus
	/// text. A win comes from the clock at 104 s in mode 1 or the bot's death in mode 4; in the
	/// other modes the player is killed even for a win, so the result there rests on the 2500
	/// damage and 2 kills.
	/// </summary>
	static string Round(int mode, int career, bool win, int english = 0)
	{
		Host h = Race("gameMode " + mode, "careerMode " + career, "playerMoney 40", "isEnglish " + english);
		h.Run("wait 4.2");
		CarControl player = Player();
		player.roundMoney = 7;
		player.totalAppliedDamage = win ? 2500 : 100;
		player.killedEnemies = win ? 2 : 1;
		if (mode == 1 && win)
			Time.timeSinceLevelLoad = 104;
		else if (mode == 4 && win)
			Bot(0).hitPoints = -1;
		else
			player.hitPoints = -1;
		h.Run("wait 0.1");
		mainSceneScript s = Scene();
		string picture = s.playerWin.gameObject.activeSelf ? "win" : s.playerLoose.gameObject.activeSelf ? "loss"
			: s.playerWinEng.gameObject.activeSelf ? "winEng" : s.playerLooseEng.gameObject.activeSelf ? "lossEng" : "none";
		return PlayerPrefs.GetInt("playerMoney") + " " + PlayerPrefs.GetInt("playerScore") + " " + PlayerPrefs.GetInt("careerProgress") + " " + picture
			+ (s.roundMoneyText.gameObject.activeSelf ? " " + s.roundMoneyText.text : "");
	}

	[Fact]
	public void PayoutsOfEachModeWinAndLoss()
	{
		// With 40 stored and 7 earned, a paid loss gives 47 and a paid win 197, which is 150 more;
		// in modes 1 and 2 only career mode pays, in modes 3 and 4 only free play pays, and the
		// English flag shows the other pictures and pays nothing in the two cases checked.
		Assert.Equal("197 0 1 win Bonus: +7$", Round(1, 1, true));
		Assert.Equal("40 0 0 win", Round(1, 0, true));
		Assert.Equal("47 0 0 loss Bonus: +7$", Round(1, 1, false));
		Assert.Equal("40 0 0 loss", Round(1, 0, false));

		Assert.Equal("197 5 1 win Bonus: +7$", Round(2, 1, true));
		Assert.Equal("40 0 0 win", Round(2, 0, true));
		Assert.Equal("47 0 0 loss Bonus: +7$", Round(2, 1, false));
		Assert.Equal("40 0 0 loss", Round(2, 0, false));

		for (int mode = 3; mode <= 4; mode++)
		{
			Assert.Equal("40 0 0 win", Round(mode, 1, true));
			Assert.Equal("197 5 1 win Bonus: +7$", Round(mode, 0, true));
			Assert.Equal("40 0 0 loss", Round(mode, 1, false));
			Assert.Equal("47 0 0 loss Bonus: +7$", Round(mode, 0, false));
		}
		Assert.Equal("40 0 0 winEng", Round(2, 0, true, 1));
		Assert.Equal("40 0 0 lossEng", Round(3, 1, false, 1));
	}

	[Fact]
	public void PlaceCountingAndDuel()
	{
		Host h = Race();
		// place starts at 5 with four bots and drops by one for each dead bot, giving 3 after two
		// deaths; mode 4 has one bot, so place starts at 2.
		Assert.Equal(5, Scene().place);
		Bot(0).hitPoints = -1;
		Bot(2).hitPoints = -1;
		h.Run("wait 0.1");
		Assert.Equal(3, Scene().place);
		Assert.False(Scene().isGameOver);

		h = Race("gameMode 4", "carIndex 5");
		Assert.Equal(2, Scene().place);
		Assert.Equal(new Vector3(6, 0, -10), Bot(0).transform.position);
		// Both cars die in the same step: the player still wins.
		Player().hitPoints = -1;
		Bot(0).hitPoints = -1;
		h.Run("wait 0.1");
		Assert.True(Scene().playerWin.gameObject.activeSelf);
	}

	[Fact]
	public void LapOnlyAt00AndWrongWay()
	{
		Host h = Race();
		CarControl player = Player();
		// Passing z 40 first counts nothing; z 20 counts lap 1 and makes 01 the target.
		Drive(h, player, new Vector3(0, 0, 40), new Vector3(0, 0, -6), 15);
		Assert.Equal(0, player.lap);
		Assert.False(player.compas.activeSelf);
		Drive(h, player, new Vector3(0, 0, 20), new Vector3(0, 0, -6), 15);
		Assert.Equal(1, player.lap);
		Assert.Equal("01", player.currentWaypointObject.name);
		Drive(h, player, new Vector3(0, 0, 60), new Vector3(0, 0, -6), 15);
		Assert.False(player.compas.activeSelf);

		// Passing z 60 a second time, a second later, must raise the compass and WRONG WAY;
		// driving on to z 40 clears both and leaves the lap at 1.
		h.Run("wait 1");
		Drive(h, player, new Vector3(0, 0, 60), new Vector3(0, 0, -6), 15);
		Assert.True(player.compas.activeSelf);
		Assert.Contains("text wrongWayText \"WRONG WAY\"", h.Run("show"));
		Drive(h, player, new Vector3(0, 0, 40), new Vector3(0, 0, -6), 15);
		Assert.False(player.compas.activeSelf);
		Assert.False(player.wrongWayText.activeSelf);
		Assert.Equal(1, player.lap);
	}

	[Fact]
	public void HealthCapAndRocketOnlyWhenNone()
	{
		Host h = Race();
		CarControl player = Player();
		player.hitPoints = 900;
		// 900 hp plus the pickup that added 300 at 500 hp is capped at 1000, and the rocket pickup
		// leaves a stock of 3 unchanged.
		Drive(h, player, new Vector3(0, 0, 80), new Vector3(0, 0, -5), 15);
		Assert.Equal(1000, player.hitPoints);
		player.rocketLauncher.GetComponent<launcherScript>().rocketsCount = 3;
		Drive(h, player, new Vector3(0, 0, 100), new Vector3(0, 0, -5), 15);
		Assert.Equal(3, player.rocketLauncher.GetComponent<launcherScript>().rocketsCount);
	}

	static bool Reset(Host h)
	{
		Transform car = Player().transform;
		// A reset counts as done when it lifts the car above y 2, because a reset sets y to 3.
		car.position = open;
		h.Run("tap 50 223");
		return car.position.y > 2;
	}

	[Fact]
	public void ResetCooldownOfEachLanguage()
	{
		// In English mode a reset works at 5 s, is refused straight after and works again 5 s
		// later; otherwise the first reset is refused at 45 s and allowed at 50 s, and resets are
		// 50 s apart.
		Host h = Race("isEnglish 1");
		h.Run("wait 5");
		Assert.True(Reset(h));
		Assert.False(Reset(h));
		h.Run("wait 5");
		Assert.True(Reset(h));

		h = Race();
		h.Run("wait 45");
		Assert.False(Reset(h));
		h.Run("wait 5");
		Assert.True(Reset(h));
		h.Run("wait 45");
		Assert.False(Reset(h));
		h.Run("wait 5");
		Assert.True(Reset(h));
	}

	static string Bots(params string[] prefs)
	{
		Race(prefs);
		return BotNames();
	}

	static string BotNames()
	{
		return string.Join(",", Scene().bots.Select(b => b.name));
	}

	static string Cars(int first)
	{
		// For example, Cars(1) gives car1RccPrefab(Clone) to car4RccPrefab(Clone), four names in a
		// row.
		return string.Join(",", Enumerable.Range(first, 4).Select(i => "car" + i + "RccPrefab(Clone)"));
	}

	[Fact]
	public void BotsChosenByCarIndexAndCareerProgress()
	{
		// carIndex 2 gets cars 1 to 4 and carIndex 8 gets cars 9 to 12; in career mode, progress
		// 19 gives 1 to 4, 20 gives 5 to 8 and 30 gives 9 to 12, whatever the car; mode 4 has one
		// bot, which is car4 for index 3 and car12 for index 8.
		Assert.Equal(Cars(1), Bots("carIndex 2"));
		Assert.Equal(Cars(9), Bots("carIndex 8"));
		Assert.Equal(Cars(1), Bots("careerMode 1", "carIndex 9", "careerProgress 19"));
		Assert.Equal(Cars(5), Bots("careerMode 1", "careerProgress 20"));
		Assert.Equal(Cars(9), Bots("careerMode 1", "careerProgress 30"));
		Assert.Equal("car4Prefab(Clone)", Bots("gameMode 4", "carIndex 3"));
		Assert.Equal("car12Prefab(Clone)", Bots("gameMode 4", "carIndex 8"));
	}

	[Fact]
	public void FreePlayWithCar7And8()
	{
		// Cars 7 and 8, at index 6 and 7, in free play get bots 2 to 5, with the usual buttons and
		// countdown.
		for (int index = 6; index <= 7; index++)
		{
			Host h = Race("careerMode 0", "gameMode 0", "carIndex " + index);
			Assert.Equal(Cars(2), BotNames());
			Assert.Contains("texture buttonUp 660 280 160 160", h.Run("show"));
			h.Run("wait 1.5");
			Assert.Equal("3", Scene().countDownText.text);
		}
	}
}
