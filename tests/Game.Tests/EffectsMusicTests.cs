/*
 * Drives the game scenes frame by frame through Host and Fresh and checks the visual effects and
 * the music: the menu light and fog, the catcher warning, anchored HUD pieces, banners, image and
 * scroll animations, and which clips the music manager plays. Each test starts from Fresh.Load,
 * Menu or Run, and the music test also clears Button.MusicManagerIns itself. Over samples a value
 * once per Host.Frame while stepping, and Shown collapses repeats so a test can compare an
 * animation's sequence of states as one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 22 (fog, light, image and scroll animations, anchors, the catcher warning, tips) and 24 (music).</summary>
public class EffectsMusicTests
{
	/// <summary>
	/// The camera that HUD and banner positions are measured through; WorldToScreenPoint on it
	/// gives screen pixels, with y counted up from the bottom.
	/// </summary>
	static Camera Fore { get { return Fresh.Named("ForeCamera").GetComponent<Camera>(); } }
	/// <summary>
	/// Alpha of the _TintColor on the named object's material, the channel the warning and title
	/// fades change.
	/// </summary>
	static float Tint(string name) { return Fresh.Named(name).renderer.material.GetColor("_TintColor").a; }
	/// <summary>
	/// Names of the clips the source has recorded as played, in order.
	/// </summary>
	static string[] Heard(AudioSource s) { return s.Played.Select(c => c.name).ToArray(); }

	/// <summary>A value read every frame for the given seconds.</summary>
	static List<T> Over<T>(Host host, float seconds, Func<T> read)
	{
		var seen = new List<T>();
		// Subtracting 1e-4 keeps float rounding in the summed frame times from adding one extra
		// step; each value is read after its step, so the first entry already shows one frame of
		// change.
		for (float t = 0; t < seconds - 1e-4f; t += Host.Frame) { host.Step(); seen.Add(read()); }
		return seen;
	}

	/// <summary>What is shown, each change once.</summary>
	static string Shown(Host host, float seconds, Func<string> read)
	{
		List<string> seen = Over(host, seconds, read);
		// Keeps the first value and each one that differs from the one before, so reads a a b b a
		// give "a b a".
		return string.Join(" ", seen.Where((s, i) => i == 0 || s != seen[i - 1]));
	}

	[Fact]
	public void TheMenuLightPulsesARunThickensTheFogAndFlashesTheWarningWhileTheCatchersChase()
	{
		// Over the first 3.5 s of the menu the light peaks between 2 and 2.2 and ends at or below
		// 0, and the menu fog density is 0.02.
		Host host = Fresh.Menu();
		List<float> light = Over(host, 3.5f, () => Fresh.Find<LightEffect>().light.intensity);
		Assert.InRange(light.Max(), 2, 2.2f);
		Assert.True(light.Last() <= 0);
		Assert.Equal(0.02f, RenderSettings.fogDensity);

		host.Tap("BTNSTART");
		host.Wait(3);
		Assert.Equal(0.05f, RenderSettings.fogDensity);
		// The warning blinks: within 2 s its alpha goes both above 0.9 and below 0.1.
		List<float> warning = Over(host, 2, () => Tint("CatcherWarning"));
		Assert.True(warning.Max() > 0.9f && warning.Min() < 0.1f);
		// The Hearts quad's top-left corner, half a unit left and up from its centre, lands on the
		// screen's top-left pixel, x 0 and y 480.
		Vector3 corner = Fore.WorldToScreenPoint(Fresh.Named("Hearts").transform.position + new Vector3(-0.5f, 0.5f, 0));
		Assert.Equal(0, corner.x, 2);
		Assert.Equal(480, corner.y, 2);

		// Three seconds on, the catchers are gone and the warning's alpha rests at 0; the main
		// menu puts the fog back to 0.02.
		host.Wait(3);
		Assert.False(Fresh.Sys.CatcherLeft.active);
		Assert.Equal(0, Tint("CatcherWarning"));
		host.Press("BtnEvents", "PauseReturnMainmenu");
		Assert.Equal(0.02f, RenderSettings.fogDensity);
	}

	[Fact]
	public void ARunPlaysItsMusicAndSoundsAndTheCountdownAfterAPauseBringsTheMusicBack()
	{
		Button.MusicManagerIns = null; // a static, kept from an earlier test's scene
		Host host = Fresh.Menu();
		MusicManager music = MusicManager.Instance;
		// After the start tap and 1.5 s, the music source has played only the game background, and
		// the effects source the click, a jump and two run sounds, in that order.
		host.Tap("BTNSTART");
		host.Wait(1.5f);
		Assert.Equal(new[] { "GameBackground" }, Heard(music.MusicSource));
		Assert.Equal(new[] { "ButtonClick", "Jump", "Run", "Run" }, Heard(music.EffectSource));

		host.Wait(2);
		// Pausing stops the music.
		host.Press("BtnEvents", "StartPauseGame");
		Assert.False(music.MusicSource.isPlaying);
		host.Press("BtnEvents", "PauseResume");
		// Resuming counts down: after the four sounds already checked come three DaoShu ticks and
		// the closing DaoShuLast, all within 3.2 s.
		host.Wait(3.2f);
		Assert.Equal(new[] { "DaoShu", "DaoShu", "DaoShu", "DaoShuLast" }, Heard(music.EffectSource).Skip(4).Take(4));
		// When the countdown ends the music plays again with the game background clip.
		Assert.True(music.MusicSource.isPlaying);
		Assert.Equal("GameBackground", music.MusicSource.clip.name);

		// The main menu switches the music to UIBackground.
		host.Press("BtnEvents", "PauseReturnMainmenu");
		Assert.Equal("UIBackground", music.MusicSource.clip.name);
	}

	[Fact]
	public void MusicAlreadyPlayingIsNotStartedAgainNorByTheCountdownsEnd()
	{
		Fresh.Load();
		MusicManager music = MusicManager.Instance;
		// A second PlayGameBackground and the countdown's end, with the background already
		// playing, add no second background entry; only the effect is recorded.
		music.PlayGameBackground();
		music.PlayGameBackground();
		music.PlayDaoShuLast();
		Assert.Equal(new[] { "GameBackground" }, Heard(music.MusicSource));
		Assert.Equal(new[] { "DaoShuLast" }, Heard(music.EffectSource));
	}

	[Fact]
	public void BannersComeIntoTheTopOfTheScreenStayAWhileAndHide()
	{
		Host host = Fresh.Run(3.5f);
		GameObject record = Fresh.Sys.GameTip_NewRecord;
		// 501 beats the best a fresh start has, so the new-record banner shows.
		Fresh.Sys.CheckMaxRecord(501);
		host.Wait(1);
		// After 1 s the banner sits in the top part of the screen, centred at x 400, and 2.5 s
		// after the check it is hidden.
		Vector3 shown = Fore.WorldToScreenPoint(record.transform.position);
		Assert.InRange(shown.y, 300, 480);
		Assert.Equal(400, shown.x, 2);
		host.Wait(1.5f);
		Assert.False(record.activeInHierarchy);

		// Nothing in the game shows the good-play tip (TodoGood is empty); shown as it would be.
		GameObject good = Fresh.Sys.GameTip_DoGood;
		// Activating it and calling Reset starts its fade from the beginning.
		good.SetActiveRecursively(true);
		good.GetComponent<GoodTip>().Reset();
		// At the fifteenth sampled frame the alpha is mid-way, 0.4 to 0.6; it reaches 1 within 1.1
		// s and has begun to fall while the tip is still active, then hides 0.3 s later.
		List<float> alpha = Over(host, 1.1f, () => Fresh.Named("GoodTipImage").renderer.material.color.a);
		Assert.InRange(alpha[14], 0.4f, 0.6f);
		Assert.True(alpha.Max() >= 1 && alpha.Last() < 1 && good.activeInHierarchy);
		host.Wait(0.3f);
		Assert.False(good.activeInHierarchy);
	}

	[Fact]
	public void ImagesHideBetweenLoopsTheScrollWrapsAndTheButtonSpriteShowsForItsAnimation()
	{
		Host host = Fresh.Load();
		ImageAnim hint = Fresh.Find<ImageAnim>();
		hint.DisplayNoneAfterOneAnim = true; // before its Start, which comes with the menu
		// Menu's own wait and tap, done here by hand so the flag above is set first.
		host.Wait(2);
		host.Tap(new Vector3(400, 240, 0));
		// The hint is hidden by a zero scale, read as "-", before it shows its three frames once,
		// and it is hidden again afterwards.
		Assert.Equal("- Frame0 Frame1 Frame2 -", Shown(host, 2.2f, () => hint.transform.localScale == Vector3.zero ? "-" : hint.renderer.material.mainTexture.name));
		JuanZhu scroll = Fresh.Find<JuanZhu>();
		// The scroll cycles four frames and wraps from Frame3 to Frame0; Contains accepts any
		// starting phase within the 0.6 s.
		Assert.Contains("Frame2 Frame3 Frame0 Frame1", Shown(host, 0.6f, () => scroll.renderer.material.mainTexture.name));
		Transform sprite = Fresh.Named("JuanZhuFore").transform;
		// The JuanZhuFore sprite's x scale goes 0, 1, 0: hidden, shown while the animation plays,
		// then hidden again.
		Assert.Equal("0 1 0", Shown(host, 1.5f, () => sprite.localScale.x.ToString()));
	}

	[Fact]
	public void AnAnchorPutsTheEdgeOnItsCornerAtTheSameDepthOrTakesTheHeightOfAnother()
	{
		Host host = Fresh.Run(0.5f);
		Anchor anchor = Fresh.Find<Anchor>();
		// RightBottom with offsets -10 and 20 puts the quad's bottom-right corner at x 790 (800 -
		// 10) and y 20, with z 10 as its depth from the camera.
		anchor.CurrentAnchor = AnchorState.RightBottom;
		anchor.OffSetScreenX = -10;
		anchor.OffSetScreenY = 20;
		host.Step();
		Vector3 corner = Fore.WorldToScreenPoint(anchor.transform.position + new Vector3(0.5f, -0.5f, 0));
		Assert.Equal(790, corner.x, 2);
		Assert.Equal(20, corner.y, 2);
		Assert.Equal(10, corner.z, 2);

		// With top set, the anchor takes its y from topGameObject instead of from the corner.
		anchor.top = true;
		anchor.topGameObject = Fresh.Named("Distance");
		host.Step();
		Assert.Equal(anchor.topGameObject.transform.position.y, anchor.transform.position.y);
	}

	[Fact]
	public void TheFogRisesFromClearToItsAlphaAndGoesToANewAlphaAtOneASecond()
	{
		Host host = Fresh.Menu();
		FogMesh fog = Fresh.Sys.Fogs[0];
		// Every third vertex colour gives one alpha per row of the fog mesh; the rows rise in
		// equal thirds from 0 to 1 and stay at 1 for the last three.
		Func<float[]> rows = () => fog.GetComponent<MeshFilter>().mesh.colors.Where((c, i) => i % 3 == 0).Select(c => c.a).ToArray();
		Assert.Equal(new[] { 0, 1 / 3f, 2 / 3f, 1, 1, 1 }, rows());

		// ReSetAlpha(0.5) moves the alpha at one unit a second, so after 0.3 s the top rows have
		// fallen from 1 to 0.7.
		fog.ReSetAlpha(0.5f);
		host.Wait(0.3f);
		Assert.Equal(0.7f, rows()[5], 3);
		// By 0.8 s the 0.5 target, 0.5 s away, is reached and the whole ramp is rescaled: 0,
		// 0.5/3, 1/3, then 0.5.
		host.Wait(0.5f);
		Assert.Equal(new[] { 0, 0.5f / 3, 1 / 3f, 0.5f, 0.5f, 0.5f }, rows());
	}
}
