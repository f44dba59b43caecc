/*
 * Places cars by hand and calls Prefs and Player directly to check the rules under the jobs.
 * Traffic rides 310 frames, past the longest wait between turns, then brings out the cars each
 * test places; a blocked car sits 20 behind a slower leader.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: the enemy's lane choice and its single turner, Prefs' cache and
/// Flush, and the speed-up cap.
/// </summary>
public class RuleTests : GameTest {
	/// <summary>
	/// Rides past the longest wait between turns, then brings out this many cars to place.
	/// </summary>
	static Enemy[] Traffic (int count) {
		Ride(0, 0);
		Wait(310);
		Brain.Instance.maxEnemies = count;
		Wait(count);
		return Cars();
	}

	/// <summary>
	/// From lane 0 the only side is lane 1; from lane 1 the left lane 0 is tried first, so a taken
	/// 0 sends the car right to 2 and a taken 2 sends it left to 0.
	/// </summary>
	[Theory]
	[InlineData(0, -1, 1)]
	[InlineData(1, 0, 2)]
	[InlineData(1, 2, 0)]
	public void BlockedCarTurnsLeftBeforeRightIntoAFreeLane (int lane, int takenLane, int expectedLane) {
		Enemy[] cars = Traffic(takenLane < 0 ? 2 : 3);
		Place(cars[0], lane, 200, 0.3f);
		Place(cars[1], lane, 180, 0.8f);
		if (takenLane >= 0) Place(cars[2], takenLane, 180, 0.8f);
		Host.Frame();
		Assert.Equal(expectedLane, cars[1].Pos);
		Assert.True(cars[1].is_turning);
	}

	[Fact]
	public void BlockedCarWithBothSidesTakenKeepsItsLaneAtTheLeadersSpeed () {
		Enemy[] cars = Traffic(4);
		Place(cars[0], 1, 200, 0.3f);
		Place(cars[1], 1, 180, 0.8f);
		Place(cars[2], 0, 180, 0.8f);
		Place(cars[3], 2, 180, 0.8f);
		Host.Frame();
		Assert.Equal(1, cars[1].Pos);
		Assert.False(cars[1].is_turning);
		Assert.Equal(cars[0].translateDirection.z, cars[1].translateDirection.z);
	}

	[Fact]
	public void OnlyOneCarTurnsAtATime () {
		Enemy[] cars = Traffic(4);
		Place(cars[0], 0, 200, 0.3f);
		Place(cars[1], 0, 180, 0.8f);
		Place(cars[2], 2, 200, 0.3f);
		Place(cars[3], 2, 180, 0.8f);
		Host.Frame();
		Assert.Single(cars, car => car.is_turning);
		Assert.True(Enemy.enemyTurning);
	}

	[Fact]
	public void CarTurningBackAfterOvertakingHoldsTheTurn () {
		Enemy[] cars = Traffic(3);
		Place(cars[0], 1, 200, 0.5f);
		cars[0].state = Enemy.EnemyStateEnum.slowing_down;
		// Car 0 is set slowing down at zero forward speed while cars 1 and 2 form a blocked pair
		// in lane 0; its right turn must hold the only turn.
		cars[0].translateDirection.z = 0;
		Place(cars[1], 0, 420, 0.3f);
		Place(cars[2], 0, 400, 0.8f);
		Host.Frame();
		Assert.Equal(Enemy.EnemyStateEnum.turning_right, cars[0].state);
		Assert.Single(cars, car => car.is_turning);
		Assert.True(Enemy.enemyTurning);
	}

	[Fact]
	public void PrefsReadEachKeyOnceAndWriteOnlyOnFlush () {
		Assert.Equal(0, Prefs.Get("money", 0));
		PlayerPrefs.SetInt("money", 7);
		Assert.Equal(0, Prefs.Get("money", 0));
		Prefs.Set("money", 3);
		Assert.Equal(7, PlayerPrefs.GetInt("money"));
		Prefs.Flush();
		Assert.Equal(3, PlayerPrefs.GetInt("money"));
		PlayerPrefs.SetInt("has_moto_Race", 2);
		// A stored 2 reads as false even with true as default, while a missing key gives the
		// default.
		Assert.False(Prefs.Get("has_moto_Race", true));
		Assert.True(Prefs.Get("has_moto_Police", true));
	}

	[Fact]
	public void SpeedUpStopsAfterFiveSteps () {
		Ride(0, 0);
		for (int i = 0; i < 6; i++) {
			// The numbers fit 20 per step: one step gave 100 in SpeedingUpRaisesTheSpeedRanges,
			// five give 180 and a held top speed of 250, and the sixth call adds nothing.
			Player.Instance.SpeedUp();
		}
		Assert.Equal(180, Enemy.minSpeed);
		Assert.Equal(230, Enemy.maxSpeed);
		Host.Hold(100);
		Assert.Equal(250, Player.Speed);
	}
}
