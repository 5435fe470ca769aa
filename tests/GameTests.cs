using System.Diagnostics;
using Xunit;

// Plays typed lines ('|' parts them) and checks the last view: each text shows, or with '!' doesn't.
public class GameTests {
	const string Game = "1 Space|1 mouse=400,375 Mouse0|";

	static string Play(string lines) {
		Process game = Process.Start(new ProcessStartInfo("dotnet", "Example.dll") { RedirectStandardInput = true, RedirectStandardOutput = true });
		game.StandardInput.WriteLine(lines.Replace('|', '\n'));
		game.StandardInput.Close();
		string output = game.StandardOutput.ReadToEnd();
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
	[InlineData("60", "Spinner (5, 1, -5) (0, 100, 0)")] // 18
	public void Plays(string lines, params string[] texts) {
		string view = Play(lines);
		foreach (string text in texts) {
			if (text[0] == '!') Assert.DoesNotContain(text.Substring(1), view);
			else Assert.Contains(text, view);
		}
	}
}
