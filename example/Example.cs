// The start: does the engine's part for one screen of the game on the engine stand-in. It lays out the
// screen's objects as its scene would, adds the real scripts, runs frames and clicks, and prints what is left.
//   dotnet run --project example -- <Loading|Store|Tryagain> [step ...]
//   Tryagain takes the race result first: score distance overtakes minutes seconds
//   a step that is a number runs that many seconds; a name clicks the middle of that object, then runs one second
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Example {
	static readonly string[] keys = { gameEnum.NoAds, gameEnum.miniPack, gameEnum.boosterPack, gameEnum.proPack, gameEnum.superPack, gameEnum.megaPack, gameEnum.ultraPack, gameEnum.hugePack, "oldgames", "newgamename" };

	public static void Main(string[] args) {
		foreach (string step in Lay(args[0], args.Skip(1).ToArray())) {
			Console.WriteLine("> " + step);
			if (float.TryParse(step, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Engine.Run(seconds);
			else Click(step);
		}
		if (Application.loadedLevelName != args[0]) Console.WriteLine("level loaded: " + Application.loadedLevelName);
		Console.WriteLine("Loading.levelName: " + Loading.levelName + ", loadNow: " + Loading.loadNow);
		Console.WriteLine("Store.fromStore: " + Store.fromStore + ", showupgradefromtry: " + TryagainGui_page.showupgradefromtry + ", MenuPage.TotalCoins: " + MenuPage.TotalCoins);
		Console.WriteLine("PlayerPrefs: " + gameEnum.TotalCoins + "=" + PlayerPrefs.GetInt(gameEnum.TotalCoins) + string.Concat(keys.Select(k => ", " + k + "=" + PlayerPrefs.GetString(k))));
		foreach (GameObject o in Engine.objects) {
			GUITexture texture = o.GetComponent<GUITexture>();
			string text = o.GetComponent<GUIText>()?.text ?? o.GetComponent<TextMesh>()?.text;
			Console.WriteLine(o.name + (o.activeSelf ? "" : " (hidden)") + " at " + o.transform.position
				+ (texture == null ? "" : " alpha " + texture.color.a + (texture.enabled ? "" : " disabled"))
				+ (text == null ? "" : " \"" + text + "\"")
				+ (o.GetComponent<AudioSource>()?.isPlaying == true ? " sound playing" : "")
				+ (o.transform.eulerAngles.z == 0 ? "" : " angle " + o.transform.eulerAngles.z));
		}
	}

	// loads a new scene with the screen's objects and scripts; gives back the steps left
	public static string[] Lay(string screen, string[] args) {
		Engine.Load(screen);
		if (screen == "Loading") {
			BribeviaLoading loading = new GameObject("spinner").AddComponent<BribeviaLoading>();
			loading.plystore = Image("plystore", 0.1f, 0.1f, 1).gameObject;
			loading.timuzlogo = Image("timuzlogo", 0.4f, 0.5f, 1).gameObject;
			loading.loadingTxt = new GameObject("loadingTxt").AddComponent<TextMesh>();
			return args;
		}
		if (screen == "Store") {
			Image("storebg", 0, 0, 1);
			Image("Optionsbg", -1, 0.2f, 0);
			Image("storeTitle", 0.3f, 1.2f, 1);
			Image("storeTitle1", 0.3f, -0.2f, 1);
			string[] packs = { "Noads", "minipack", "boosterpack", "Propack", "superpack", "megapack", "ultrapack", "hugepack" };
			for (int i = 0; i < 8; i++) {
				Image(packs[i], 0.1f + 0.2f * (i % 4), 0.6f - 0.35f * (i / 4), 0);
				Image("pack" + (i + 1) + "_buy", 0.1f + 0.2f * (i % 4), 0.5f - 0.35f * (i / 4), 1);
			}
			Image("BackBtn", 0.02f, 0.88f, 0);
			Image("Gplus", 0.75f, 0.88f, 0);
			Image("facebook", 0.87f, 0.88f, 0);
			new GameObject("Store").AddComponent<Store>();
			return args;
		}
		GameObject race = new GameObject("race");
		race.AddComponent<camfollow>().stopthiscamera = true;
		carControlls car = race.AddComponent<carControlls>();
		car.levelScore = int.Parse(args[0]);
		car.LevelDistance = int.Parse(args[1]);
		car.CloseOverTakes = int.Parse(args[2]);
		camfollow.displayMinutes = int.Parse(args[3]);
		camfollow.displaySeconds = int.Parse(args[4]);
		new GameObject("NewPlayareabtns");
		TryagainGui_page page = race.AddComponent<TryagainGui_page>();
		page.TryTitle = Image("TryTitle", 0, 0.85f, 1);
		page.TryFooter = Image("TryFooter", 0, 0, 1);
		page.yourScore = Image("yourScore", 0.2f, 0.3f, 1);
		// Start sizes these three by pixelInset
		page.ContinueGui = page.TryGui = Image("ContinueGui", 0.02f, 0.1f, 1);
		page.BackGui = page.HomeGui = Image("BackGui", 0.2f, 0.1f, 1);
		page.moregamesGui = page.MoreGui = Image("moregamesGui", 0.38f, 0.1f, 1);
		Image("upragdebtn", 0.56f, 0.1f, 1);
		Image("facebooks", 0.68f, 0.1f, 1);
		Image("AchivGui", 0.8f, 0.1f, 1);
		Image("LeadrBoardGUI", 0.9f, 0.1f, 1);
		page.LevelScore = new GameObject("LevelScore").AddComponent<GUIText>();
		page.ScoreeText = new GameObject("ScoreeText").AddComponent<GUIText>();
		page.TotalDistanceText = new GameObject("DistanceText").AddComponent<GUIText>();
		page.TotalDistanceText.gameObject.AddComponent<AudioSource>();
		page.OvertakesText = new GameObject("OvertakesText").AddComponent<GUIText>();
		page.TimeBonusText = new GameObject("TimeBonusText").AddComponent<GUIText>();
		return args.Skip(5).ToArray();
	}

	static GUITexture Image(string name, float x, float y, float alpha) {
		GameObject image = new GameObject(name);
		image.transform.position = new Vector3(x, y, 0);
		image.transform.localScale = new Vector3(0.1f, 0.08f, 1);
		GUITexture texture = image.AddComponent<GUITexture>();
		texture.color.a = alpha;
		return texture;
	}

	// clicks the middle of the object's screen rect, then runs one second
	public static void Click(string name) {
		GameObject target = GameObject.Find(name);
		if (target == null) {
			Console.WriteLine("no " + name + " to click");
			return;
		}
		Rect rect = target.GetComponent<GUITexture>().GetScreenRect();
		Engine.Click(new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2));
		Engine.Run(1);
	}
}
