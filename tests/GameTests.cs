/*
 * Runs the built game as a separate dotnet process for each case, writes a whole script of input
 * lines to its standard input, and keeps only the last view it prints. Every case therefore starts
 * from a fresh scene, and its checks see only the state left after the final line. The Theory
 * pairs a script with texts to find or rule out, and the Fact counts how often Explosion appears
 * in the final view.
 */
using System.Diagnostics;
using Xunit;

// Plays typed lines ('|' parts them) and checks the last view: each text shows, or with '!' doesn't.
public class GameTests {
	/// <summary>
	/// Holds Space for one frame, then clicks Mouse0 at 400,375, which is the height of the
	/// Menu_start box; the trailing '|' lets a case append more lines.
	/// </summary>
	const string Game = "1 Space|1 mouse=400,375 Mouse0|";

	static string Play(string lines) {
		Process game = Process.Start(new ProcessStartInfo("dotnet", "Example.dll") { RedirectStandardInput = true, RedirectStandardOutput = true });
		game.StandardInput.WriteLine(lines.Replace('|', '\n'));
		// Closing input makes the game's ReadLine return null, which ends its loop so the process
		// exits and ReadToEnd can return.
		game.StandardInput.Close();
		string output = game.StandardOutput.ReadToEnd();
		// Each processed line prints one view that starts with t=, so the last one holds the state
		// after all input.
		return output.Substring(output.LastIndexOf("t="));
	}

	[Theory]
	[InlineData("1|1 Space", "music=menu")] // job 1
	[InlineData("1795", "!music=menu")]
	[InlineData("1810", "music=menu")]
	[InlineData(Game + "1850", "music=game")]
	[InlineData("1 Space|1 mouse=400,375|1 mouse=400,300", "Menu_settings hover", "!Menu_start hover")] // 2
	[InlineData(Game, "music=game")] // 3
	[InlineData("1 Space|1 mouse=400,300 Mouse0", "Quality: 1")] // 4
	[InlineData("1 Space|1 mouse=400,300 Mouse0|1|1 Mouse0|1|1 Mouse0|1|1 Mouse0|1|1 Mouse0|1|1 Mouse0", "Quality: 0")]
	[InlineData("1 Space|1 mouse=400,225 Mouse0|1", "t=0.02 ")] // 5
	[InlineData(Game + "120|1 Escape|600", "music=menu", "Main Camera (0, 50, 0) (359.43, 90, 0)")] // 6
	[InlineData(Game + "600", "Main Camera (-9, 5, 0) (23.96, 90, 0)")] // 7
	[InlineData("1 V|10 W|1 MX=10", "cursor=locked", "Main Camera (7, 50, 0) (0, 100, 0)")] // 8
	[InlineData(Game + "1 V|1 Escape", "music=game")]
	[InlineData("60 P1V=-1", "Player1 (7, 0, 2) (0, 89.49, 0)")] // 9
	[InlineData("25 P2J|10", "Player1 (0, 0, 2)", "Player2 (0, 3.73, -2)")] // 10
	[InlineData("1 P1A|60", "Crate 0 (-1.2, 1, 6.03)")] // 11
	[InlineData("1 P1A|1|1 P1A|58", "Crate 0 (-1.2, 1, 6.03)")]
	[InlineData("1 P1R|1", "Bazooka (0.3, 1.2, 2.68)")] // 12
	[InlineData("1 P1R|1|1 P1R|60", "Bazooka (0.3, 0.15, 2.68)")]
	[InlineData("1 P1R|1 P1A|60", "Smoke (0.3, 1.69, 3.93)", "emitting=False", "!Missile")] // 13
	[InlineData("100 P1V=1|200", "Player1 (1.4, 0, 2.2)")] // 14
	[InlineData("1 P1A|10", "Gib (0, 1, 4.5)", "!Crate 1", "Crate 0")] // 16
	[InlineData("1 P1A|620", "!Gib")] // 17
	[InlineData("60", "Spinner (5, 1, -5) (0, 100, 0)")] // 18
	[InlineData("20 P1V=1", "Stairs 1 b", "!Stairs 1 a")] // 19
	[InlineData("40 P1V=1|60", "Stairs 1 a", "!Stairs 1 b")]
	[InlineData("30 P2H=1", "!Stairs 2 a")]
	[InlineData("60 P2H=1|60", "Stairs 2 a")]
	public void Plays(string lines, params string[] texts) {
		string view = Play(lines);
		foreach (string text in texts) {
			if (text[0] == '!') Assert.DoesNotContain(text.Substring(1), view);
			else Assert.Contains(text, view);
		}
	}

	[Fact]
	public void RocketHitAgainSpawnsNoSecondExplosion() => Assert.Equal(2, Play("1 P1R|1 P1A|60|1 P1A|60").Split("Explosion").Length - 1);
}
