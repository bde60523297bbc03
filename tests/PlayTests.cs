/*
 * Drives whole play sessions through Game.Run and checks the transcript it returns. Run takes a
 * list of input commands (tap, slide, tilt, wait, look, key), and Game.After cuts out the output
 * that follows a given command, or a later occurrence of it when an index is passed. Stage1 and
 * Stage2 are the input sequences that clear the first two stages. Other test classes reuse them
 * through Join. Saved writes progress into a Game's data folder before it starts, so a test can
 * begin past stage one.
 */
using System.IO;
using Xunit;

// Stage select, loading, play, clear, game over and the ending.
public class PlayTests {

	/// <summary>
	/// The slides on line_4 and line_8 go 150 in the firing direction, because the row test shows
	/// that 20, or 150 the wrong way, fires nothing. The wait 3 after line_6 gives row 7 time to
	/// fire before line_8 is slid.
	/// </summary>
	public static readonly string[] Stage1 = {"slide line_4 150 0", "tap line_5", "tap ButtonItem", "tap line_6", "wait 3", "slide line_8 0 -150", "tap line_9", "tap line_9", "tap line_9"};
	/// <summary>
	/// The three tilt commands push gravity one way along x, then the other way, then back to rest,
	/// before line_10 is slid.
	/// </summary>
	public static readonly string[] Stage2 = {"tap AnsCloseEx", "tap line_2", "tap line_2", "tap line_3", "slide line_4 400 0", "tap line_5", "tap ButtonItem", "tap line_6", "slide line_7 150 0",
		"tilt 0.6 0 0", "tilt -0.6 0 0", "tilt 0 0 0", "look", "slide line_10 0 -150", "tap ButtonItem2", "tap line_12", "tap line_12"};

	/// <summary>
	/// Flattens single commands and command arrays into one array in the order given. Any part that
	/// is neither a string nor a string[] makes the cast throw, and a null part makes AddRange
	/// throw.
	/// </summary>
	public static string[] Join(params object[] parts){
		System.Collections.Generic.List<string> l = new System.Collections.Generic.List<string>();
		foreach(object p in parts){
			if(p is string) l.Add((string)p);
			else l.AddRange((string[])p);
		}
		return l.ToArray();
	}

	/// <summary>
	/// conf.txt is written with clearstage=-1, which the start tests show makes the select screen
	/// follow the saved stage. For example, Saved(3) unlocks icons up to 3.
	/// </summary>
	public static Game Saved(int stage, string conf = ""){
		Game g = new Game(conf: conf);
		File.WriteAllText(Path.Combine(g.Data, "PlayerPrefs.txt"), "stage=" + stage + "\n");
		File.WriteAllText(Path.Combine(g.Data, "conf.txt"), "clearstage=-1\n");
		return g;
	}

	[Fact]
	public void NewGamePlaysStageOneThenDownloadsAndPlaysStageTwo(){
		using(Game g = new Game()){
			// One continuous run with four looks. Look 0 comes before the explanation taps, look 1
			// after them, look 2 on the clear screen, and look 3 in stage two after its image
			// download.
			string o = g.Run(Join("tap ButtonNewGame", "look", "tap exp1(Clone)", "tap exp2(Clone)", "look", Stage1, "look", "tap ResultReview", "tap ResultNext", Stage2, "look"));
			Assert.Contains("load GamePlay", Game.After(o, "tap ButtonNewGame"));
			Assert.DoesNotContain("line_2", Game.After(o, "look"));
			Assert.Contains("ChipDisplay - (300,-780,0) \"20\"", Game.After(o, "look", 1));
			// Stage1 ends with three taps on line_9, so index 2 picks the third tap, which clears
			// the stage.
			string clear = Game.After(o, "tap line_9", 2);
			Assert.Contains("Clear!!1", clear);
			Assert.Contains("play se37", clear);
			Assert.Contains("ad: CA reward notify pid-001 cpi-001", clear);
			Assert.Contains("bg_clear(Clone)", Game.After(o, "look", 2));
			Assert.Contains("OpenURL http://review.example/", o);
			// Clearing stage one saves stage=1 in the prefs, and moving on to stage two downloads
			// common900.png, which line_2 then shows.
			Assert.Contains("stage=1", g.Prefs);
			Assert.True(File.Exists(Path.Combine(g.Data, "common900.png")));
			Assert.Contains("line_2 common900", Game.After(o, "look", 3));
			Assert.Contains("ad: interstitial", Game.After(o, "tap line_3"));
			Assert.Matches(@"line_8 common523 \(240,", Game.After(o, "look", 3));
			Assert.Matches(@"line_11 common528 \S+\n", Game.After(o, "look", 3));
			Assert.Contains("line_12 common530", Game.After(o, "look", 3));
			// Stage2 ends with two taps on line_12, and index 1 is the one that clears it.
			clear = Game.After(o, "tap line_12", 1);
			Assert.Contains("Clear!!2", clear);
			Assert.Contains("ad: tapjoy notify cpe-002", clear);
			Assert.Contains("ad: interstitial", clear);
		}
	}

