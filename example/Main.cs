// The host's part, as the Unity player does it: builds each scene's and prefab's objects with
// the fields the scripts need, loads the boot scene, then runs the frames and the console.
// Art is blank placeholders; positions are top-left corners on a 480 x 800 screen.
using UnityEngine;
using UnityEngine.UI;
using IgaworksUnityAOS;

public static class Program {

	public static void Main(string[] args){
		// Register comes before Boot so that the "boot" scene and the prefabs it and the later
		// scenes use are known to Engine when it is loaded.
		Register();
		Engine.Boot("boot");
		Engine.Run(System.Console.In);
	}

	public static void Register(){
		// One indicator prefab is shared by the boot scene, both ResultShare buttons and the ad
		// pages. At x 190, y -350 with size 100, its centre is (240, -400), the middle of the 480
		// x 800 screen.
		GameObject indicator = Engine.Prefab("Indicator", delegate(){
			return Make<IndicatorAutoDestroy>("Indicator", 190, -350, 0, 100, 100).gameObject;
		});
		SceneBoot(indicator);
		SceneTitle();
		SceneSelect();
		SceneLoading();
		SceneGamePlay(indicator);
	}

	static void SceneBoot(GameObject indicator){
		GameObject tapjoy = Engine.Prefab("TapjoyPluginPrefab", delegate(){
			return new GameObject("TapjoyPluginPrefab").AddComponent<TapjoyLib>().gameObject;
		});
		Engine.Scene("boot", delegate(){
			MainCamera();
			Initialize init = new GameObject("Initialize").AddComponent<Initialize>();
			init.AdPrefab = new GameObject[]{ tapjoy };
			init.indicator = indicator;
			init.isAndroid = true;
			GameObject server = new GameObject("ServerManager");
			server.AddComponent<ServerManager>();
			// Each of the four SDK children starts inactive because its Start calls
			// ServerManager.ins.Next(), so they stay off until ServerManager activates them one by
			// one.
			Child<TestServer>("TestServer", server).SetActive(false);
			Child<AD_AdMob>("Admob", server).SetActive(false);
			Child<AD_CARewardCampaign>("CAReward", server).SetActive(false);
			Child<IgaworksUnityPluginAOS>("IGAWorks", server).SetActive(false);
			new GameObject("SNSManager").AddComponent<SNSManager>();
			SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
			// The clip counts bound the valid numbers: SoundManager.Play ignores any n outside 0
			// to 2 for BGM and 0 to 46 for SE.
			sound.BGM = Clips("bgm", 3);
			sound.SE = Clips("se", 47);
			new GameObject("DialogManager").AddComponent<DialogManager>();
			new GameObject("MemManager").AddComponent<MemManager>();
		});
	}

	static void SceneTitle(){
		Engine.Scene("Title", delegate(){
			MainCamera().AddComponent<Title>();
			Make<ButtonNewGame>("ButtonNewGame", 140, -300, 0, 200, 80);
			Make<ButtonLoadGame>("ButtonLoadGame", 140, -400, 0, 200, 80);
			// The language pair sits side by side, from 60 to 220 and from 260 to 420 across.
			Make<ButtonJapanese>("ButtonJapanese", 60, -520, 0, 160, 60);
			Make<ButtonEnglish>("ButtonEnglish", 260, -520, 0, 160, 60);
			// Three 140-wide buttons at x 20, 170 and 320 leave 10 between each other and end at
			// 460.
			Make<ButtonOtherApps>("ButtonOtherApps", 20, -680, 0, 140, 80);
			Make<GoodApps>("GoodApps", 170, -680, 0, 140, 80);
			Make<InDooors>("InDooors", 320, -680, 0, 140, 80);
		});
	}

	static void SceneSelect(){
		GameObject icon = Engine.Prefab("StageIcon", delegate(){
			// It is built with Picture, not Make, since it has no script, so its collider is added
			// by hand to keep the icon tappable, and it carries the tag "Jewel".
			GameObject o = Picture("StageIcon", 0, 0, 0, 80, 120);
			o.tag = "Jewel";
			o.AddComponent<BoxCollider2D>();
			return o;
		});
		Engine.Scene("Select", delegate(){
			MainCamera().AddComponent<Select>().prefab = icon;
			Make<ButtonPrev>("bt_prev", 40, -700, 0, 120, 80);
			Make<ButtoNext>("bt_next", 320, -700, 0, 120, 80);
		});
	}

