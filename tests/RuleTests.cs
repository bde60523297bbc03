/*
 * Checks single rules inside the test process. xUnit builds one RuleTests per test, so each test
 * gets a reset Engine that writes into its own StringWriter and a fresh temp folder as
 * Application.persistentDataPath. Dispose resets the Engine again and deletes that folder. Each
 * scene is registered with a build delegate through Engine.Scene, started with Engine.Boot, and
 * driven by Engine.Frame, Engine.Command or SendMessage. The last two tests instead boot the whole
 * program against a Game's server through a web proxy.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, run in this process with the engine stand-in.
public class RuleTests : IDisposable {

	readonly StringWriter log = new StringWriter();
	/// <summary>
	/// A unique folder per instance keeps one test's saved files out of another's.
	/// </summary>
	readonly string data = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));

	public RuleTests(){
		// Reset runs before Out is set, so the output writer and the scenes start empty for this
		// test.
		Engine.Reset();
		Engine.Out = log;
		Directory.CreateDirectory(data);
		Application.persistentDataPath = data;
	}

	public void Dispose(){
		Engine.Reset();
		Directory.Delete(data, true);
	}

	/// <summary>
	/// Each frame passes touch input to G, counts hits and ended touches, and adds up the per-frame
	/// movement. After one slide the sums equal the whole move.
	/// </summary>
	class Probe : MonoBehaviour {
		public float dx, dy;
		public int hits, ended;
		void Update(){
			G.InputSlide();
			if(G.JudgeHit()) hits++;
			if(G.TouchEnded()) ended++;
			dx += G.dx;
			dy += G.dy;
		}
	}

	/// <summary>
	/// Counts MakeObject messages on the Main Camera, which the opening movie sends once when it
	/// finishes.
	/// </summary>
	class Maker : MonoBehaviour {
		public int made;
		void MakeObject(){ made++; }
	}

	[Fact]
	public void OpeningMovieShowsThreeFramesInTheLanguageThenStartsPlay(){
		Maker maker = null;
		Engine.Scene("opening", delegate(){
			maker = new GameObject("Main Camera").AddComponent<Maker>();
			maker.gameObject.AddComponent<Camera>().transform.position = new Vector3(240, -400, -10);
			GameObject o = new GameObject("OpeningMovie");
			// Six frames are built, and with isJapanese false the movie uses frames 3 to 5. The
			// first two HitRoutine calls advance from frame 3 to frame 5, and the third ends the
			// movie, removes it and starts the game.
			Sprite[] frames = new Sprite[6];
			for(int i = 0; i < 6; i++){
				frames[i] = Sprite.Create(new Texture2D(480, 800), new Rect(0, 0, 480, 800), Vector2.up);
				frames[i].name = "frame" + i;
			}
			o.AddComponent<SpriteRenderer>().sprite = frames[0];
			o.AddComponent<BoxCollider2D>();
			o.AddComponent<OpeningMovie>().sprites = frames;
		});
		G.isJapanese = false;
		G.isGameStart = false;
		Engine.Boot("opening");
		Engine.Frame();
		Engine.Command("look");
		GameObject.Find("OpeningMovie").SendMessage("HitRoutine");
		GameObject.Find("OpeningMovie").SendMessage("HitRoutine");
		Engine.Command("look");
		GameObject.Find("OpeningMovie").SendMessage("HitRoutine");
		Engine.Frame();
		Assert.Contains("OpeningMovie frame3", log.ToString());
		Assert.Contains("OpeningMovie frame5", log.ToString());
		Assert.Equal(1, maker.made);
		Assert.True(G.isGameStart);
		Assert.Null(GameObject.Find("OpeningMovie"));
		// G.isJapanese is static, so it is set back here for the tests that follow.
		G.isJapanese = true;
	}

	[Fact]
	public void TiltReachesEachNamedAxisOrAnyOneWithFlag2(){
		// Gravity is (0.6, -0.2, -1). A target of 0.5 on x is reached but 0.7 is not, and -0.9 on
		// z is reached by -1. With flag 1, (0.5, -0.5) fails because y is only -0.2, while flag 2
		// accepts either axis. An all-zero target never counts.
		G.gx = 0.6f; G.gy = -0.2f; G.gz = -1;
		Assert.True(G.isInputGravity(0.5f, 0, 0, 1));
		Assert.False(G.isInputGravity(0.7f, 0, 0, 1));
		Assert.True(G.isInputGravity(0, 0, -0.9f, 1));
		Assert.False(G.isInputGravity(0.5f, -0.5f, 0, 1));
		Assert.True(G.isInputGravity(0.5f, -0.5f, 0, 2));
		Assert.False(G.isInputGravity(0, 0, 0, 1));
	}

	[Fact]
	public void TouchHitsOnlyWhenItBeginsAndSlideMeasuresTheFingersMove(){
		Probe probe = null;
		Engine.Scene("probe", delegate(){
			new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(240, -400, -10);
			GameObject box = new GameObject("box");
			box.transform.position = new Vector3(100, -100, 0);
			box.AddComponent<BoxCollider2D>().size = new Vector2(48, 48);
			probe = box.AddComponent<Probe>();
		});
		Engine.Boot("probe");
		// The slide begins on the box, so exactly one hit and one end are counted, and the summed
		// deltas come to the 30, -20 move.
		Engine.Command("slide box 30 -20");
		Assert.Equal(1, probe.hits);
		Assert.Equal(1, probe.ended);
		Assert.Equal(30, probe.dx);
		Assert.Equal(-20, probe.dy);
	}

	[Fact]
	public void BindsComeFromTheSavedConf(){
		// conf.txt is read as key=value lines. The url value keeps the = inside it, and a missing
		// key gives an empty string.
		File.WriteAllText(Path.Combine(data, "conf.txt"), "a=1\nurl=http://x.example/?p=2\n");
		SylaRiaFramework.Server.SetBind();
		Assert.Equal("1", SylaRiaFramework.Server.GetBind("a"));
		Assert.Equal("http://x.example/?p=2", SylaRiaFramework.Server.GetBind("url"));
		Assert.Equal(string.Empty, SylaRiaFramework.Server.GetBind("missing"));
	}

	[Fact]
	public void SoundPlaysClipsByNumberAtTheVolumes(){
		Engine.Scene("sound", delegate(){
			SoundManager s = new GameObject("SoundManager").AddComponent<SoundManager>();
			s.BGM = new AudioClip[]{ new AudioClip("bgm0"), new AudioClip("bgm1") };
			s.SE = new AudioClip[]{ new AudioClip("se0"), new AudioClip("se1") };
			// Only the SE volume is lowered to 0.5. BGM plays at 1, and after Mute the next SE
			// plays at volume 0.
			s.volume.SE = 0.5f;
		});
		Engine.Boot("sound");
		SoundManager.Instance.PlayBGM(1);
		SoundManager.Instance.PlaySE(1);
		SoundManager.Instance.StopBGM();
		SoundManager.Instance.volume.Mute = true;
		SoundManager.Instance.PlaySE(0);
		// Carriage returns are stripped so the check holds whatever newline the log writer uses.
		Assert.Contains("play bgm1 loop vol 1\nplay se1 vol 0.5\nstop bgm1\nplay se0 vol 0", log.ToString().Replace("\r", ""));
	}

	[Fact]
	public void EncryptRJ256IsStableAndDecryptsBack(){
		// The result is checked by decrypting with Rijndael using a 256-bit block and zero
		// padding, then trimming the trailing zero bytes.
		string key = "REPLACE_WITH_32_CHAR_SECRET_KEY_", iv = "REPLACE_WITH_32_CHAR_SECRET_IV__";
		string text = ServerManager.EncryptRJ256(key, iv, "uid-1");
		Assert.Equal(text, ServerManager.EncryptRJ256(key, iv, "uid-1"));
		RijndaelManaged r = new RijndaelManaged();
		r.Padding = PaddingMode.Zeros;
		r.BlockSize = 256;
		byte[] c = Convert.FromBase64String(text);
		byte[] p = r.CreateDecryptor(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(iv)).TransformFinalBlock(c, 0, c.Length);
		Assert.Equal("uid-1", Encoding.UTF8.GetString(p).TrimEnd('\0'));
	}

	[Fact]
	public void ACancelledPostClearsTheBoost(){
		Engine.Scene("sns", delegate(){ new GameObject("SNSManager").AddComponent<SNSManager>(); });
		Engine.Boot("sns");
		// A Cancel result passed to OnPostTwitter must set the static boost flag back to false.
		SylaRiaFramework.App.isPostBoost = true;
		GameObject.Find("SNSManager").SendMessage("OnPostTwitter", "Cancel");
		Assert.False(SylaRiaFramework.App.isPostBoost);
	}

	// Boots the example in this process against the game's server stand-in.
	static void Boot(Game g){
		// Sends the program's web requests through the Game's proxy to its server, then waits one
		// second after boot before the test goes on.
		WebRequest.DefaultWebProxy = new WebProxy(g.Proxy);
		Program.Register();
		Engine.Boot("boot");
		Engine.Command("wait 1");
	}

	[Fact]
	public void ReviewRewardOpensThePageAddsTheCoinsAndCountsIt(){
		using(Game g = new Game()){
			Boot(g);
			// The review reward opens the popup page, adds 5 coins to the server's starting 20 to
			// make 25, and records one popup in PlayerPrefs.
			ServerManager.ins.StartCoroutine(ServerManager.ins.RenewPopupReviewChip());
			Engine.Command("wait 1");
			Engine.Command("look");
			Assert.Contains("OpenURL http://review.example/popup", log.ToString());
			Assert.Contains("5 コイン 獲得しました!", log.ToString());
			Assert.Equal("1", PlayerPrefs.GetString("reviewPopupCnt"));
			Assert.Equal(25, g.Server.coins[SystemInfo.deviceUniqueIdentifier]);
		}
	}

	[Fact]
	public void ASyncAnsweredWithTextKeepsTheCoins(){
		using(Game g = new Game()){
			Boot(g);
			// A sync reply made of plain text leaves the local chip count at the 20 it started
			// with.
			g.Server.SyncText = "maintenance";
			ServerManager.ins.StartCoroutine(ServerManager.ins.ServerToLocal());
			Engine.Command("wait 1");
			Assert.Equal(20, SylaRiaFramework.User.chip);
		}
	}
}