	[Fact]
	public void RowsFireOnlyPastTheSlideThresholdWithTheSelectedItemAndTheirFlags(){
		using(Game g = new Game()){
			// Wrong inputs are mixed with right ones: slides that are too short or go the wrong
			// way, line_6 tapped before the item is chosen, and line_8 slid down before up.
			string o = g.Run("tap ButtonNewGame", "tap exp1(Clone)", "tap exp2(Clone)", "slide line_4 20 0", "slide line_4 -150 0", "slide line_4 150 0",
				"tap line_5", "wait 3", "tap line_6", "tap ButtonItem", "look", "tap ButtonItem", "tap ButtonItem", "tap line_6", "look", "slide line_8 0 150", "wait 3", "slide line_8 0 -150");
			Assert.DoesNotContain("line number4", Game.After(o, "slide line_4 20"));
			Assert.DoesNotContain("line number4", Game.After(o, "slide line_4 -150"));
			Assert.Contains("line number4", Game.After(o, "slide line_4 150"));
			Assert.Contains("play se24", Game.After(o, "tap line_5"));
			// Row 7 stays silent during this first wait, because row 6 has not fired yet. Only the
			// later wait, after line_6 fires, brings it.
			Assert.DoesNotContain("line number7", Game.After(o, "wait 3"));
			Assert.DoesNotContain("line number6", Game.After(o, "tap line_6"));
			Assert.Matches(@"ButtonItem item1 \S+\n", Game.After(o, "look"));
			// The second line_6 tap comes after the extra ButtonItem taps and fires row 6. The
			// look that follows shows item0 dimmed.
			Assert.Contains("line number6", Game.After(o, "tap line_6", 1));
			Assert.Matches(@"ButtonItem item0 \S+ dim", Game.After(o, "look", 1));
			Assert.DoesNotContain("line number8", Game.After(o, "slide line_8 0 150"));
			Assert.Contains("line number7", Game.After(o, "wait 3", 1));
			Assert.Contains("line number8", Game.After(o, "slide line_8 0 -150"));
		}
	}

	[Fact]
	public void SelectPagesTwentyIconsAndOpensOnlyUnlockedStages(){
		using(Game g = Saved(3)){
			// Saved(3) unlocks icons 0 to 3. The run taps locked icon 5 on page 1, pages forward
			// to page 3, taps locked icon 23 on page 2, then opens icon 3 from page 1.
			string o = g.Run("tap ButtonLoadGame", "look", "tap 5", "tap bt_next", "tap bt_next", "look", "tap bt_prev", "tap 23", "tap bt_prev", "tap 3", "wait 1", "look");
			string page1 = Game.After(o, "look");
			// Pages hold twenty icons: page 1 lists 0 to 19 and page 3 lists 40 to 49.
			Assert.Matches(@"\n19 icon19 ", page1);
			Assert.DoesNotMatch(@"\n20 icon20 ", page1);
			Assert.Matches(@"\n3 icon03 \S+\n", page1);
			Assert.Matches(@"\n4 icon04 \S+ dim", page1);
			Assert.DoesNotContain("load", Game.After(o, "tap 5"));
			string page3 = Game.After(o, "look", 1);
			Assert.Matches(@"\n40 icon40 ", page3);
			Assert.Matches(@"\n49 icon49 ", page3);
			Assert.DoesNotMatch(@"\n39 icon39 ", page3);
			Assert.DoesNotContain("load", Game.After(o, "tap 23"));
			// Icons count from 0, so icon 3 opens stage 4.
			Assert.Contains("------G.stage:4", Game.After(o, "tap 3"));
			// Stage 4's item row has no story field, and its line_4 no touch type.
			Assert.Contains("line_4 common533 (192,-144,-1)", Game.After(o, "look", 2));
		}
		// With no saved progress, the back key on the select screen returns to Title.
		using(Game g = new Game()){
			Assert.Contains("load Title", Game.After(g.Run("tap ButtonLoadGame", "key escape"), "key escape"));
		}
	}

