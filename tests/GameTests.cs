/*
 * Runs the game through Program.Handle commands ("press", "wait", "tap") and checks the screen
 * text they return, the scene objects, and the console output logged meanwhile. Each test gets a
 * fresh instance, so the constructor resets the ad fill flag, redirects the console and restarts
 * the program before every test. Parallel runs are disabled because the tests share static state:
 * the console writer, the program's scenes, InterstitialAd.noFill and WebRequest.DefaultWebProxy.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, through the scenes as the start builds them and the inputs it hands in.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Collects all console output written since this test's constructor ran; Count searches it.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public GameTests()
	{
		// The flag is static, and one test sets it to true, so it is cleared before each start.
		InterstitialAd.noFill = false;
		// Redirected before Program.Start, so messages logged during startup, such as the Tapjoy
		// binding line, are captured.
		Console.SetOut(log);
		Program.Start();
	}

	/// <summary>
	/// Advances the game by one 0.034-second step and returns the screen text.
	/// </summary>
	static string Frame() { return Program.Handle("wait 0.034"); }

	/// <summary>
	/// Presses Play and runs the frame at whose end the game scene loads.
	/// </summary>
	static GameManager Play()
	{
		Program.Handle("press btnPlay");
		Frame();
		// The game scene exists only after the Frame call, so the lookup has to come after it.
		return Object.FindObjectOfType<GameManager>();
	}

	static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }

	/// <summary>
	/// Brings that many live AI dinosaurs onto the player, so that each one dies.
	/// </summary>
	static void Kill(int count)
	{
		// Only living AI dinosaurs are moved, and at most count of them; if fewer exist, fewer are
		// moved. The 0.1-second wait gives them time to die.
		foreach (dino_cs dino in Object.FindObjectsOfType<dino_cs>().Where(d => d.AI && !d.isDead).Take(count))
			dino.transform.position = Player.transform.position;
		Program.Handle("wait 0.1");
	}

	/// <summary>
	/// The argument is a regular expression, so a dot in it matches any character.
	/// </summary>
	int Count(string logged) { return Regex.Matches(log.ToString(), logged).Count; }

	[Fact]
	public void PlayLoadsTheGameAndKeepsTheAdManager()
	{
		GameObject btnPlay = GameObject.Find("btnPlay");
		Assert.Contains("Log: Please wait.....", Program.Handle("press btnPlay"));
		Assert.False(btnPlay.activeSelf);
		Frame();
		Assert.Null(GameObject.Find("Canvas"));
		Assert.NotNull(GameObject.Find("GameManager"));
		Assert.NotNull(GameObject.Find("AdManager"));
	}

	[Fact]
	public void LoadingHidesOnceTheAdLoadsOrAfterFiveSeconds()
	{
		Frame();
		Assert.Null(GameObject.Find("Loading"));

		// Restarts the menu and sets noFill afterwards, so no ad loads and only the five-second
		// limit hides Loading: it is still shown at 4.9 s and gone at 5.1 s.
		Program.Start();
		InterstitialAd.noFill = true;
		Program.Handle("wait 4.9");
		Assert.NotNull(GameObject.Find("Loading"));
		Program.Handle("wait 0.2");
		Assert.Null(GameObject.Find("Loading"));
	}

	[Fact]
	public void ClockShowsTheTimeRoundedUpBesideTheScore()
	{
		Play();
		// With Play's 0.034 s, the elapsed time is 61.234 s, which rounds up to 62 s and shows as
		// 01:02.
		string screen = Program.Handle("wait 61.2");
		Assert.Contains("TimeLeft: 01:02", screen);
		Assert.Contains("Score: Score : 0", screen);
	}

	[Fact]
	public void PauseStopsTheClockAndTheDinosaurs()
	{
		Play();
		// Elapsed time is 1.534 s, shown as 00:02. It stays 00:02 through the paused 2 s, and
		// after 1 s more (2.534 s) it shows 00:03.
		Program.Handle("wait 1.5");
		dino_cs[] dinosaurs = Object.FindObjectsOfType<dino_cs>();
		Vector3[] standing = dinosaurs.Select(d => d.transform.position).ToArray();
		Assert.Contains("buttons: play btnDino1", Program.Handle("press Pause"));
		Assert.Contains("TimeLeft: 00:02", Program.Handle("wait 2"));
		Assert.Equal(standing, dinosaurs.Select(d => d.transform.position));
		Assert.All(dinosaurs, d => Assert.False(d.anim.enabled));

		Assert.Contains("buttons: Pause btnDino1", Program.Handle("press play"));
		Assert.Contains("TimeLeft: 00:03", Program.Handle("wait 1"));
		Assert.NotEqual(standing, dinosaurs.Select(d => d.transform.position));
	}

	[Fact]
	public void SwitchMakesTheChosenKindThePlayer()
	{
		Play();
		// The starting player is the dime; the rex is found by its Dino3 tag. After the switch,
		// the dime takes the Dino1 tag and becomes AI.
		GameObject dime = Player, rex = GameObject.FindGameObjectWithTag("Dino3");
		string screen = Program.Handle("press btnDino3");
		Assert.Same(rex, Player);
		Assert.False(rex.GetComponent<rex_cs>().AI);
		Assert.Equal("Dino1", dime.tag);
		Assert.True(dime.GetComponent<dime_cs>().AI);
		Assert.Contains("btnDino1Sel (alpha 0) btnDino2Sel (alpha 0) btnDino3Sel (alpha 100) btnDino4Sel (alpha 0)", screen);

		// Moves the new player so the check shows the camera following the rex, at its offset.
		Program.Handle("tap -250 10");
		Program.Handle("wait 1");
		Transform camera = Camera.main.transform;
		Assert.Equal(rex.transform.position + camera.GetComponent<cam_cs>().offset, camera.position);
	}

	[Fact]
	public void TapSendsThePlayerThereAndItStops()
	{
		Play();
		Program.Handle("tap 10 5");
		Program.Handle("wait 3");
		Vector3 reached = Player.transform.position;
		// The player must get within 0.5 of the tapped point (10, 0, 5), and one more frame must
		// not move it.
		Assert.True(Vector3.Distance(reached, new Vector3(10f, 0f, 5f)) < 0.5f);
		Frame();
		Assert.Equal(reached, Player.transform.position);
	}

	[Fact]
	public void AiDinosaurDiesWithinItsKillRadius()
	{
		Play();
		EnemyManager enemies = Object.FindObjectOfType<EnemyManager>();
		Assert.Equal(50, enemies.GetEnemyCnt());
		steg_cs steg = Object.FindObjectOfType<steg_cs>();
		brach_cs brach = Object.FindObjectOfType<brach_cs>();
		// One frame kills the brach at 4.9 but not the steg at 3.1. The steg dies within the
		// following 0.1 s, and the two deaths give a score of 200.
		steg.transform.position = new Vector3(3.1f, 0f, 0f);
		brach.transform.position = new Vector3(0f, 0f, 4.9f);
		Frame();
		Assert.False(steg.isDead);
		Assert.True(brach.isDead);
		Assert.Equal("Finish", brach.tag);
		Assert.Equal(49, enemies.GetEnemyCnt());
		Assert.Contains("Score: Score : 200", Program.Handle("wait 0.1"));
		Assert.True(steg.isDead);
		Assert.Equal(48, enemies.GetEnemyCnt());

		// The dead brach is still present 19.8 s later, but 0.2 s after that it is gone and the
		// enemy count is back to 50.
		Program.Handle("wait 19.8");
		Assert.Contains(brach, Object.FindObjectsOfType<brach_cs>());
		Program.Handle("wait 0.2");
		Assert.DoesNotContain(brach, Object.FindObjectsOfType<brach_cs>());
		Assert.Equal(50, enemies.GetEnemyCnt());
	}

	[Fact]
	public void AdsShowAtTheStartAndEveryFifthKillWhileOnline()
	{
		GameManager manager;
		using (LocalServer server = new LocalServer())
		{
			// The local server acts as the proxy only while Play runs, so the start counts as
			// online and shows one ad.
			WebRequest.DefaultWebProxy = server.proxy;
			manager = Play();
			WebRequest.DefaultWebProxy = null;
		}
		Assert.Equal(1, Count("Interstitial ad shown"));
		Kill(5);
		Assert.Equal(2, Count("Interstitial ad shown"));
		Kill(4);
		Assert.Equal(2, Count("Interstitial ad shown"));

		// The clock's y position is the screen height minus the banner height, and setBgTop moves
		// dino4SOb to that same y.
		float top = UnityEngine.Screen.height - AdSize.Banner.Height;
		Assert.Equal(top, manager.timeLeftOb.position.y);
		manager.setBgTop(AdSize.Banner.Height);
		Assert.Equal(top, manager.dino4SOb.position.y);
	}

	[Fact]
	public void TouchingAttacksAndWaterSlows()
	{
		Play();
		dime_cs player = Player.GetComponent<dime_cs>();
		rex_cs rex = Object.FindObjectOfType<rex_cs>();
		// The rex at distance 4 makes the player attack; moving it to 100 stops the attack. Moving
		// it from 4 to 2 kills it.
		rex.transform.position = new Vector3(4f, 0f, 0f);
		Frame();
		Assert.True(player.attack);
		rex.transform.position = new Vector3(100f, 0f, 0f);
		Frame();
		Assert.False(player.attack);

		rex.transform.position = new Vector3(4f, 0f, 0f);
		Frame();
		rex.transform.position = new Vector3(2f, 0f, 0f);
		Frame();
		Assert.True(rex.isDead);
		rex.transform.position = new Vector3(100f, 0f, 0f);
		Frame();
		Assert.False(player.attack);

		// The walk to (-30, -30) ends on water, which slows the animation to 0.75; the walk back
		// to the origin restores speed 1.
		Program.Handle("tap -30 -30");
		Program.Handle("wait 8");
		Assert.Equal(0.75f, player.anim.speed);
		Assert.True(player.onwater);
		Program.Handle("tap 0 0");
		Program.Handle("wait 8");
		Assert.Equal(1f, player.anim.speed);
		Assert.False(player.onwater);
	}

	[Fact]
	public void RexStepsByTheGroundAndStandsOnTheFloor()
	{
		Play();
		Program.Handle("press btnDino3");
		rex_cs rex = Player.GetComponent<rex_cs>();
		// Each sound is logged with its clip name and volume.
		rex.playFootStep();
		rex.playAttack();
		rex.playDie();
		Assert.Equal(1, Count("PlayOneShot Bigstep 0.75"));
		Assert.Equal(1, Count("PlayOneShot Carngrowl2 0.5"));
		Assert.Equal(1, Count("PlayOneShot Carngrowl1 0.7"));

		// One frame brings the rex from y 2 down to 0 and moves its spine yaw from 20 to 19. Its
		// footstep there splashes at 0.75 while it is the player and at 0.3 once it is AI.
		rex.transform.position = new Vector3(-30f, 2f, -30f);
		rex.spineYaw = 20f;
		Frame();
		Assert.Equal(0f, rex.transform.position.y);
		Assert.Equal(19f, rex.spineYaw, 3);
		rex.playFootStep();
		Assert.Equal(1, Count("PlayOneShot Largesplash 0.75"));

		Program.Handle("press btnDino1");
		rex.playFootStep();
		Assert.Equal(1, Count("PlayOneShot Largesplash 0.3"));
	}

	[Fact]
	public void MenuInstallsTheTapjoyBinding()
	{
		// The binding is installed once, during the Program.Start call in the constructor.
		Assert.Equal(1, Count("Tapjoy API binding installed"));
	}
}
