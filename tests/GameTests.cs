/*
 * Plays the game through key presses and checks what the scene holds after each. xUnit creates a
 * new GameTests for each test, so the constructor rebuilds the title scene every time. The helpers
 * read the live GameController, its active junction and composition, and the camera position as
 * text. Most assertions compare these or count the live components that FindObjectsOfType returns.
 * Some tests press into the game and then call Composition, AudioManager and SymbolManager methods
 * directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.KeyCode;
using Object = UnityEngine.Object;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the scenes that the host builds, pressing keys and running frames.</summary>
public class GameTests {

	public GameTests() {
		// Debug.Log writes to Console.Error, so this silences the scripts' logging.
		Console.SetError(TextWriter.Null);
		// Loading the title destroys every object the previous test left live and resets
		// quitRequested.
		Scenes.Start();
	}

	static void Press(params KeyCode[] keys) {
		foreach (KeyCode key in keys) Scenes.Press(key);
	}

	static GameController Game => GameController.Instance;
	static Juncture Current => Game.ActiveJunc;
	static string CameraAt => GameController.MainCam.transform.position.ToString();
	static Color Background => Game.GetActiveComp().Background.renderer.material.color;

	static bool Shown(string button) {
		// First throws if no MenuButton has that name, so this works only on the title scene.
		return Object.FindObjectsOfType<MenuButton>().First(b => b.gameObject.name == button).transform.GetChild(0).renderer.enabled;
	}

	[Fact]
	public void DownOpensTheMenu() {
		Assert.False(Shown("Play"));
		Press(DownArrow);
		Assert.True(Shown("Play") && Shown("Credits") && Shown("Quit"));
		Assert.Equal(3, Object.FindObjectsOfType<AmbientLine>().Length);
		// Positions are compared as Vector3 text: x and y of the Play button at (0, -3), and z -10
		// as MainCamera sets it.
		Assert.Equal("(0, -3, -10)", CameraAt);
	}

	[Fact]
	public void RightShowsTheCreditsAndAnyKeyPansBack() {
		GameObject plane = Object.FindObjectsOfType<MenuButton>().Select(b => b.creditsPlane).First(p => p != null);
		Press(DownArrow);
		Assert.False(plane.renderer.enabled);
		Press(RightArrow);
		Assert.True(plane.renderer.enabled);
		Assert.Equal("(9, -3, -10)", CameraAt);
		Press(Space);
		Assert.Equal("(0, -3, -10)", CameraAt);
	}

	[Fact]
	public void DownOnTheMenuPlays() {
		GameController title = Game;
		// The first DownArrow opens the menu and the second loads testScene, whose new
		// GameController replaces the title's.
		Press(DownArrow, DownArrow);
		Assert.Equal("testScene", Application.loadedLevelName);
		Assert.NotSame(title, Game);
		Assert.True(Current.IsStart());
		Assert.Equal(JuncType.Primary, Current.GetTop().Type);
		Assert.Same(Current.GetTop(), Current.GetBottom());
		AmbientLine line = Assert.Single(Object.FindObjectsOfType<AmbientLine>());
		// Color is a struct of four floats, so Equal compares each component exactly; cyan is (0,
		// 1, 1, 1).
		Assert.Equal(Color.cyan, line.line.sharedMaterial.color);
		Assert.Equal(Color.black, Background);
	}

	[Fact]
	public void LeftOnTheMenuAndEscapeInTheGameQuit() {
		Press(DownArrow, LeftArrow);
		Assert.True(Application.quitRequested);
		Scenes.Start();
		Press(DownArrow, DownArrow);
		Assert.False(Application.quitRequested);
		Press(Escape);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void ArrowsPickTheTopMiddleAndBottomChild() {
		Press(DownArrow, DownArrow, RightArrow, UpArrow);
		Assert.Equal(JuncType.BGColor, Current.Type);
		Press(RightArrow);
		Assert.Equal('g', Current.colorType);
		Press(DownArrow);
		Assert.Equal(JuncType.Audio, Current.Type);
		Assert.Equal("(12, 0, 0)", Current.transform.position.ToString());
		Assert.Equal("(12, 0, -10)", CameraAt);

		Juncture top = Current.GetTop();
		// Only two frames run here: the key is down in the first and reported by GetKeyUp in the
		// second, without waiting for the camera as Scenes.Press does. The assertion below expects
		// the DownArrow press that follows to leave Current on this top child.
		Input.Press(UpArrow);
		Application.RunFrame();
		Application.RunFrame();
		Press(DownArrow);
		Assert.Same(top, Current);
	}

	[Fact]
	public void RedTwiceDarkensThenTheLightBranchTakesOver() {
		Press(DownArrow, DownArrow, RightArrow, UpArrow, UpArrow);
		// Dividing by 255 scales each component: 25 gives about 0.098 red, and alpha 255 gives 1.
		Assert.Equal(new Color(25, 0, 0, 255) / 255, Background);
		Press(UpArrow, UpArrow);
		Assert.Equal(new Color(50, 0, 0, 255) / 255, Background);
		Press(UpArrow, UpArrow);
		// Negative components are kept because Color does not clamp: -10/255 is about -0.039.
		Assert.Equal(new Color(65, -10, -10, 255) / 255, Background);
	}

	[Fact]
	public void ADiamondAddsAParticleSystem() {
		Press(DownArrow, DownArrow, RightArrow, RightArrow, UpArrow);
		AmbientParticle particles = Assert.Single(Object.FindObjectsOfType<AmbientParticle>());
		Assert.Equal(25, particles.Density);
		Assert.Equal(3, particles.Lifespan);
		Assert.Equal(Color.white, particles.ParticleMat.color);
	}

	[Fact]
	public void AChosenTrackPlaysItsClip() {
		Press(DownArrow, DownArrow, RightArrow, DownArrow);
		AudioSource track = Assert.Single(Object.FindObjectsOfType<AudioSource>());
		AudioClip clip = Current.GetRight().clip;
		Press(RightArrow);
		Assert.Same(clip, track.clip);
		Assert.Equal(1, track.volume);
		Assert.True(track.isPlaying);
	}

	[Fact]
	public void QClearsTheComposition() {
		Press(DownArrow, DownArrow, RightArrow, UpArrow, UpArrow, RightArrow, UpArrow, DownArrow, UpArrow);
		Assert.Single(Object.FindObjectsOfType<AmbientParticle>());
		Assert.Single(Object.FindObjectsOfType<AudioSource>());
		Press(Q);
		Assert.Empty(Object.FindObjectsOfType<AmbientParticle>());
		Assert.Empty(Object.FindObjectsOfType<AudioSource>());
		Assert.True(Current.IsStart());
		// The assertions expect the start junction again and two live junctures; the prefab is not
		// counted since it never enters the scene.
		Assert.Equal(2, Object.FindObjectsOfType<Juncture>().Length);
		Assert.Equal(Color.black, Background);
	}

	[Fact]
	public void EachJunctionShowsItsSymbol() {
		Press(DownArrow, DownArrow);
		Juncture junction = Current;
		string Symbol(JuncType type, char colorType = ' ', ParticleShape shape = ParticleShape.Diamond, string clip = null) {
			junction.type = type;
			junction.colorType = colorType;
			junction.shape = shape;
			// A null clip argument leaves clip unset, so only the AudioTrack case loads one by
			// name.
			junction.clip = clip == null ? null : Game.GetAudioMan().GetClipForName(clip);
			return Game.GetSymbolMan().GetSymbol(junction).name;
		}
		Assert.Equal("defaultMat", Symbol(JuncType.Start));
		Assert.Equal("defaultMat", Symbol(JuncType.Primary));
		Assert.Equal("audioMat", Symbol(JuncType.Audio));
		Assert.Equal("house_music", Symbol(JuncType.AudioTrack, clip: "house_music"));
		Assert.Equal("color", Symbol(JuncType.BGColor));
		Assert.Equal("red", Symbol(JuncType.BGColorVal, 'r'));
		Assert.Equal("green", Symbol(JuncType.BGColorVal, 'g'));
		Assert.Equal("blue", Symbol(JuncType.BGColorVal, 'b'));
		Assert.Equal("particles", Symbol(JuncType.Particles));
		Assert.Equal("diamond", Symbol(JuncType.ParticleShape, shape: ParticleShape.Diamond));
		Assert.Equal("triangle", Symbol(JuncType.ParticleShape, shape: ParticleShape.Triangle));
		Assert.Equal("x", Symbol(JuncType.ParticleShape, shape: ParticleShape.X));
		// GetSymbol is expected to throw KeyNotFoundException for a colour letter it has no
		// material for.
		Assert.Throws<KeyNotFoundException>(() => Symbol(JuncType.BGColorVal, 'q'));
	}

	[Fact]
	public void ClipsAreFoundByNameAndNamesByClip() {
		Press(DownArrow, DownArrow);
		AudioManager audio = Game.GetAudioMan();
		foreach (string name in new[] { "dibily_boop", "flareon", "hedgeclippers", "house_music", "i_lost_my_left_sock_again" }) {
			Assert.Equal(name, audio.GetClipForName(name).name);
			Assert.Equal(name, audio.GetNameForClip(audio.GetClipForName(name)));
		}
		// The full song is expected to have no name, and ambient_full no clip, both throwing
		// KeyNotFoundException.
		Assert.Throws<KeyNotFoundException>(() => audio.GetNameForClip(audio.GetFullSong()));
		Assert.Throws<KeyNotFoundException>(() => audio.GetClipForName("ambient_full"));
	}

	[Fact]
	public void RandomClipsReachAllFiveAndTheThirdPickFillsSlotTwo() {
		Press(DownArrow, DownArrow);
		AudioManager audio = Game.GetAudioMan();
		// Five hundred draws are expected to reach each of the five clips at least once.
		Assert.Equal(5, Enumerable.Range(0, 500).Select(i => audio.GetRandomClip()).Distinct().Count());
		// Slots 1 and 2 match only when the third pick was rerolled onto slot 1's clip.
		Assert.InRange(Enumerable.Range(0, 2000).Select(i => audio.GetThreeRandomClips()).Count(c => c[1] == c[2]), 0, 500);
	}

	[Fact]
	public void CompositionDefaultsAndKeepsValues() {
		Press(DownArrow, DownArrow);
		Composition comp = Game.GetActiveComp();
		comp.AlterColor('g', 0);
		Assert.Equal(new Color(0, 25, 0, 255) / 255, Background);
		// The assertion expects cyan after an unknown channel letter, not the green just set.
		comp.AlterColor('q', 25);
		Assert.Equal(Color.cyan, Background);

		Material mat = new Material();
		comp.AddParticles();
		comp.AlterLastParticle(25, 3, mat);
		// A density of 0 and a lifespan of -1 are expected to leave the earlier 25 and 3 in place.
		comp.AlterLastParticle(0, -1, mat);
		AmbientParticle particles = Assert.Single(Object.FindObjectsOfType<AmbientParticle>());
		Assert.Equal(25, particles.Density);
		Assert.Equal(3, particles.Lifespan);

		AudioClip clip = Game.GetAudioMan().GetClipForName("flareon");
		comp.AddTrack(Vector3.zero);
		comp.AlterLastTrack(clip, 0.5f);
		// Likewise a null clip and zero volume are expected to keep the clip and the 0.5 volume.
		comp.AlterLastTrack(null, 0);
		AudioSource track = Assert.Single(Object.FindObjectsOfType<AudioSource>());
		Assert.Same(clip, track.clip);
		Assert.Equal(0.5f, track.volume);
	}

	[Fact]
	public void ABrightBackgroundDarkensParticlesAndTurnsLinesBlue() {
		Press(DownArrow, DownArrow);
		Composition comp = Game.GetActiveComp();
		// Starts at about (0.392, 0.039, 0) and adds 25/255 red; the particle material is then
		// expected to turn black and the line blue.
		comp.SetColor(new Color(100, 10, 0, 255) / 255);
		comp.AlterColor('r', 25);
		Material mat = new Material();
		comp.AddParticles();
		comp.AlterLastParticle(25, 3, mat);
		Assert.Equal(Color.black, mat.color);
		AmbientLine line = Object.FindObjectsOfType<AmbientLine>().First();
		line.SetComplimentaryColor(Background);
		Assert.Equal(Color.blue, line.line.sharedMaterial.color);
	}
}