	static void SceneLoading(){
		GameObject ending = Engine.Prefab("StageComplete", delegate(){
			// It fills the screen and gets its close button as a child in front (z -0.1), hidden
			// at first. The three intervals pair with the three ending sprites.
			EndhingMovie movie = Make<EndhingMovie>("StageComplete", 0, 0, 0, 480, 800);
			movie.sprites = Blanks("ending", 3, 480, 800);
			movie.interval = new float[]{ 3f, 3f, 3f };
			movie.close = Make<StageCompleteClose>("StageCompleteClose", 340, -700, -0.1f, 120, 80).gameObject;
			movie.close.transform.parent = movie.transform;
			movie.close.SetActive(false);
			return movie.gameObject;
		});
		// It is a Picture only, with no collider, so it never takes a tap.
		GameObject blackFill = Engine.Prefab("blackFill", delegate(){ return Picture("blackFill", 0, 0, 0, 480, 800); });
		Engine.Scene("Loading", delegate(){
			Loading loading = MainCamera().AddComponent<Loading>();
			loading.stageComplete = ending;
			loading.blackFill = blackFill;
			Picture("TransGage", 0, -600, 0, 480, 40).AddComponent<TransGage>();
			// At z 1 it lies behind everything at z 0 or less. Raycast in the stub picks the
			// lowest z, so it only takes taps that nothing else holds.
			Make<IndicatorBG>("IndicatorBG", 0, 0, 1, 480, 800);
		});
	}

	static void SceneGamePlay(GameObject indicator){
		// It has no sprite and no collider, and its SpriteRenderer starts empty.
		GameObject general = Engine.Prefab("GeneralObject", delegate(){
			GameObject o = new GameObject("GeneralObject");
			o.AddComponent<SpriteRenderer>();
			o.AddComponent<GeneralObject>();
			return o;
		});
		GameObject clear = Engine.Prefab("bg_clear", delegate(){
			// The five result buttons fill page rows 0 to 4, at y -160, -280, -400, -520 and -640.
			GameObject o = Page<BackFilter>("bg_clear");
			Button<ResultNext>("ResultNext", o, 0);
			Button<ResultShare>("ResultShare", o, 1).indicator = indicator;
			Button<ResultReview>("ResultReview", o, 2);
			Button<OnFacebook>("OnFacebook", o, 3);
			Button<OnTwitter>("OnTwitter", o, 4);
			return o;
		});
		GameObject cont = Engine.Prefab("bg_continue", delegate(){
			GameObject o = Page<ContinueRandom>("bg_continue");
			o.GetComponent<ContinueRandom>().bg = Blanks("continue", 4, 480, 800);
			Button<Continue>("Continue", o, 0);
			Button<ResultShare>("ResultShare", o, 1).indicator = indicator;
			return o;
		});
		GameObject opening = Engine.Prefab("OpeningMovie", delegate(){
			GameObject o = Page<OpeningMovie>("OpeningMovie");
			o.GetComponent<OpeningMovie>().sprites = Blanks("opening", 6, 480, 800);
			return o;
		});
		GameObject exPage = Engine.Prefab("ExPage", delegate(){
			GameObject o = Page<BackFilter>("ExPage");
			Picture("bg_story", 0, 0, 0, 480, 800).transform.parent = o.transform;
			// Row 4, the bottom row, holds the close button on these pages. This one is given the
			// opening-movie prefab.
			Button<AnsCloseEx>("AnsCloseEx", o, 4).exp = opening;
			return o;
		});
		GameObject exp2 = Engine.Prefab("exp2", delegate(){
			// exp2 is registered before exp1 because exp1 needs the object it returns.
			GameObject o = Page<exp2>("exp2");
			o.GetComponent<exp2>().sprite = Blanks("exp2_", 2, 480, 800);
			return o;
		});
		GameObject exp1 = Engine.Prefab("exp1", delegate(){
			GameObject o = Page<exp1>("exp1");
			o.GetComponent<exp1>().sprite = Blanks("exp1_", 2, 480, 800);
			o.GetComponent<exp1>().exp = exp2;
			return o;
		});
		HintPrefabs(indicator);
		Engine.Scene("GamePlay", delegate(){
			GamePlay play = MainCamera().AddComponent<GamePlay>();
			play.prefab = general;
			// The background at z 10 and bg_black at z 9 lie behind the playfield, with bg_black
			// in front of the background. As Pictures they have no collider.
			play.background = Picture("background", 0, 0, 10, 480, 800);
			play.bg_black = Picture("bg_black", 0, 0, 9, 480, 800);
			play.bg_black.SetActive(false);
			play.bg_clear = clear;
			play.explain = exPage;
			play.bg_continue = cont;
			play.exp = exp1;
			// The 31 item sprites give one for each item number from 0 to 30 that G.itembox may
			// hold.
			play.ItemBoxTex = Blanks("item", 31, 80, 80);
			// Five 80-wide slots 96 apart run from x 8 to 472, leaving 8 at each edge, one for
			// each entry of G.itembox.
			play.ItemBox = new GameObject[]{
				Make<ButtonItem>("ButtonItem", 8, -700, 0, 80, 80).gameObject,
				Make<ButtonItem2>("ButtonItem2", 104, -700, 0, 80, 80).gameObject,
				Make<ButtonItem3>("ButtonItem3", 200, -700, 0, 80, 80).gameObject,
				Make<ButtonItem4>("ButtonItem4", 296, -700, 0, 80, 80).gameObject,
				Make<ButtonItem5>("ButtonItem5", 392, -700, 0, 80, 80).gameObject
			};
			// StageButton tags each top-row button "StageButton" and parents it under this object.
			Transform behind = new GameObject("GamePlayBehind").AddComponent<GamePlayBehind>().transform;
			StageButton(Make<Hint>("Hint", 8, -8, 0, 80, 80), behind).sp = Blanks("hint", 2, 80, 80);
			StageButton(Make<PopupHint>("PopupHint", 104, -8, 0, 80, 80), behind);
			StageButton(Make<StageSelect>("StageSelect", 200, -8, 0, 80, 80), behind).sp = Blanks("select", 2, 80, 80);
			StageButton(Make<ToTitle>("ToTitle", 296, -8, 0, 80, 80), behind);
			StageButton(Make<OtherApps>("OtherApps", 392, -8, 0, 80, 80), behind).sp = Blanks("apps", 2, 80, 80);
			// Text objects have no sprite or collider, so taps pass through them.
			TextObject<ChipDisplay>("ChipDisplay", 300, -780);
			TextObject<GameOverCntDisplay>("GameOverCntDisplay", 420, -780);
			// At z 5 it lies behind the buttons.
			Make<HintText>("HintBoard", 40, -640, 5, 400, 40);
		});
	}

