/*
 * Each test seeds the save with five earlier 9 s plays of one mini-game, then plays it with one
 * token per attempt. A number is expected back as its own reaction time, and a negative number as
 * its absolute value. "-" (no tap) gives a per-game fixed row, and "jump" gives a JUMPED row. The
 * test then checks the bars, that the total is the sum of the rows, the updated save, the
 * leaderboard score and the event log.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class MiniGameTests : GameTest
{
	[Fact]
	public void Starting_grid_keeps_one_time_an_attempt_for_good_jumped_and_missed_taps()
	{
		FiveEarlierPlays("StartingGrid");
		// The missed third start is expected as a 2 s row, and the jumped one only as a bracketed
		// row.
		Play.Game("startinggrid", new[] { "0.2", "jump", "-", "0.1", "0.15" });
		Assert.Equal(new[] { "START 1", "JUMPED", "START 3", "START 4", "START 5" }, Scenes.RowLabels.Select(t => t.text));
		float[] expected = { 0.2f, -1f, 2f, 0.1f, 0.15f };
		for (int i = 0; i < 5; i++)
		{
			if (i != 1)
			{
				Near(expected[i], Rows[i]);
			}
		}
		Assert.StartsWith("(", Rows[1]);
		// 0.4 for the 0.2 s first start is the same time-to-0.5 ratio the pit stop test checks for
		// its wheel bars.
		Assert.Equal(0.4f, Scenes.Bars[0].fillAmount, 0.005);
		// The jumped attempt's bar is turned 180 degrees about z, like the bars for negative
		// inputs in the gear change and photo finish tests.
		Assert.Equal(180, Scenes.Bars[1].transform.localEulerAngles.z);
		TotalIsTheSumOfTheRows();
		SavedAfterFiveEarlierPlays("StartingGrid");
		// The score is the best time in whole milliseconds, truncated: for example a 0.75 s best
		// gives leaderboard_start=750.
		Assert.Contains("leaderboard_start=" + (long)(Stats.BestTimeStartingGrid * 1000), PlayGameServices.scores);
		Assert.Equal(1, Show.Save().GetIntVariable("eventLog_GridMaster"));
	}

	[Fact]
	public void Gear_change_scores_seven_shifts_early_late_and_left_to_the_limit()
	{
		FiveEarlierPlays("GearChange");
		// The missed fourth shift is expected as 0.5 s, and its bar (Bars[3]) as full.
		Play.Game("gearchange", new[] { "0.05", "0", "-0.05", "-", "0.02", "0.1", "-0.2" });
		float[] expected = { 0.05f, 0f, 0.05f, 0.5f, 0.02f, 0.1f, 0.2f };
		for (int i = 0; i < 7; i++)
		{
			Near(expected[i], Rows[i]);
		}
		Assert.Equal(180, Scenes.Bars[2].transform.localEulerAngles.z);
		Assert.Equal(1f, Scenes.Bars[3].fillAmount);
		TotalIsTheSumOfTheRows();
		SavedAfterFiveEarlierPlays("GearChange");
		Assert.Contains(PlayGameServices.scores, score => score.StartsWith("leaderboard_gear="));
		// MaxTorque stays at 0 here, while seven 0 shifts in the race day test raise it to 1.
		Assert.Equal(0, Show.Save().GetIntVariable("eventLog_MaxTorque"));
	}

	[Fact]
	public void Braking_times_the_press_and_release_of_each_curve_and_draws_its_bar_from_the_time_in_the_zone()
	{
		FiveEarlierPlays("BrakingChallenge");
		// Ten taps, a press and a release for each of five curves. The two missed ones are only
		// required to read above 0.3 s.
		Play.Game("braking", new[] { "0.05", "0.02", "-0.1", "0.1", "-", "-", "0.03", "-0.05", "0", "0" });
		float[] expected = { 0.05f, 0.02f, 0.1f, 0.1f, -1f, -1f, 0.03f, 0.05f, 0f, 0f };
		for (int i = 0; i < 10; i++)
		{
			if (expected[i] >= 0)
			{
				Near(expected[i], Rows[i]);
			}
		}
		Assert.True(Number(Rows[4]) > 0.3f);
		foreach (UnityEngine.UI.Image bar in Scenes.Bars)
		{
			// The bar's left edge and its right edge (x plus fill times 250) must both lie in
			// -125..125, with half a unit of slack on the right.
			Assert.InRange(bar.rectTransform.anchoredPosition.x, -125, 125);
			Assert.InRange(bar.rectTransform.anchoredPosition.x + bar.fillAmount * 250, -125, 125.5f);
			Assert.True(bar.fillAmount > 0.5f);
		}
		Assert.Equal(1f, Scenes.Bars[1].fillAmount);
		TotalIsTheSumOfTheRows();
		SavedAfterFiveEarlierPlays("BrakingChallenge");
		Assert.True(Show.Save().GetIntVariable("eventLog_ZoneRanger") >= 3);
	}

	[Fact]
	public void Pit_stop_times_each_remove_and_attach_from_the_gauge_mark_and_totals_each_wheel()
	{
		FiveEarlierPlays("Pitstop");
		// Six rows are a remove and an attach for each of three wheels. The missed attach is
		// expected at 0.104 s.
		Play.Game("pitstop", new[] { "0.05", "0.02", "-0.1", "0.1", "-", "0.03" });
		float[] expected = { 0.05f, 0.02f, 0.1f, 0.1f, 0.104f, 0.03f };
		for (int i = 0; i < 6; i++)
		{
			Near(expected[i], Rows[i]);
		}
		for (int wheel = 0; wheel < 3; wheel++)
		{
			// For example, wheel 0 totals 0.05 + 0.02 = 0.07 s, and its bar fill is 0.07 / 0.5 =
			// 0.14.
			Assert.Equal(Number(Rows[2 * wheel]) + Number(Rows[2 * wheel + 1]), Number(Scenes.Subtotals[wheel].text), 0.002);
			Assert.Equal(Number(Scenes.Subtotals[wheel].text) / 0.5f, Scenes.Bars[wheel].fillAmount, 0.005);
		}
		TotalIsTheSumOfTheRows();
		SavedAfterFiveEarlierPlays("Pitstop");
		Assert.Contains(PlayGameServices.scores, score => score.StartsWith("leaderboard_pitstop="));
	}

	[Fact]
	public void Photo_finish_times_each_snap_from_the_crossing_and_leaves_a_ghost_car()
	{
		FiveEarlierPlays("PhotoFinish");
		// The missed fourth snap is expected at 0.5 s. Only the negative third input's bar is
		// turned.
		Play.Game("photofinish", new[] { "0.05", "0.02", "-0.1", "-", "0.03" });
		float[] expected = { 0.05f, 0.02f, 0.1f, 0.5f, 0.03f };
		for (int i = 0; i < 5; i++)
		{
			Near(expected[i], Rows[i]);
		}
		Assert.Equal(180, Scenes.Bars[2].transform.localEulerAngles.z);
		Assert.Equal(0, Scenes.Bars[0].transform.localEulerAngles.z);
		Assert.True(GameObject.Find("GhostCar(Clone)"));
		TotalIsTheSumOfTheRows();
		SavedAfterFiveEarlierPlays("PhotoFinish");
		Assert.Contains(PlayGameServices.scores, score => score.StartsWith("leaderboard_photo="));
	}
}