	[Fact]
	public void TwelveSecretPressesToggleTestModeWhichTheNextStartRestores(){
		using(Game g = new Game(coins: 0)){
			// This exact order of twelve prev and next presses turns test mode on, and it is
			// stored as test=1 in the prefs.
			g.Run("tap ButtonLoadGame", "tap bt_prev", "tap bt_prev", "tap bt_next", "tap bt_next", "tap bt_prev", "tap bt_next",
				"tap bt_prev", "tap bt_next", "tap bt_next", "tap bt_next", "tap bt_prev", "tap bt_prev");
			Assert.Contains("test=1", g.Prefs);
			// A fresh Run restores test mode from the prefs. With no coins, Hint2 appears without
			// NextFree, and the free-hint window offers neither AdWall nor AdMovie.
			string o = g.Run("tap ButtonNewGame", "tap exp1(Clone)", "tap exp2(Clone)", "tap Hint", "look", "tap Hint2", "wait 1", "look");
			Assert.Contains("Hint2", Game.After(o, "look"));
			Assert.DoesNotContain("NextFree", Game.After(o, "look"));
			string free = Game.After(o, "look", 1);
			Assert.Contains("SelectFreeAndroid(Clone) window0", free);
			Assert.DoesNotContain("AdWall", free);
			Assert.DoesNotContain("AdMovie", free);
		}
	}

	[Fact]
	public void GameOverShowsContinueResetsProgressAndCounts(){
		using(Game g = Saved(5)){
			// A tap on line_3 at the first row ends the game. One of four sounds plays, and the
			// continue screen shows a game-over count of 1.
			string o = g.Run("tap ButtonNewGame", "tap exp1(Clone)", "tap exp2(Clone)", "tap line_3", "look", "tap Continue");
			Assert.Matches("play se(34|38|22|36)", Game.After(o, "tap line_3"));
			string look = Game.After(o, "look");
			Assert.Matches(@"bg_continue\(Clone\) continue\d", look);
			Assert.Contains("GameOverCntDisplay - (420,-780,0) \"1\"", look);
			// Game over removes the saved stage from the prefs, although Saved(5) wrote one.
			Assert.DoesNotContain("stage=", g.Prefs);
			Assert.Contains("load Title", Game.After(o, "tap Continue"));
		}
	}

	[Fact]
	public void ClearingStageFiftyOpensTheEndingThenTitle(){
		using(Game g = Saved(49)){
			// Icon 49 is stage 50 on page 3, and four taps on line_2 clear it. The ending has
			// pages that the StageComplete taps step through, and the close button is listed only
			// after the third tap.
			string o = g.Run("tap ButtonLoadGame", "tap bt_next", "tap bt_next", "tap 49", "wait 1", "tap line_2", "tap line_2", "tap line_2", "tap line_2",
				"tap ResultNext", "wait 2", "look", "tap StageComplete(Clone)", "tap StageComplete(Clone)", "tap StageComplete(Clone)", "look", "tap StageCompleteClose");
			Assert.Contains("Clear!!50", o);
			string ending = Game.After(o, "look");
			Assert.Contains("StageComplete(Clone) ending0", ending);
			Assert.Contains("TransGage common719", ending);
			Assert.DoesNotContain("StageCompleteClose", ending);
			Assert.Contains("StageCompleteClose", Game.After(o, "look", 1));
			Assert.Contains("load Title", Game.After(o, "tap StageCompleteClose"));
		}
	}

	[Fact]
	public void AFailedDownloadGoesBackToTitle(){
		// images: false makes the stage image download fail, so tapping icon 1 returns to Title
		// and play is never loaded.
		using(Game g = new Game(images: false)){
			File.WriteAllText(Path.Combine(g.Data, "PlayerPrefs.txt"), "stage=1\n");
			File.WriteAllText(Path.Combine(g.Data, "conf.txt"), "clearstage=-1\n");
			string o = Game.After(g.Run("tap ButtonLoadGame", "tap 1"), "tap 1");
			Assert.Contains("load Title", o);
			Assert.DoesNotContain("load GamePlay", o);
		}
	}
}