	static void HintPrefabs(GameObject indicator){
		// The prefabs here are registered by path only and the return is not kept. The Resources
		// stub's Load finds a GameObject by this path in Engine.prefabs.
		Engine.Prefab("Prefabs/SelectHint", delegate(){
			GameObject o = Page<BackFilter>("SelectHint");
			Button<Hint2>("Hint2", o, 0);
			Button<Answer>("Answer", o, 1);
			Button<NextFree>("NextFree", o, 2);
			Button<SelectHintClose>("SelectHintClose", o, 4);
			return o;
		});
		Engine.Prefab("Prefabs/ShowHint", delegate(){
			GameObject o = Page<BackFilter>("ShowHint");
			Label("HintText", o);
			Button<HintClose>("HintClose", o, 4);
			return o;
		});
		Engine.Prefab("Prefabs/ShowAnswer", delegate(){
			GameObject o = Page<BackFilter>("ShowAnswer");
			Label("AnswerText", o);
			Button<AnsClose>("AnsClose", o, 4);
			// AnsPage at z -0.05 lies between the page (0) and its buttons (-0.1). Its ans picture
			// at -0.06 is drawn in front but has no collider, so taps on it reach AnsPage.
			AnsPage page = Make<AnsPage>("AnsPage", 0, -300, -0.05f, 480, 480);
			page.transform.parent = o.transform;
			page.ans = Picture("ans", 0, -300, -0.06f, 480, 480);
			page.ans.transform.parent = page.transform;
			return o;
		});
		AdPrefab<AdClose>("Prefabs/SelectFree", "AdClose", indicator);
		AdPrefab<DialogClose>("Prefabs/SelectFreeAndroid", "DialogClose", indicator);
	}

