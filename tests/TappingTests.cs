/*
 * These tests play scenes 1 and 2, running the same checks for both round scripts. Objects are
 * placed with Play.Spawn, which copies a prefab field from the round script. Play.Tap turns a
 * world position into screen pixels and sends a tap command. The tests read score, lives, sprites,
 * printed sounds and saved best scores across spawning, tapping, the kill zone, game over, pause,
 * restart and return to the menu.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>Jobs T1–T7 on scene 1 (GameScript) and scene 2 (FastGameScript).</summary>
public class TappingTests
{
	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void OttersSpawnAtTheTopAndFallThenFishJoinAtTen(int scene)
	{
		Play.Load(scene);
		// SpawnsUntil gives the round 1000 lives and runs up to 3000 frames until a Fish appears.
		// It checks that each otter starts at y 10, within x ± 5.0625, and falls; at least 9 must
		// come first.
		Assert.True(Play.SpawnsUntil("Otter", "Fish") >= 9);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void WallsStandAtTheScreenEdges(int scene)
	{
		Play.Load(scene);
		// The last argument compares to three decimal places.
		Assert.Equal(Screen.width, Camera.main.WorldToScreenPoint(Play.Find("RightWall").transform.position).x, 3);
		Assert.Equal(0, Camera.main.WorldToScreenPoint(Play.Find("LeftWall").transform.position).x, 3);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void TapsScoreOttersCostLivesOnFishAndCollectLives(int scene)
	{
		Play.Load(scene);
		dynamic game = Play.Script;
		GameObject otter = Play.Spawn("Otter", -3, 5), fast = Play.Spawn("FastOtter", 3, 5);
		GameObject fish = Play.Spawn("Fish", -3, 0), fastFish = Play.Spawn("FastFish", 3, 0), life = Play.Spawn("Life", 0, -5);
		string sounds = Play.Output(() =>
		{
			Play.Tap(otter);
			// The second tap on the same otter must not score again, so the score stays 1.
			Play.Tap(otter);
			Assert.Equal("happyOtter", Play.Sprite(otter));
			Assert.Equal(1, game.score);
			Play.Tap(fast);
			Assert.Equal("fastHappyOtter", Play.Sprite(fast));
			// The fast otter is worth 5, taking the score from 1 to 6.
			Assert.Equal(6, game.score);
			Play.Tap(fish);
			Play.Tap(fish);
			Assert.Equal("madFish", Play.Sprite(fish));
			// Lives start at 3, and a fish costs one only on its first tap.
			Assert.Equal(2, game.lives);
			Play.Tap(fastFish);
			Assert.Equal("madFastFish", Play.Sprite(fastFish));
			Assert.Equal(1, game.lives);
			Play.Tap(life);
			Assert.Equal(2, game.lives);
			// A tapped life is destroyed, so its converted bool is false.
			Assert.False(life);
		});
		// Three otter taps must make only two sounds, one per otter; the fish taps are counted the
		// same way.
		Assert.Equal(2, sounds.Split("clickOtter").Length - 1);
		Assert.Equal(2, sounds.Split("clickFish").Length - 1);
		Assert.Contains("sound clickLife", sounds);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void KillZoneTakesALifeForASadOtterOnly(int scene)
	{
		Play.Load(scene);
		// Both otters start at y -9 falling at 4, and one second brings both into the kill zone;
		// only the untapped one costs a life.
		GameObject happy = Play.Spawn("Otter", -3, -9, 4), sad = Play.Spawn("Otter", 3, -9, 4);
		Play.Tap(happy);
		Engine.Run(1);
		Assert.False(happy);
		Assert.False(sad);
		Assert.Equal(2, Play.Script.lives);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void ScoreAndLivesTextsFollowTheRound(int scene)
	{
		Play.Load(scene);
		Play.Script.score = 4;
		Play.Script.lives = 2;
		Engine.Frame();
		Assert.Equal("4", Play.Text("ScoreDisplay"));
		// The lives label is shown with a ": " prefix.
		Assert.Equal(": 2", Play.Text("LifeDisplay"));
	}

	[Theory]
	[InlineData(1, "High Score")]
	[InlineData(2, "High Score Fast")]
	public void LastLifeLostEndsTheRoundAndKeepsTheBest(int scene, string key)
	{
		Play.Load(scene);
		Play.Spawn("Otter", 0, 0);
		Play.Spawn("Fish", 1, 1);
		Play.Spawn("Life", 2, 2);
		Play.Script.score = 5;
		// Zero lives ends the round on the next frame: spawned objects go, the top panel closes
		// and the best score is saved.
		Play.Script.lives = 0;
		Engine.Frame();
		Assert.Equal("Score: 5", Play.Text("EndScoreDisplay"));
		Assert.Equal("Best: 5", Play.Text("HighScoreDisplay"));
		Assert.Null(Play.Find("TopPanel"));
		Assert.Empty(Play.Falling);
		Assert.Equal(5, PlayerPrefs.GetInt(key));
		Transform endOtter = Play.Find("EndOtter").transform;
		float y = endOtter.position.y;
		Engine.Run(3);
		Assert.Empty(Play.Falling);
		// Nothing spawns after game over, yet the end otter keeps moving.
		Assert.NotEqual(y, endOtter.position.y);

		// Engine.Load keeps the prefs file, so the lower score of 3 leaves the best at 5.
		Engine.Load(scene);
		Play.Script.score = 3;
		Play.Script.lives = 0;
		Engine.Frame();
		Assert.Equal("Best: 5", Play.Text("HighScoreDisplay"));
		Assert.Equal(5, PlayerPrefs.GetInt(key));
		Host.Do("click Restart");
		Assert.Null(Play.Find("EndBg"));
		Assert.Equal(3, Play.Script.lives);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void EscapePausesResumeGoesOnRestartAndMenu(int scene)
	{
		Play.Load(scene);
		Engine.Run(3);
		Play.Script.score = 2;
		Play.KeyBetweenSteps("Escape");
		GameObject falling = Play.Falling[0];
		int count = Play.Falling.Length;
		float y = falling.transform.position.y;
		Assert.Equal("Score: 2", Play.Text("EndScoreDisplayPause"));
		// The best is 0 because Play.Load deleted the saved prefs.
		Assert.Equal("Best: 0", Play.Text("HighScoreDisplayPause"));
		Engine.Run(3);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(y, falling.transform.position.y);
		// With time scale 0, three seconds neither move nor spawn anything.
		Assert.Equal(count, Play.Falling.Length);
		Host.Do("click ResumeGame");
		Assert.Null(Play.Find("PauseBg"));
		// No explicit frame runs after the resume click, yet the object has already fallen.
		Assert.True(falling.transform.position.y < y);
		Host.Do("key Escape");
		Host.Do("click Restart");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Play.Script.score);
		Assert.Equal(3, Play.Script.lives);
		// A restart from pause leaves one banner on screen, and going to the menu removes it.
		Assert.Equal(1, BannerView.onScreen);
		Host.Do("key Escape");
		Host.Do("click LoadMainMenu");
		Assert.Equal(0, Engine.sceneIndex);
		Assert.Equal(0, BannerView.onScreen);
	}
}
