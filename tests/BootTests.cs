// The logo, the story's expansion-file check and the intro, up to the menu.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact] // On a device the story waits for the main OBB, loads it, plays the intro and opens the menu
	public void StoryOnADeviceWaitsForTheExpansionFileThenOpensTheMenu()
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		GooglePlayDownloader.ExpansionFolder = dir;
		Host.Boot(false);
		Wait(1.5f);
		Assert.True(Logged("LOGO.mov"));
		Assert.Equal("StoryOfLegend", Scene);
		Assert.True(Get<StoryOfLegend>("StoryOfLegend").downloadButton.activeSelf);
		File.WriteAllText(Path.Combine(dir, "main.1.com.test.obb"), "expansion");
		Wait(1.5f);
		Assert.Equal("Menu", Scene);
		Assert.True(Logged("intro-480p.mov"));
		Assert.Equal(GotoType.main, TransformControl.Instance.GetMenuType());
		Directory.Delete(dir, true);
	}

	[Fact] // StoryOfLegend off a device: only its message, the scene stays
	public void StoryOffADeviceOnlyShowsItsMessage()
	{
		Wait(3f);
		Assert.Equal("StoryOfLegend", Scene);
		Assert.Equal("Use GooglePlayDownloader only on Android device!", Get<StoryOfLegend>("StoryOfLegend").msg.text);
		Assert.False(Get<StoryOfLegend>("StoryOfLegend").downloadButton.activeSelf);
	}

	[Fact] // Movie: the intro plays and the main menu opens
	public void IntroSceneOpensTheMainMenu()
	{
		Run("load Movie");
		Wait(0.5f);
		Assert.True(Logged("intro-480p.mov"));
		Assert.Equal("Menu", Scene);
		Assert.Equal(GotoType.main, TransformControl.Instance.GetMenuType());
	}
	[Fact] // The effects view: enemy kinds laid out from the pool, the free camera flies, the shield ripples where
	// clicked, the bomb flies to the ground and bursts into a flame
	public void EffectsViewShowsEnemiesFliesAndRipples()
	{
		Run("load Effects");
		Wait(0.5f);
		EnemyController[] kinds = Go("EnemiesKind").GetComponentsInChildren<EnemyController>(true);
		Assert.Equal(new[] { 1f, 2f, 3f }, kinds.Select(k => k.transform.localPosition.x));
		Assert.All(kinds, k => Assert.False(k.enabled));
		Transform cam = Go("Main Camera").transform;
		float z = cam.position.z;
		Engine.SetAxis("Vertical", 1f);
		Wait(1f);
		Engine.SetAxis("Vertical", 0f);
		Assert.Equal(z + 10f, cam.position.z, 0);
		ForceField ff = Get<ForceField>("Shield");
		Vector3 p = Camera.main.WorldToScreenPoint(ff.transform.position);
		Engine.SetMouse(p);
		Run("key Mouse0");
		Assert.Equal(0.95f, ff.shieldPower, 3);
		Assert.True(Field<float>(ff, "collTime") < 0.2f);
		Wait(1.2f);
		Assert.True(Field<float>(ff, "collTime") >= 1f);
		Assert.Null(Go("Bomb"));
		Assert.NotNull(Go("Flame(Clone)"));
	}

	[Fact] // AP_Timer counts game time, holds while the game is paused, and keeps its reading once stopped
	public void TimerCountsGameTimeAndHoldsWhilePaused()
	{
		AP_Timer timer = new AP_Timer();
		timer.Start();
		Wait(1f);
		Time.timeScale = 0f;
		Wait(1f);
		Time.timeScale = 1f;
		timer.Stop();
		Wait(1f);
		Assert.False(timer.IsRunning);
		Assert.Equal(1f, timer.Elapsed(), 1);
	}
}
