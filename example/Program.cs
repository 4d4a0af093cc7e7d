/*
 * Reads key names from standard input, presses each through Scenes.Press and prints a snapshot of
 * the scene after it. Show prints the camera position. On the title it then lists which button
 * planes are enabled and how many lines exist. In the game it lists the active junction and its
 * children, the background colour, each particle system and audio track, and the junction and line
 * counts. The loop ends at the end of input or once a script sets Application.quitRequested.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// Plays the game from key names typed one a line, and after each key shows what the player sees
// and hears.
Scenes.Start();
Show();
// quitRequested is tested before ReadLine, so after a quit no further line is read; ReadLine gives
// null at the end of input.
for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;) {
	string typed = line.Trim();
	// Matching ignores case, so "uparrow" finds UpArrow; an unknown name gives null, is reported,
	// and runs no frame.
	string name = Enum.GetNames<KeyCode>().FirstOrDefault(key => key.Equals(typed, StringComparison.OrdinalIgnoreCase));
	if (name == null) {
		Console.WriteLine($"'{typed}' is no key");
		continue;
	}
	Scenes.Press(Enum.Parse<KeyCode>(name));
	Show();
}
if (Application.quitRequested) Console.WriteLine("quit");

static void Show() {
	Console.WriteLine($"scene {Application.loadedLevelName}, camera at {GameController.MainCam.transform.position}");
	if (Application.loadedLevelName == Scenes.Title) {
		MenuButton[] buttons = Object.FindObjectsOfType<MenuButton>();
		// The first child is the plane Scenes.Button attaches, and its enabled renderer is what
		// counts as the button being shown.
		var shown = buttons.Where(b => b.transform.GetChild(0).renderer.enabled).Select(b => b.gameObject.name).ToList();
		if (buttons.Any(b => b.creditsPlane != null && b.creditsPlane.renderer.enabled)) shown.Add("credits plane");
		Console.WriteLine($"  shown: {string.Join(", ", shown)}; lines: {Object.FindObjectsOfType<AmbientLine>().Length}");
		return;
	}
	Juncture junction = GameController.Instance.ActiveJunc;
	// Null slots are dropped, and Distinct keeps a child that fills more than one slot, such as
	// top and bottom, from printing twice.
	var children = new[] { junction.GetTop(), junction.GetRight(), junction.GetBottom() }.Where(child => child != null).Distinct();
	Console.WriteLine($"  junction {Describe(junction)} at {junction.transform.position}; children: {string.Join(", ", children.Select(Describe))}");
	Console.WriteLine($"  background {GameController.Instance.GetActiveComp().Background.renderer.material.color}");
	foreach (AmbientParticle particles in Object.FindObjectsOfType<AmbientParticle>()) {
		Console.WriteLine($"  particles: density {particles.Density}, lifespan {particles.Lifespan}, material {particles.ParticleMat.color}");
	}
	foreach (AudioSource track in Object.FindObjectsOfType<AudioSource>()) {
		Console.WriteLine($"  track: {track.clip?.name ?? "no clip"}, volume {track.volume}, {(track.isPlaying ? "playing" : "silent")}");
	}
	AmbientLine[] lines = Object.FindObjectsOfType<AmbientLine>();
	Console.WriteLine($"  junctions: {Object.FindObjectsOfType<Juncture>().Length}; lines: {lines.Length}, material {string.Join(", ", lines.Select(l => l.line.sharedMaterial.color).Distinct())}");
}

static string Describe(Juncture junction) => junction.Type switch {
	JuncType.BGColorVal => $"BGColorVal {junction.colorType}",
	JuncType.ParticleShape => $"ParticleShape {junction.shape}",
	JuncType.AudioTrack => $"AudioTrack {junction.clip.name}",
	_ => junction.Type.ToString()
};
