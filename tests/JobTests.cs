/*
 * Drives the game as a player would, through Host's taps, holds, tilt, key and wait commands and
 * single frames, and checks what each job leaves in Game, Player, Brain, Enemy, Prefs and Host's
 * pages, labels and buttons. Every test begins from GameTest's fresh scene on the start page, so
 * none depends on another. Frame counts and the seeded Random fix what each assertion sees, so
 * changing a wait can move a check onto another frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job, played from the start page with taps, holds, tilt and keys.
/// </summary>
public class JobTests : GameTest {
	[Fact]
	public void StartShowsTheStartPage () {
		Assert.IsType<StartPage>(Host.Page());
		Assert.Equal(StateEnum.None, Game.State);
		Assert.Equal(new[] { "main/exit-btn", "main/rate-btn", "main/start-btn" }, Host.Buttons().Keys.OrderBy(name => name));
	}

	[Fact]
	public void StartButtonResetsTheRunAndPlays () {
		// Score is made nonzero first, so the later 0 proves the start button resets it.
		Game.Score = 99;
		Tap("main/start-btn");
		Assert.IsType<InGamePage>(Host.Page());
		Assert.Equal(StateEnum.Play, Game.State);
		Assert.Equal(0, Game.Score);
		Assert.Equal(Brain.Instance.enemyMinSpeed, Enemy.minSpeed);
	}

	[Fact]
	public void HoldingSpeedsUpAndLettingGoSlowsDown () {
		// No cars or coins, so nothing ends the run while speed is measured; 40 frames without a
		// hold bring it back to 50, shown zero-padded as "050" after the money label.
		Ride(0, 0);
		Host.Hold(60);
		Assert.Equal(150, Player.Speed);
		Assert.Equal(3f, Sounds.motor.pitch, 3);
		Assert.True(Sounds.motor.isPlaying);
		int score = Game.Score;
		Wait(40);
		Assert.Equal(50, Player.Speed);
		Assert.True(int.Parse(Host.Labels()[0]) > score);
		Assert.Equal(new[] { "$ 0", "050" }, Host.Labels().Skip(1));
		Tap("ingame/pause-btn");
		Wait(1);
		Assert.False(Sounds.motor.isPlaying);
	}

	[Fact]
	public void TiltSteersUpToTheRoadBound () {
		Ride(0, 0);
		// Tilt 0.3 steers toward positive x with a yaw of at most 1.5 degrees; 300 more frames pin
		// the bike at x = 9, the bound a later test reuses.
		Host.Run("tilt 0.3");
		Wait(30);
		float yaw = Bike.rotation.eulerAngles.y;
		Assert.True(yaw > 0 && yaw <= 1.5f);
		Assert.True(Bike.position.x > 0);
		Wait(300);
		Assert.Equal(9f, Bike.position.x);
	}

	[Fact]
	public void TrafficStaysAheadOfTheBike () {
		Ride(10, 10);
		Wait(20);
		Enemy[] cars = Cars();
		Coin[] coins = Object.FindObjectsOfType<Coin>();
		Assert.Equal(10, cars.Length);
		Assert.Equal(10, coins.Length);
		Assert.All(cars, car => Assert.InRange(car.transform.position.z, Bike.position.z + 150, Bike.position.z + 600));
		Assert.All(coins, coin => Assert.InRange(coin.transform.rotation.eulerAngles.y, 1, 20));
		// Cars 60 behind and 700 ahead sit outside the 150 to 600 window where cars appear, as
		// does a coin 60 behind; one frame must remove all three, and Assert.False reads false
		// through the stub's bool conversion once an object is destroyed.
		cars[0].transform.position = Bike.position + new Vector3(-8, 0, -60);
		cars[1].transform.position = Bike.position + new Vector3(-8, 0, 700);
		coins[0].transform.position = Bike.position + new Vector3(0, 0, -60);
		Host.Frame();
		Assert.False(cars[0]);
		Assert.False(cars[1]);
		Assert.False(coins[0]);
	}

	[Fact]
	public void BlockedCarMatchesSpeedTurnsLeftThenOvertakes () {
		Ride(0, 0);
		Wait(310);
		Brain.Instance.maxEnemies = 2;
		Wait(2);
		Enemy leader = Cars()[0];
		Enemy follower = Cars()[1];
		Place(leader, 1, 200, 0.3f);
		// The follower is 20 behind the leader at 0.8 against 0.3 of the speed range, so it is the
		// faster, blocked car, and with lane 0 free it turns left.
		Place(follower, 1, 180, 0.8f);
		Host.Frame();
		Assert.Equal(Enemy.EnemyStateEnum.turning_left, follower.state);
		Assert.Equal(0, follower.Pos);
		Assert.Equal(leader.translateDirection.z, follower.translateDirection.z);
		Assert.True(Enemy.enemyTurning);
		Wait(120);
		Assert.Equal(Brain.rails[0], follower.transform.position.x);
		Assert.False(Enemy.enemyTurning);
		Assert.Equal(Enemy.EnemyStateEnum.accelerating, follower.state);
		Assert.True(follower.translateDirection.z > follower.Speed);
		// The loop stops after 300 frames, so a car stuck accelerating fails the assertion instead
		// of hanging the test.
		for (int i = 0; i < 300 && follower.state == Enemy.EnemyStateEnum.accelerating; i++) {
			Host.Frame();
		}
		Assert.Equal(Enemy.EnemyStateEnum.slowing_down, follower.state);
	}

	[Fact]
	public void RidingIntoACoinAddsMoney () {
		Ride(0, 1);
		Coin coin = Object.FindObjectOfType<Coin>();
		// Five units ahead is close enough that five frames ride into the coin, which pays 10.
		coin.transform.position = Bike.position + new Vector3(0, 0, 5);
		Wait(5);
		Assert.Equal(10, Game.Money);
		Assert.False(coin);
		Assert.Same(Brain.Instance.pickUpSound, Sounds.fx.lastOneShot);
	}

	[Fact]
	public void CrashOpensGameOverAndTryAgainOrExit () {
		Ride(1, 0);
		Place(Cars()[0], 1, 2, 0.3f);
		Host.Frame();
		Assert.IsType<GameOverPage>(Host.Page());
		Assert.Equal(StateEnum.End, Game.State);
		// The bike model child carries the "(Clone)" suffix that Instantiate adds; it is gone
		// after the crash and back after try again.
		Assert.Null(Bike.Find("Harley(Clone)"));
		Assert.Equal(new[] { 40f, 50f }, Object.FindObjectsOfType<Rigidbody>().Select(body => body.velocity.z));
		Assert.Equal(new[] { "$ 0", Game.Score.ToString() }, Host.Labels());
		Tap("gameover/try-again-btn");
		Assert.IsType<InGamePage>(Host.Page());
		Assert.Equal(0, Game.Score);
		Assert.NotNull(Bike.Find("Harley(Clone)"));
		// The second end comes from putting the bike at x = 9, the bound reached in
		// TiltSteersUpToTheRoadBound, and running one frame.
		Bike.position = new Vector3(9, 1, Bike.position.z);
		Host.Frame();
		Assert.IsType<GameOverPage>(Host.Page());
		Tap("gameover/exit-btn");
		Assert.IsType<MarketPage>(Host.Page());
	}

	[Fact]
	public void SpeedingUpRaisesTheSpeedRanges () {
		Ride(0, 0);
		Wait(901);
		Assert.Contains("SPEEDING UP", Host.Labels());
		Assert.Equal(50, Player.Speed);
		Wait(80);
		Assert.DoesNotContain("SPEEDING UP", Host.Labels());
		Assert.Equal(70, Player.Speed);
		Assert.Equal(100, Enemy.minSpeed);
	}

	[Fact]
	public void PauseFreezesTheBikeAndSwitchesCameraAndSound () {
		Ride(0, 0);
		Tap("ingame/pause-btn");
		Vector3 frozen = Bike.position;
		Wait(10);
		Assert.Equal(StateEnum.Pause, Game.State);
		Assert.Equal(frozen, Bike.position);
		Tap("pause/cam1-btn");
		Assert.True(CameraController.Instance.Camera2.enabled);
		Assert.False(CameraController.Instance.Camera1.enabled);
		Tap("pause/sound-on-btn");
		Assert.True(FSoundManager.isMuted);
		Assert.Equal(new[] { "pause/cam2-btn", "pause/leave-btn", "pause/resume-btn", "pause/sound-off-btn" }, Host.Buttons().Keys.OrderBy(name => name));
		Tap("pause/resume-btn");
		Assert.Equal(StateEnum.Play, Game.State);
		Assert.True(Bike.position.z > frozen.z);
		Tap("ingame/pause-btn");
		Tap("pause/leave-btn");
		Assert.IsType<MarketPage>(Host.Page());
	}

	[Fact]
	public void MarketWrapsBuysOnceAndStartsTheOwnedBike () {
		Game.Money = 3000;
		Ride(0, 0);
		Tap("ingame/pause-btn");
		Tap("pause/leave-btn");
		// previous-btn wraps to a bike priced 10780, beyond 3000; two next taps then reach the
		// Cross at 2199, which later starts as selected_moto 1.
		Tap("market/previous-btn");
		Assert.Contains("$ 10780", Host.Labels());
		Assert.Contains("market/cant-buy-btn", Host.Buttons().Keys);
		Assert.Contains("market/cant-start-btn", Host.Buttons().Keys);
		Tap("market/next-btn");
		Tap("market/next-btn");
		Assert.Contains("$ 2199", Host.Labels());
		// The button's spot is kept from before the first tap, so the second tap lands there after
		// the purchase; 3000 − 2199 = 801 shows a single charge.
		Vector2 buy = Host.Buttons()["market/buy-btn"];
		Host.Tap(buy);
		Host.Tap(buy);
		Assert.Equal(801, Game.Money);
		Assert.Equal(1, PlayerPrefs.GetInt("has_moto_Cross"));
		Assert.Contains("market/already-bought-btn", Host.Buttons().Keys);
		Tap("market/start-btn");
		Assert.IsType<InGamePage>(Host.Page());
		Assert.NotNull(Bike.Find("Cross(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("selected_moto"));
		Tap("ingame/pause-btn");
		Tap("pause/leave-btn");
		Host.Run("key Escape");
		Assert.IsType<StartPage>(Host.Page());
		Assert.Equal(StateEnum.None, Game.State);
		Tap("main/start-btn");
		Tap("ingame/pause-btn");
		Tap("pause/leave-btn");
		Tap("market/back-btn");
		Assert.IsType<StartPage>(Host.Page());
	}

	[Fact]
	public void RoadPiecesLoopAheadAndResetWrapsThemBack () {
		float[] laid = { 0, 100, 250, 350, 500, 600, 750, 850, 1000, 1100, 1250, 1350, 1500, 1600, 1750, 1850 };
		// Pieces lie in pairs 100 apart, each pair 250 after the last, giving 16 positions from 0
		// to 1850.
		Assert.Equal(laid, Pieces());
		Bike.position = new Vector3(0, 1, 5000);
		// After the bike jumps to z 5000, three frames bring every piece into 4000 to 5999, and
		// the start button lays them back.
		Wait(3);
		Assert.All(Pieces(), z => Assert.InRange(z, 4000, 5999));
		Tap("main/start-btn");
		Assert.Equal(laid, Pieces());
	}

	static float[] Pieces () {
		// Distinct keeps one z per parent, since a parent may hold more than one Banquina box.
		return Object.FindObjectsOfType<BoxCollider>().Where(box => box.tag == "Banquina")
			.Select(box => box.transform.parent.position.z).Distinct().OrderBy(z => z).ToArray();
	}

	[Fact]
	public void CameraRigFollowsTheBikeAndPitchesWithSpeed () {
		Ride(0, 0);
		Host.Run("tilt 0.3");
		Host.Hold(60);
		Vector3 rig = CameraController.Instance.transform.position;
		Assert.True(Bike.position.x > 0);
		// The rig follows at 0.6 of the bike's x, so a bike at x 5 puts it at x 3, and at the
		// bike's own z.
		Assert.Equal(Bike.position.x * 0.6f, rig.x, 4);
		Assert.Equal(Bike.position.z, rig.z);
		Assert.InRange(CameraController.Instance.Camera1.transform.rotation.eulerAngles.x, 10.01f, 20);
	}

	[Fact]
	public void MoneyBikesAndSelectionFlushButScoreDoesNot () {
		Game.Score = 5;
		Assert.False(PlayerPrefs.HasKey("score"));
		Game.Money = 10;
		Assert.Equal(10, PlayerPrefs.GetInt("money"));
		Game.SetMotoAvailable(MotoEnum.Police);
		Assert.Equal(1, PlayerPrefs.GetInt("has_moto_Police"));
		Game.SelectedMoto = 2;
		Assert.Equal(2, PlayerPrefs.GetInt("selected_moto"));
	}

	[Fact]
	public void ExitEndsTheProgram () {
		Tap("main/exit-btn");
		Assert.True(Application.quitRequested);
	}
}
