/*
 * Covers start-up and the title screen: the server sync and conf download, the stage the select
 * screen unlocks, the language switch, the ads on Title and its link buttons. Each test builds a
 * Game, sometimes writes into its data folder or stops its server, and reads the Run transcript.
 */
using System.IO;
using Xunit;

// Start-up, the title screen and its links.
public class StartTests {

	[Fact]
	public void StartUpSyncsDownloadsTheConfAndOpensTitle(){
		using(Game g = new Game(coins: 7)){
			string o = g.Run("look");
			// The sync reports the server's 7 coins, and the downloaded conf is saved to conf.txt.
			Assert.Contains("---after:7", o);
			Assert.Contains("load Title", o);
			Assert.Contains("play bgm1", o);
			Assert.Contains("debug_csv=1", File.ReadAllText(Path.Combine(g.Data, "conf.txt")));
			Assert.Matches(@"\[label\] \d+ / \d+ MB", Game.After(o, "look"));
		}
	}

	[Fact]
	public void WithoutTheServerTheGameSaysSoAndQuitsAndTheIndicatorGoesAfterFiveSeconds(){
		using(Game g = new Game()){
			g.Server.Stop();
			// With the server stopped, start-up never reaches Title. The indicator and the error
			// box show at first, the indicator is gone after five seconds, and OK on the box
			// quits.
			string o = g.Run("look", "wait 5", "look", "tap OK");
			Assert.DoesNotContain("load Title", o);
			Assert.Contains("Indicator(Clone)", Game.After(o, "look"));
			Assert.Contains("[box] 接続エラー", Game.After(o, "look"));
			Assert.DoesNotContain("Indicator(Clone)", Game.After(o, "look", 1));
			Assert.Contains("quit", Game.After(o, "tap OK"));
		}
	}

	[Fact]
	public void ClearedStageComesFromTheSavedBindOrElseFromTheDevice(){
		using(Game g = new Game()){
			// With clearstage=-1 the saved stage 7 decides. clearstage=2 overrides it, and a conf
			// without clearstage falls back to the saved 7.
			File.WriteAllText(Path.Combine(g.Data, "PlayerPrefs.txt"), "stage=7\n");
			File.WriteAllText(Path.Combine(g.Data, "conf.txt"), "clearstage=-1\n");
			string icons = Game.After(g.Run("tap ButtonLoadGame", "look"), "look");
			Assert.Matches(@"\n7 icon07 \S+\n", icons);
			Assert.Matches(@"\n8 icon08 \S+ dim", icons);
			File.WriteAllText(Path.Combine(g.Data, "conf.txt"), "clearstage=2\n");
			icons = Game.After(g.Run("tap ButtonLoadGame", "look"), "look");
			Assert.Matches(@"\n2 icon02 \S+\n", icons);
			Assert.Matches(@"\n3 icon03 \S+ dim", icons);
			File.WriteAllText(Path.Combine(g.Data, "conf.txt"), "admode=0\n");
			Assert.Matches(@"\n7 icon07 \S+\n", Game.After(g.Run("tap ButtonLoadGame", "look"), "look"));
		}
	}

	[Fact]
	public void TitleSwitchesLanguageShowsTheAdEveryThirdVisitAndExitsWithTheBackKey(){
		using(Game g = new Game()){
			// The first back key takes the select screen back to Title and shows an ad. The
			// second, on Title, shows the exit ad.
			string o = g.Run("tap ButtonEnglish", "look", "tap ButtonLoadGame", "key escape", "key escape");
			Assert.Matches(@"ButtonJapanese \S+ \S+ dim", Game.After(o, "look"));
			Assert.Contains("ad: interstitial", Game.After(o, "key escape"));
			Assert.DoesNotContain("(exit)", Game.After(o, "key escape"));
			Assert.Contains("ad: interstitial (exit)", Game.After(o, "key escape", 1));
		}
	}

	[Fact]
	public void LinksOpenTheirPagesAndInDooorsOnlyInAdMode0(){
		using(Game g = new Game()){
			string o = g.Run("tap ButtonOtherApps", "tap GoodApps", "tap InDooors");
			Assert.Contains("OpenURL http://app-list.example", Game.After(o, "tap ButtonOtherApps"));
			Assert.Contains("OpenURL http://app-list.example", Game.After(o, "tap GoodApps"));
			Assert.Contains("OpenURL http://app-list.example", Game.After(o, "tap InDooors"));
		}
		// With admode=1, InDooors opens no page.
		using(Game g = new Game(conf: "admode=1\n")){
			Assert.DoesNotContain("OpenURL", Game.After(g.Run("tap InDooors"), "tap InDooors"));
		}
	}
}
