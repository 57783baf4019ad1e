/*
 * Drives the catch scenes 3 and 4 through the commands Host reads and through Engine frames, then
 * checks the otter's movement, score, lives, texts, saved best scores and banner count. Each
 * theory runs once per scene, and where the data rows differ they give the cases where the two
 * variants behave differently.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>Jobs C1–C6 on scene 3 (ClamCatch, CatchFood) and scene 4 (FastClamCatch, FastCatchFood).</summary>
public class CatchTests
{
	[Theory]
	[InlineData(3)]
	[InlineData(4)]
	public void FoodSpawnsAtTheTopAndFallsThenGarbageJoinsAtTen(int scene)
	{
		Play.Load(scene);
		Assert.True(Play.SpawnsUntil("Food", "Enemy") >= 9);
	}

	[Theory]
	[InlineData(3, false)]
	[InlineData(4, true)]
	public void OtterEasesSidewaysToTheFinger(int scene, bool followsATouchThatBegins)
	{
		Play.Load(scene);
		Transform otter = Play.Find("CatchingOtter").transform;
		// Host.Do sets a Moved touch and runs one frame; the target is (400 − 270) × 20 / 960 ≈
		// 2.71 units, so a single frame leaves the otter only part of the way there.
		Host.Do("drag 400 300");
		Assert.InRange(otter.position.x, 0.1f, 2.6f);
		Engine.Run(1);
		// One second is 50 frames of 0.02 s, enough to close the gap to three decimals.
		Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector2(400, 300)).x, otter.position.x, 3);
		Assert.Equal(-3, otter.position.y, 3);
		// A Began touch at x 100 is about −3.54 units, and only one variant follows it.
		Host.Do("tap 100 300");
		Engine.Run(1);
		Assert.Equal(followsATouchThatBegins, otter.position.x < 0);
	}

	[Theory]
	[InlineData(3)]
	[InlineData(4)]
	public void CatchingScoresAddsLivesAndAHitFlashesTheOtterForASecond(int scene)
	{
		Play.Load(scene);
		dynamic game = Play.Script;
		GameObject otter = Play.Find("CatchingOtter");
		Collider2D collider = otter.GetComponent<CapsuleCollider2D>();
		SpriteRenderer look = otter.GetComponent<SpriteRenderer>();
		string sounds = Play.Output(() =>
		{
			GameObject food = Play.Spawn("Food", 0, -3);
			// A 0.02 s frame runs exactly one fixed step, so the overlap triggers at once and
			// Destroy takes effect when the frame ends.
			Engine.Frame();
			Assert.Equal(1, game.score);
			Assert.False(food);
			Play.Spawn("Life", 0, -3);
			Engine.Frame();
			Assert.Equal(4, game.lives);
			Play.Spawn("Garbage", 0, -3);
			Engine.Frame();
		});
		Assert.Equal(3, game.lives);
		// A disabled collider is left out of Physics2D's trigger check.
		Assert.False(collider.enabled);
		HashSet<Color> colours = new HashSet<Color>();
		// Fifteen frames are 0.3 s of the flash, in which two distinct colours show up.
		for (int i = 0; i < 15; i++, Engine.Frame())
			colours.Add(look.color);
		Assert.Equal(2, colours.Count);
		GameObject second = Play.Spawn("Gator", 0, -3, 10);
		Engine.Frame();
		Assert.True(second);
		// While the collider is off, the gator gets no trigger and no life is lost.
		Assert.Equal(3, game.lives);
		Engine.Run(1);
		Assert.True(collider.enabled);
		Assert.Equal(new Color(1, 1, 1, 1), look.color);
		Assert.Equal(3, game.lives);
		// PlayOneShot writes the clip's name, which is the name of the field it came from.
		Assert.Contains("sound catchFood", sounds);
		Assert.Contains("sound catchLife", sounds);
		Assert.Contains("sound catchBad", sounds);
	}

	[Theory]
	[InlineData(3, "")]
	[InlineData(4, "I cleaned a Garbage(Clone)")]
	public void KillZoneDestroysWhatFallsPast(int scene, string log)
	{
		Play.Load(scene);
		GameObject garbage = Play.Spawn("Garbage", 3, -9, 4);
		string output = Play.Output(() => Engine.Run(1));
		Assert.False(garbage);
		Assert.Equal(3, Play.Script.lives);
		Assert.Equal(0, Play.Script.score);
		// An empty string is always contained, so scene 3 checks only that the garbage is gone.
		Assert.Contains(log, output);
	}

	[Theory]
	[InlineData(3, "High Score Food")]
	[InlineData(4, "High Score Fast Food")]
	public void TextsFollowTheRoundAndTheLastLifeLostKeepsTheBest(int scene, string key)
	{
		Play.Load(scene);
		Play.Spawn("Food", 3, 5);
		Play.Spawn("Garbage", -3, 5);
		Play.Script.score = 7;
		Play.Script.lives = 2;
		Engine.Frame();
		Assert.Equal("7", Play.Text("ScoreDisplay"));
		Assert.Equal(": 2", Play.Text("LifeDisplay"));
		Play.Script.lives = 0;
		Engine.Frame();
		Assert.Equal("Score: 7", Play.Text("EndScoreDisplay"));
		Assert.Equal("Best: 7", Play.Text("HighScoreDisplay"));
		Assert.Empty(Play.Falling);
		Assert.Equal(7, PlayerPrefs.GetInt(key));
	}

	[Theory]
	[InlineData(3)]
	[InlineData(4)]
	public void PauseResumeRestartAndBackToTheMenu(int scene)
	{
		Play.Load(scene);
		Host.Do("drag 400 300");
		Engine.Run(3);
		Play.Script.score = 2;
		Play.KeyBetweenSteps("Escape");
		// With timeScale 0 each frame adds no time, so no fixed steps, invokes or timed coroutines
		// run; only Update does.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Score: 2", Play.Text("EndScoreDisplayPause"));
		Host.Do("click ResumeGame");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Play.Find("PauseBg"));
		// Pauses again so that the Restart button is active; Click rejects buttons that are not on
		// the screen.
		Host.Do("key Escape");
		Host.Do("click Restart");
		// The frame Host.Do runs after the click carries out the scene load, so the otter found
		// here is a new object.
		Assert.Equal(new Vector3(0, -3, 0), Play.Find("CatchingOtter").transform.position);
		Assert.Equal(0, Play.Script.score);
		Assert.Equal(3, Play.Script.lives);
		// BannerView.Show counts a banner once, and Destroy takes it off the count.
		Assert.Equal(1, BannerView.onScreen);
		Host.Do("key Escape");
		Host.Do("click LoadMainMenu");
		Assert.Equal(0, Engine.sceneIndex);
		Assert.Equal(0, BannerView.onScreen);
	}
}
