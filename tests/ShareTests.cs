/*
 * Plays up to a result screen with the Play prefix and the PlayTests sequences, then checks the
 * share text, the posted message and image, and the coin reward on the server.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Sharing and the share reward.
public class ShareTests {

	/// <summary>
	/// Starts a new game and dismisses the two explanation pages.
	/// </summary>
	static readonly string[] Play = {"tap ButtonNewGame", "tap exp1(Clone)", "tap exp2(Clone)"};

	[Fact]
	public void ResultShareSharesTheScreensMessageTheUrlAndTheLastImage(){
		using(Game g = new Game()){
			string o = g.Run(PlayTests.Join(Play, PlayTests.Stage1, "tap ResultShare"));
			// A cleared room shares its message, the share URL and the path of the last downloaded
			// image in the data folder. After a game over the message reports room 0 instead.
			Assert.Contains("share: I escaped from room 1! http://share.example/ " + Path.Combine(g.Data, "common0.png"), Game.After(o, "tap ResultShare"));
			o = g.Run(PlayTests.Join(Play, "tap line_3", "tap ResultShare"));
			Assert.Contains("share: I was caught in room 0... http://share.example/", Game.After(o, "tap ResultShare"));
		}
	}

	[Fact]
	public void PostsWithTheImageGiveTheBoostUpToTheLimitAndWithoutItNothing(){
		using(Game g = PlayTests.Saved(1)){
			string o = g.Run(PlayTests.Join("tap ButtonLoadGame", "tap 1", "wait 1", PlayTests.Stage2, "tap OnFacebook", "wait 1", "look", "tap OK", "tap OnTwitter", "wait 1", "tap OK", "tap OnFacebook", "wait 1", "look"));
			Assert.Contains("post to facebook: Help me out of room 2! http://share.example/ " + Path.Combine(g.Data, "common900.png"), o);
			Assert.Contains("3コイン獲得！", Game.After(o, "look", 1));
			Assert.Contains("OnPostTwitter OK boost:True", o);
			Assert.DoesNotContain("[box]", Game.After(o, "look", 2));
			// The Facebook and Twitter posts with boost each add 3 coins, taking the server's 20
			// to 26. The third post shows no message box.
			Assert.Equal(26, g.Server.coins[SystemInfo.deviceUniqueIdentifier]);
		}
		using(Game g = new Game()){
			// After stage one, the Twitter post reports NotFound and no reward box appears.
			string o = g.Run(PlayTests.Join(Play, PlayTests.Stage1, "tap OnTwitter", "wait 1", "look"));
			Assert.Contains("OnPostTwitter NotFound", o);
			Assert.DoesNotContain("[box]", Game.After(o, "look"));
		}
	}
}
