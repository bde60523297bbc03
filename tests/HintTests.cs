using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Hints, answers and coins.
public class HintTests {

	/// <summary>
	/// Opening moves shared by five of the six tests.
	/// </summary>
	static readonly string[] Play = {"tap ButtonNewGame", "tap exp1(Clone)", "tap exp2(Clone)"};

	/// <summary>
	/// Keyed like the !coins line in Game.Run, by this machine's identifier.
	/// </summary>
	static int Coins(Game g){
		return g.Server.coins[SystemInfo.deviceUniqueIdentifier];
	}

	[Fact]
	public void HintButtonFlashesAndOpensSelectHintWhichClosesBackToPlay(){
		using(Game g = new Game()){
			string o = g.Run(PlayTests.Join(Play, "tap Hint", "look", "wait 1", "look", "tap SelectHintClose", "slide line_4 150 0"));
			// Index 0 is the look right after tapping Hint and index 1 the one after a one-second
			// wait, so the Hint sprite must go from hint1 to hint0.
			Assert.Contains("Hint hint1", Game.After(o, "look"));
			Assert.Contains("SelectHint(Clone)", Game.After(o, "look"));
			Assert.Contains("Hint hint0", Game.After(o, "look", 1));
			Assert.Contains("line number4", Game.After(o, "slide line_4"));
		}
	}

	[Fact]
	public void HintForTwoCoinsPaysOnceAndShowsTheStagesHint(){
		using(Game g = new Game()){
			string o = g.Run(PlayTests.Join(Play, "tap Hint", "tap Hint2", "tap Hint2", "wait 1", "look", "tap HintClose", "slide line_4 150 0"));
			// Hint2 is tapped twice, yet ---before:20 must appear just once, and the default 20
			// coins end at 18.
			Assert.Single(Regex.Matches(o, "---before:20"));
			string look = Game.After(o, "look");
			Assert.Contains("HintText - (40,-60,-11.1) \"引き出しは横に動く\\n箱を開けたら少し待とう\"", look);
			Assert.Contains("ChipDisplay - (300,-780,0) \"18\"", look);
			Assert.Equal(18, Coins(g));
			Assert.Contains("line number4", Game.After(o, "slide line_4"));
		}
	}

	[Fact]
	public void AnswerForTenCoinsInEnglishThenTheFreePageWhenCoinsRunShort(){
		using(Game g = new Game(coins: 12)){
			// Twelve coins cover one ten-coin answer, leaving 2, so the second Answer tap must
			// open the free page instead.
			string o = g.Run(PlayTests.Join("tap ButtonEnglish", Play, "tap Hint", "tap Answer", "wait 1", "look", "tap AnsClose", "tap Hint", "tap Answer", "wait 1", "look"));
			string look = Game.After(o, "look");
			Assert.Contains("\"Slide the drawer right and take the key.\\nSelect", look);
			Assert.Contains("ans stage1", look);
			Assert.Equal(2, Coins(g));
			look = Game.After(o, "look", 1);
			Assert.Contains("SelectFreeAndroid(Clone) window1", look);
			Assert.DoesNotContain("ShowAnswer", look);
		}
	}

	[Fact]
	public void FreePagesOpenTheWallOnceAndTheMoviesThenRenewAndReopenSelectHint(){
		using(Game g = new Game(coins: 0)){
			string o = g.Run(PlayTests.Join(Play, "tap Hint", "tap NextFree", "tap AdWall", "tap AdWall", "look", "tap AdMovie", "wait 3", "tap AdClose", "wait 1", "look"));
			Assert.Contains("ad: CA reward offer wall", Game.After(o, "tap AdWall"));
			Assert.DoesNotContain("ad: CA reward offer wall", Game.After(o, "tap AdWall", 1));
			Assert.Contains("SelectFree(Clone) window1", Game.After(o, "look"));
			Assert.Contains("Indicator(Clone)", Game.After(o, "look"));
			Assert.Contains("ad: tapjoy offers", Game.After(o, "tap AdMovie"));
			Assert.Contains("---before", Game.After(o, "tap AdClose"));
			Assert.Contains("SelectHint(Clone)", Game.After(o, "look", 1));
		}
	}

	[Fact]
	public void RenewalAsksThenAddsTheServersNewCoinsWithAMessage(){
		using(Game g = new Game()){
			// !coins 30 runs after the first PopupHint is declined, so accepting the second must
			// report ---after:30.
			string o = g.Run(PlayTests.Join(Play, "tap PopupHint", "look", "tap no", "!coins 30", "tap PopupHint", "tap yes", "wait 1", "look", "tap close", "look"));
			Assert.Contains("[button] no", Game.After(o, "look"));
			Assert.Contains("[button] yes", Game.After(o, "look"));
			Assert.DoesNotContain("---before", Game.After(o, "tap no"));
			Assert.Contains("---after:30", Game.After(o, "tap yes"));
			Assert.Contains("10 コイン 獲得しました!", Game.After(o, "look", 1));
			Assert.DoesNotContain("[button]", Game.After(o, "look", 2));
			Assert.Equal(30, Coins(g));
		}
	}

	[Fact]
	public void ServerErrorsShowTheConnectionDialogAndNoTimeMeansNoSync(){
		using(Game g = new Game()){
			g.Server.FailSync = true;
			string o = g.Run("look", "tap OK");
			Assert.Contains("[box] 接続エラー", Game.After(o, "look"));
			Assert.Contains("load Title", Game.After(o, "tap OK"));
		}
		// Here the server is stopped mid-game, so accepting renewal must print no ---before line
		// and show no error box.
		using(Game g = new Game()){
			string o = g.Run(PlayTests.Join(Play, "!stop", "tap PopupHint", "tap yes", "wait 1", "look"));
			Assert.DoesNotContain("---before", Game.After(o, "tap yes"));
			Assert.DoesNotContain("[box]", Game.After(o, "look"));
		}
	}
}
