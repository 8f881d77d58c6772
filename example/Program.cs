// The host of Three Line: it plays the part of the Unity player, with the engine stand-in in stubs/UnityEngine.
// It builds the game's two scenes as the editor would have saved them (blank placeholders where the art was),
// runs the frames, takes a player's taps as typed commands, one a line, and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Holds the scene's key objects in static fields, which the scene builders fill in so the command
/// table and Screen can reach them. Main boots once and prints the first screen. It then runs each
/// non-blank input line until input ends, printing either the refusal Do returns or the new screen.
/// </summary>
public static class Game {
	public static languageSelect language;
	public static gameManage manage;
	public static purchaseManage purchase;
	public static rollingObject bike;
	public static moveBtn[] laneBtns, coolBtns;
	/// <summary>
	/// The move buttons the simulated finger is holding now; it makes sure each OnPress(true) goes
	/// out only once and lets center lift them all.
	/// </summary>
	static HashSet<moveBtn> held = new HashSet<moveBtn>();
	/// <summary>
	/// Screen indexes this by varMan.gameState, so the order matters: 0 is the state Title() tests
	/// and 3 is the one retry waits for. A state outside 0 to 3 throws there.
	/// </summary>
	static readonly string[] states = {"title", "ready", "run", "crashed"};

	// each button: when it is on the screen, and what a tap on it does
	static readonly Dictionary<string, (Func<bool> shown, Action tap)> buttons = new Dictionary<string, (Func<bool>, Action)> {
		// Do checks a button's shown test before its tap, so tapping a hidden button is refused
		// with a message and changes nothing.
		["jp"] = (Language, () => language.chooseJp()),
		["en"] = (Language, () => language.chooseEn()),
		["start"] = (Title, () => Begin(manage.gameStart)),
		["ex"] = (() => Title() && manage.gameExBtn.activeSelf, () => Begin(manage.gameStartEx)),
		["left"] = (InMain, () => Hold(laneBtns[0], laneBtns[1])),
		["right"] = (InMain, () => Hold(laneBtns[1], laneBtns[0])),
		["center"] = (InMain, () => { foreach(moveBtn b in held.ToArray()) Press(b, false); }),
		["cool"] = (() => InMain() && coolBtns[0].gameObject.activeSelf, () => Hold(coolBtns[0], null)),
		["retry"] = (() => InMain() && varMan.gameState == 3 && manage.twTitle.tweenFactor == 1, () => { manage.seLargeEnter(); manage.twGameScore.PlayReverse(); manage.retryBtn(); }),
		["gfx-"] = (Title, () => { manage.seSmallEnter(); manage.configGraLeft(); }),
		["gfx+"] = (Title, () => { manage.seSmallEnter(); manage.configGraRight(); }),
		["snd-"] = (Title, () => { manage.seSmallEnter(); manage.configSndLeft(); }),
		["snd+"] = (Title, () => { manage.seSmallEnter(); manage.configSndRight(); }),
		["save"] = (Title, () => { manage.seSmallEnter(); manage.configSaveData(); }),
		["tutorial"] = (Title, () => { manage.seSmallEnter(); manage.tutorialNext(); }),
		["design"] = (Title, () => { manage.seLargeEnter(); manage.twTitleAlpha.PlayForward(); manage.designTwAlpha.PlayForward(); manage.designWinOpen(); }),
		["prev"] = (Window, () => { manage.seSmallEnter(); manage.designLeft(); }),
		["next"] = (Window, () => { manage.seSmallEnter(); manage.designRight(); }),
		["choose"] = (Window, () => { manage.seLargeEnter(); manage.designEnter(); }),
		["buy"] = (Window, () => { manage.seLargeEnter(); purchase.purchaseStart(); }),
		["restore"] = (Window, () => { manage.seSmallEnter(); manage.restoreBtn(); }),
		["apps"] = (() => Title() && manage.moreAppBtns.Any(b => b.activeSelf), () => { manage.seSmallEnter(); manage.openOtherApps(); }),
	};

