/*
 * These tests drive the game only through text commands passed to Host.Do (click, wait, key, show)
 * and capture what it prints with Play.Output. Each test first calls Play.Load, which clears saved
 * prefs, time scale, the quit flag and the banner count. The tests check that show lists objects
 * by their screen pixels, that a bad command prints one error line and changes nothing, and that a
 * scene's start-up state is visible to the very next command.
 */
using UnityEngine;
using Xunit;

public class HostTests
{
	[Fact]
	public void ShowListsWhatFallsInScreenPixels()
	{
		Play.Load(0);
		Host.Do("click ShowFeedPanel");
		Host.Do("click LoadEasy");
		Host.Do("wait 3");
		string screen = Play.Output(() => Host.Do("show"));
		GameObject falling = Play.Falling[0];
		Vector3 p = Camera.main.WorldToScreenPoint(falling.transform.position);
		Assert.StartsWith("scene 1", screen);
		// The expected position is worked out the same way show does it: world to screen, then
		// rounded to whole pixels.
		Assert.Contains($"{falling.name} [{falling.tag}] at {System.Math.Round(p.x)} {System.Math.Round(p.y)} sprite {Play.Sprite(falling)}", screen);
		// The score starts at 0, and its label is listed at screen pixel 60 920.
		Assert.Contains("ScoreDisplay [Untagged] at 60 920 text \"0\"", screen);
	}

	[Theory]
	[InlineData("jump")]
	[InlineData("wait soon")]
	[InlineData("click LoadEasy")]
	public void UnreadableCommandGetsOneLineAndTheGameGoesOn(string command)
	{
		Play.Load(0);
		// LoadEasy fails here because the feed panel has not been opened yet.
		string output = Play.Output(() => Host.Do(command));
		Assert.StartsWith("error: " + command, output);
		// Exactly one line is printed, and it starts by repeating the failed command.
		Assert.Single(output.Trim().Split('\n'));
		Assert.Equal(0, Engine.sceneIndex);
		Host.Do("click ShowFeedPanel");
		Host.Do("click LoadEasy");
		Assert.Equal(1, Engine.sceneIndex);
	}

	[Fact]
	public void TheNextCommandMeetsALoadedSceneAsItsScriptsStartedIt()
	{
		Play.Load(0);
		Host.Do("click ShowFeedPanel");
		Host.Do("click LoadEasy");
		// No frame or wait runs between the load and show, so the walls and score text must
		// already be in place.
		string screen = Play.Output(() => Host.Do("show"));
		Assert.Contains("ScoreDisplay [Untagged] at 60 920 text \"0\"", screen);
		// The right wall sits at x 540, which WallsStandAtTheScreenEdges ties to Screen.width.
		Assert.Contains("RightWall [Untagged] at 540 ", screen);
		Assert.Contains("LeftWall [Untagged] at 0 ", screen);
		Host.Do("click PauseGame");
		// Leaving a paused round for the menu must print that the banner was destroyed.
		Assert.Contains("banner destroyed", Play.Output(() => Host.Do("click LoadMainMenu")));
		Assert.Equal(0, Engine.sceneIndex);
	}
}
