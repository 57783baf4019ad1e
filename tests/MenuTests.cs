/*
 * These tests cover main-menu scene 0: the welcome otter's floating motion, the Escape exit
 * dialog, and the two mode buttons that each swap the mode panel for their own. They also check
 * that every load button opens its scene with the matching round script. Input goes through
 * Host.Do, and time moves one Engine.Frame at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void WelcomeOtterFloatsAroundItsStartHeight()
	{
		Play.Load(0);
		Transform otter = Play.Find("WelcomeOtter").transform;
		List<float> heights = new List<float>();
		for (int i = 0; i < 200; i++)
		{
			Engine.Frame();
			heights.Add(otter.position.y);
		}
		// Every height must stay within 2 ± 0.25, with a small margin for float error.
		Assert.All(heights, y => Assert.InRange(y, 2 - 0.2501f, 2 + 0.2501f));
		// A spread above 0.2 shows the otter really moves and is not just parked at its start
		// height.
		Assert.True(heights.Max() - heights.Min() > 0.2f);
	}

	[Fact]
	public void EscapeOpensTheExitDialogThatClosesOrQuits()
	{
		Play.Load(0);
		// The frame is a quarter of a fixed step, so the dialog must open even when no fixed step
		// runs.
		Play.KeyBetweenSteps("Escape");
		Assert.NotNull(Play.Find("ExitBg"));
		Host.Do("click ExitGameMenu");
		Assert.Null(Play.Find("ExitBg"));
		Host.Do("key Escape");
		Host.Do("click Exit");
		// Engine.quit is what Exit sets; Play.Load resets it to false before each test.
		Assert.True(Engine.quit);
	}

	[Theory]
	[InlineData("ShowFeedPanel", "FeedPanel")]
	[InlineData("ShowCollectPanel", "CollectPanel")]
	public void ShowPanelSwapsTheModePanelForItsOwn(string method, string panel)
	{
		Play.Load(0);
		Host.Do("click " + method);
		Assert.Null(Play.Find("GameModePanel"));
		Assert.NotNull(Play.Find(panel));
	}

	[Theory]
	[InlineData("ShowFeedPanel", "LoadEasy", 1, typeof(GameScript))]
	[InlineData("ShowFeedPanel", "LoadHard", 2, typeof(FastGameScript))]
	[InlineData("ShowCollectPanel", "LoadFood", 3, typeof(ClamCatch))]
	[InlineData("ShowCollectPanel", "LoadFastFood", 4, typeof(FastClamCatch))]
	public void LoadOpensTheSceneOfItsMode(string panel, string method, int scene, Type script)
	{
		Play.Load(0);
		Host.Do("click " + panel);
		Host.Do("click " + method);
		Assert.Equal(scene, Engine.sceneIndex);
		// Passes if any object's first MonoBehaviour is exactly the expected round script type.
		Assert.Contains(Engine.Scene, o => o.GetComponent<MonoBehaviour>()?.GetType() == script);
	}
}