	static bool Language(){ return EngineLoop.sceneName == "languageSelect" && language.containerLanguage.activeSelf; }
	static bool InMain(){ return EngineLoop.sceneName == "main"; }
	/// <summary>
	/// Title and Window exclude each other through isViewingDesign, so title buttons and
	/// design-window buttons are never offered together.
	/// </summary>
	static bool Title(){ return InMain() && varMan.gameState == 0 && !rollingObject.isViewingDesign; }
	static bool Window(){ return InMain() && rollingObject.isViewingDesign; }

	public static void Main(string[] args){
		Boot();
		Console.WriteLine(Screen());
		for(string line; (line = Console.ReadLine()) != null;){
			if(line.Trim() != ""){
				Console.WriteLine(Do(line) ?? Screen());
			}
		}
	}

	// a start of the app, as a phone starts it: every static value as at launch, then the first scene
	public static void Boot(){
		// Resets every static field of each type in the game's assembly and then reruns its static
		// constructor, so a second Boot in one process starts from launch values instead of from
		// what the last run left.
		foreach(Type t in typeof(gameManage).Assembly.GetTypes()){
			if(t.IsDefined(typeof(CompilerGeneratedAttribute)) || t.ContainsGenericParameters){
				continue;
			}
			foreach(FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)){
				// Const fields have no storage and SetValue throws on them; a null value clears
				// reference fields and gives value-type fields their zero default.
				if(!f.IsLiteral){
					f.SetValue(null, null);
				}
			}
			if(t.TypeInitializer != null){
				//the initializer once more (a reflection call would not run it twice)
				DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
				// The emitted body only calls the static constructor. Tying the DynamicMethod to
				// t's module with visibility checks off lets it call that private member.
				ILGenerator il = init.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				init.Invoke(null, null);
			}
		}
		// Each scene name maps to the method that builds its objects. The language scene is loaded
		// first, and a tenth of a second of frames runs before the first screen is printed.
		EngineLoop.scenes["languageSelect"] = BuildLanguage;
		EngineLoop.scenes["main"] = BuildMain;
		EngineLoop.Load("languageSelect");
		Wait(0.1f);
	}

	// null when done, else why nothing happened
	public static string Do(string command){
		// Empty entries are dropped, so extra spaces between words are ignored. wait takes seconds
		// in invariant form: "wait 1.5" parses, but "wait 1,5" falls through as an unknown
		// command.
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)){
			Wait(seconds);
			return null;
		}
		if(words.Length != 1 || !buttons.TryGetValue(words[0], out var button)){
			return "unknown command: " + command.Trim();
		}
		if(!button.shown()){
			return "no " + words[0] + " button on the screen now";
		}
		button.tap();
		// A tenth of a second of frames after each tap lets its effects show on the screen Main
		// prints next.
		Wait(0.1f);
		return null;
	}

	public static void Wait(float seconds){
		// Rounds to whole frames: with a step of 0.02 s, wait 0.1 runs 5 frames, and a wait well
		// under half a step runs none.
		for(int i = 0; i < Math.Round(seconds / EngineLoop.step); i++){
			EngineLoop.Frame();
		}
	}

	// a start button: the game panel comes in
	static void Begin(Action start){
		manage.seLargeEnter();
		manage.twGame.PlayForward();
		manage.twDistLabel.PlayForward();
		start();
	}

	// a finger down on one button, lifted from the other
	static void Hold(moveBtn down, moveBtn up){
		if(up != null && held.Contains(up)){
			Press(up, false);
		}
		if(!held.Contains(down)){
			Press(down, true);
		}
	}

	static void Press(moveBtn b, bool down){
		if(down){
			held.Add(b);
		}else{
			held.Remove(b);
		}
		EngineLoop.Send(b, "OnPress", down);
	}

	public static string Screen(){
		StringBuilder s = new StringBuilder();
		// Only labels on active objects, with text and an alpha above 0, are printed, one a line;
		// a label faded out by a TweenAlpha drops off the screen.
		foreach(UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel>()){
			if(l.text != "" && l.alpha > 0){
				s.AppendLine("| " + l.text.Replace("\n", " "));
			}
		}
		if(InMain()){
			s.AppendLine($"state: {states[varMan.gameState]}  lane: {Lane(varMan.currentPlayerPos)}  speed: {varMan.curretSpd:0.0}  distance: {varMan.curretDist}  gauge: {Math.Max(manage.bstGage.fillAmount, manage.bstGageEx.fillAmount):0.00}");
			// Lists the six nearest scrolling objects in front of the player's z of -2.13: copies
			// spawned from the Resources assets (isDelete) or tagged scenery. A block at x 1.3 and
			// z 10 reads "block right 12m"; a copy carrying a TextMesh reads as a sign with its
			// text.
			IEnumerable<string> ahead = UnityEngine.Object.FindObjectsOfType<scrollObject>()
				.Where(o => (o.isDelete || o.tag != "Untagged") && o.transform.position.z > -2.13f)
				.OrderBy(o => o.transform.position.z).Take(6)
				.Select(o => (o.GetComponent<TextMesh>() != null ? "sign " + o.GetComponent<TextMesh>().text + " overhead" : o.tag + " " + Lane(o.transform.position.x))
					+ $" {o.transform.position.z + 2.13f:0}m");
			s.AppendLine("ahead: " + string.Join(", ", ahead));
			s.AppendLine("bgm: " + Bgm() + "  se: " + string.Join(" ", AudioSource.played.Select(c => c.name)));
		}
		// Clearing the played clips and the three counters makes each screen report only what
		// happened since the previous one.
		AudioSource.played.Clear();
		s.Append(Advertisement.shownCount > 0 ? "an ad was shown\n" : "");
		s.Append(AppCCloud.AdView.openCount > 0 ? "appC's ad view opened\n" : "");
		s.Append(MeshExploder.explodeCount > 0 ? "the bike exploded\n" : "");
		Advertisement.shownCount = AppCCloud.AdView.openCount = MeshExploder.explodeCount = 0;
		return s.ToString();
	}

	public static string Bgm(){
		// The music source is the only looping AudioSource that SoundManager adds, which is how it
		// is found; First throws if there is none.
		AudioSource bgm = SoundManager.Instance.gameObject.GetComponents<AudioSource>().First(a => a.loop);
		return bgm.isPlaying ? bgm.clip.name : "none";
	}

	static string Lane(float x){
		// Lanes split at ±0.65: x -1.3 is left, and x 0.65 itself counts as center.
		return x < -0.65f ? "left" : x > 0.65f ? "right" : "center";
	}

	static void BuildLanguage(){
		language = new GameObject("languageSelect").AddComponent<languageSelect>();
		language.containerLanguage = Label("containerLanguage", "日本語 (jp) / English (en)").gameObject;
		// Starts hidden, so jp and en are refused until it is made active.
		language.containerLanguage.SetActive(false);
		language.containerLoading = Label("containerLoading", "Loading...").gameObject;
	}

	static void BuildMain(){
		held.Clear();
		gameManage gm = manage = new GameObject("gameManage").AddComponent<gameManage>();
		purchase = new GameObject("purchaseManage").AddComponent<purchaseManage>();
		purchase.debugLabel = Label("debugLabel", "");
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		sound.bgmClips = Enumerable.Range(0, 6).Select(i => new AudioClip("bgm" + i)).ToArray();
		sound.seClips = Enumerable.Range(0, 8).Select(i => new AudioClip("se" + i)).ToArray();

		gm.mainCam = Obj("Main Camera", true, 0, 7.62f, -7.24f);
		gm.mainCam.tag = "MainCamera";
		gm.mainCam.AddComponent<Camera>();
		gm.effBloom = gm.mainCam.AddComponent<Bloom>();
		gm.effBlur = gm.mainCam.AddComponent<MotionBlur>();
		gm.effVignette = gm.mainCam.AddComponent<VignetteAndChromaticAberration>();

		//タイトル
		GameObject title = Obj("title");
		gm.titleInfo = title.AddComponent<UILabel>();
		gm.titleRecord = title.AddComponent<UILabel>();
		gm.configGraLabel = title.AddComponent<UILabel>();
		gm.configSndLabel = title.AddComponent<UILabel>();
		gm.twTitleAlpha = Fade(title, 1, 0);
		gm.twTitle = Slide(Obj("retryPanel"));
		gm.gameExBtn = Label("gameExBtn", "EX", false).gameObject;
		gm.moreAppBtns = new[]{ Label("moreApps", "その他のアプリ").gameObject, Label("moreAppsEn", "More apps", false).gameObject };
		gm.tutorialPanel = Enumerable.Range(1, 4).Select(i => Label("tutorial" + i, "tutorial " + i + "/4", false).gameObject).ToArray();

		//ゲーム画面
		gm.twGame = Slide(Obj("gamePanel"));
		gm.curretDistLabel = Label("distance", "");
		gm.twDistLabel = Fade(gm.curretDistLabel.gameObject, 0, 1);
		gm.gameScoreLabel = Label("score", "");
		gm.twGameScore = Fade(gm.gameScoreLabel.gameObject, 0, 1);
		UILabel ready = Label("ready", "Ready");
		gm.twReadyAlpha = Fade(ready.gameObject, 0, 1);
		gm.twReadyPos = Slide(ready.gameObject);
		UILabel go = Label("start", "Start");
		gm.twStartAlpha = Fade(go.gameObject, 0, 1);
		gm.twStartPos = Slide(go.gameObject);
		gm.bstGage = Obj("bstGage").AddComponent<UISprite>();
		gm.bstGageEx = Obj("bstGageEx").AddComponent<UISprite>();
		// Lane buttons start active and the COOL buttons inactive; cool is offered only while
		// coolBtns[0] is active.
		laneBtns = new[]{ Button("leftBtn", true, false), Button("rightBtn", false, false) };
		coolBtns = new[]{ Button("coolLeft", true, true), Button("coolRight", false, true) };
		gm.addSpdBtns = coolBtns.Select(b => b.gameObject).ToArray();
		gm.sublines = new[]{ Obj("subline"), Obj("sublineEx", false) };
		gm.matBuild1 = new Material();
		gm.matBuild2 = new Material();
		gm.matItem2 = new Material();

		//デザイン
		GameObject window = Obj("designWindow");
		gm.designTitle = window.AddComponent<UILabel>();
		gm.designGetLabel = purchase.designGetLabel = window.AddComponent<UILabel>();
		gm.designTwAlpha = Fade(window, 0, 1);
		gm.designRemoveAdsInfo = Label("removeAdsInfo", "広告なし / No ads", false).gameObject;
		for(int i = 0; i < 4; i++){
			gm.designOutObjects[i] = Obj("designOut" + (i + 1), i == 0);
			gm.designInObjects[i] = Obj("designIn" + (i + 1), i == 0);
			rollingObject sample = Obj("designSample" + (i + 1), false).AddComponent<rollingObject>();
			sample.rolRev = sample.designViewRotateOnly = sample.horizontalOnly = true;
			sample.rolObjects[0] = sample.gameObject;
			gm.designSampleObjects[i] = sample.gameObject;
		}

		//プレイヤーとバイク
		UILabel hit = Label("debugHitLabel", "");
		for(int i = 0; i < 4; i++){
			// Every player model stands at z -2.13, the line Screen measures distances from; only
			// the first starts active.
			GameObject p = gm.playerObjAll[i] = Obj("player" + (i + 1), i == 0, 0, 6.51f, -2.13f);
			playerMove pm = p.AddComponent<playerMove>();
			if(i < 2){
				pm.myMesh = p.AddComponent<MeshRenderer>();
			}else{
				pm.myMesh2 = p.AddComponent<SkinnedMeshRenderer>();
			}
			p.AddComponent<Collider>().size = new Vector3(0.8f, 1, 1);
			pm.breakMesh = p.AddComponent<MeshExploder>();
			pm.debugHitLabel = hit;
		}
		bike = Obj("bike").AddComponent<rollingObject>();
		bike.rolObjects[0] = Obj("wheel");
		bike.bikeObj = Obj("bikeBody");
		bike.bikeLeft = Obj("leanLeft").transform;
		bike.bikeLeft.localRotation = Quaternion.Euler(0, 0, 25);
		bike.bikeRight = Obj("leanRight").transform;
		bike.bikeRight.localRotation = Quaternion.Euler(0, 0, -25);
		bike.myAnim = bike.gameObject.AddComponent<Animator>();

		//景色
		gm.sideObj = new[]{ Scenery("sideLeft", -4, 0, 40), Scenery("sideRight", 4, 0, 90) };
		GameObject item2 = Scenery("item2", 1.3f, 0.48f, 100);
		item2.tag = "item2";
		item2.AddComponent<Collider>();

		//Resources
		foreach(string n in new[]{"", "2", "3", "4"}){
			Asset("obstaclePrefab" + n, "block");
			Asset("bonusPrefab" + n, "item");
		}
		foreach(string n in new[]{"nums/A1000", "nums/A1000s", "nums/A1000se"}){
			Asset(n, null).AddComponent<TextMesh>();
		}
	}

	static GameObject Obj(string name, bool active = true, float x = 0, float y = 0, float z = 0){
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	static UILabel Label(string name, string text, bool active = true){
		UILabel l = Obj(name, active).AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	static moveBtn Button(string name, bool isLeft, bool isBstBtn){
		// Boost buttons start inactive and carry a COOL label, which appears on the screen once
		// they are shown.
		moveBtn b = Obj(name, !isBstBtn).AddComponent<moveBtn>();
		b.isLeft = isLeft;
		b.isBstBtn = isBstBtn;
		b.gameObject.AddComponent<UISprite>();
		if(isBstBtn){
			b.gameObject.AddComponent<UILabel>().text = "COOL";
		}
		return b;
	}

	static TweenAlpha Fade(GameObject g, float from, float to){
		TweenAlpha t = g.AddComponent<TweenAlpha>();
		t.from = from;
		t.to = to;
		return Still(t);
	}

	static TweenPosition Slide(GameObject g){
		TweenPosition t = g.AddComponent<TweenPosition>();
		t.from = new Vector3(0, -600, 0);
		return Still(t);
	}

	/// <summary>
	/// Sampling at factor 0 applies the from value at once. Fade(x, 0, 1) leaves a label at alpha
	/// 0, hidden until played forward, and Slide parks its object at y -600; at 0.5 s, a tween ends
	/// after half a second of frames.
	/// </summary>
	static T Still<T>(T t) where T : UITweener {
		t.duration = 0.5f;
		t.enabled = false;
		t.Sample(0);
		return t;
	}

	static GameObject Scenery(string name, float x, float y, float z){
		GameObject g = Obj(name, true, x, y, z);
		g.AddComponent<scrollObject>();
		g.AddComponent<MeshRenderer>();
		return g;
	}

	// a prefab under Resources/: deleted once it has passed, with a collider where it has a tag
	static GameObject Asset(string path, string tag){
		// Resources.Add takes the template out of the scene's object list, so FindObjectsOfType
		// never returns it and only its copies appear on the screen.
		GameObject g = new GameObject(path);
		g.AddComponent<scrollObject>().isDelete = true;
		g.AddComponent<MeshRenderer>();
		if(tag != null){
			g.tag = tag;
			g.AddComponent<Collider>();
		}
		Resources.Add(path, g);
		return g;
	}
}