	static void AdPrefab<T>(string path, string close, GameObject indicator) where T : MonoBehaviour {
		Engine.Prefab(path, delegate(){
			// Substring(8) drops the 8 characters of "Prefabs/", so "Prefabs/SelectFree" names its
			// object "SelectFree".
			GameObject o = Page<BGAdPage>(path.Substring(8));
			o.GetComponent<BGAdPage>().window = Blanks("window", 2, 480, 800);
			Button<AdWall>("AdWall", o, 0).indicator = indicator;
			Button<AdMovie>("AdMovie", o, 1);
			// The type of the close button is the only difference between the two ad pages.
			Button<T>(close, o, 4);
			return o;
		});
	}

	static GameObject MainCamera(){
		GameObject o = new GameObject("Main Camera");
		o.AddComponent<Camera>();
		// The camera is centred on the 480 x 800 area from (0, 0) to (480, -800), and z -10 puts
		// it in front of every object.
		o.transform.position = new Vector3(240, -400, -10);
		return o;
	}

	// A full-screen page at the origin, with the script T and a collider that stops taps behind it.
	static GameObject Page<T>(string name) where T : MonoBehaviour {
		return Make<T>(name, 0, 0, 0, 480, 800).gameObject;
	}

	// Button i of a page: a row of them from the top, each in front of the page.
	static T Button<T>(string name, GameObject page, int i) where T : MonoBehaviour {
		// Rows step 120 down from -160, so i 0 gives -160 and i 4 gives -640. At x 140 a 200-wide
		// button is centred on the 480 screen, and z -0.1 puts it in front of the page so that its
		// collider wins the tap.
		T b = Make<T>(name, 140, -160 - 120 * i, -0.1f, 200, 80);
		b.transform.parent = page.transform;
		return b;
	}

	static T Make<T>(string name, float x, float y, float z, int w, int h) where T : MonoBehaviour {
		// The sprite is set before the collider is added, and the stub's BoxCollider2D sizes
		// itself from that sprite, so this order decides the tappable area.
		GameObject o = Picture(name, x, y, z, w, h);
		o.AddComponent<BoxCollider2D>();
		return o.AddComponent<T>();
	}

	static GameObject Picture(string name, float x, float y, float z, int w, int h){
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		o.AddComponent<SpriteRenderer>().sprite = Blank(name, w, h);
		return o;
	}

	static T StageButton<T>(T b, Transform behind) where T : MonoBehaviour {
		b.gameObject.tag = "StageButton";
		b.transform.parent = behind;
		return b;
	}

	static GameObject Child<T>(string name, GameObject parent) where T : MonoBehaviour {
		GameObject o = new GameObject(name);
		o.AddComponent<T>();
		// These objects have no sprite or collider and only carry the script.
		o.transform.parent = parent.transform;
		return o;
	}

	static void TextObject<T>(string name, float x, float y) where T : MonoBehaviour {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		o.AddComponent<TextMesh>();
		o.AddComponent<T>();
	}

	static void Label(string name, GameObject page){
		GameObject o = new GameObject(name);
		// Every label gets this same world position, whichever page it belongs to.
		o.transform.position = new Vector3(40, -60, -0.1f);
		o.AddComponent<Text>();
		o.transform.parent = page.transform;
	}

	static Sprite Blank(string name, int w, int h){
		// Pivot Vector2.up is the top-left corner, so an object's position is its sprite's
		// top-left. A 200 x 80 sprite at (140, -160) covers x 140 to 340 and y -160 to -240.
		Sprite s = UnityEngine.Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), Vector2.up);
		s.name = name;
		return s;
	}

	static Sprite[] Blanks(string name, int n, int w, int h){
		Sprite[] s = new Sprite[n];
		// The sprites are named name0, name1 and so on, for example "hint0" and "hint1".
		for(int i = 0; i < n; i++) s[i] = Blank(name + i, w, h);
		return s;
	}

	static AudioClip[] Clips(string name, int n){
		AudioClip[] c = new AudioClip[n];
		// The clips are named the same way, "se0" to "se46" for the 47 SE clips.
		for(int i = 0; i < n; i++) c[i] = new AudioClip(name + i);
		return c;
	}
}
