// One test a job of the three screens, laid out by example/ and run on the engine stand-in's frame loop.
using System;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class JobTests {
	readonly StringWriter output = new StringWriter();
	const string product = "com.galvidor.turbospeedracer.";
	static readonly string[] buyButtons = Enumerable.Range(1, 8).Select(i => "pack" + i + "_buy").ToArray();

	public JobTests() {
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		GoogleIAB.bought.Clear();
		MenuPage.TotalCoins = 0;
		Loading.levelName = null;
		Loading.loadNow = true;
		Store.fromStore = false;
	}

	static GameObject Find(string name) => GameObject.Find(name);
	static float Alpha(string name) => Find(name).GetComponent<GUITexture>().color.a;

	static void OpenStore() {
		Example.Lay("Store", new string[0]);
		Engine.Run(3);
	}

	[Fact]
	public void LoadingScreenCountsDotsTurnsTheSpinnerAndSwapsTheLogos() {
		Example.Lay("Loading", new string[0]);
		TextMesh text = Find("loadingTxt").GetComponent<TextMesh>();
		Engine.Run(1);
		Assert.Equal("Loading..", text.text);
		Assert.Equal(270, Find("spinner").transform.eulerAngles.z);
		Assert.Equal(0, Alpha("timuzlogo"));
		Engine.Run(0.5f);
		Assert.Equal("Loading...", text.text);
		Engine.Run(0.5f);
		Assert.Equal("Loading.", text.text);
		Assert.Equal(0, Alpha("plystore"));
		Engine.Run(2.5f);
		Assert.Equal(1, Alpha("timuzlogo"));
	}

	[Fact]
	public void StoreOpensWithItsItemsInPlace() {
		OpenStore();
		// Example lays storeTitle at y 1.2, storeTitle1 at y -0.2 and Optionsbg at x -1, so these
		// checks need each moved into place.
		Assert.Equal(0.88f, Find("storeTitle").transform.position.y);
		Assert.Equal(0f, Find("storeTitle1").transform.position.y);
		Assert.Equal(0.07f, Find("Optionsbg").transform.position.x);
		// Every name here is laid at alpha 0, so each must have been faded in.
		foreach (string name in new[] { "Optionsbg", "Noads", "minipack", "boosterpack", "Propack", "superpack", "megapack", "ultrapack", "hugepack", "Gplus", "facebook", "BackBtn" })
			Assert.Equal(1, Alpha(name));
		Assert.False(Find("Gplus").GetComponent<GUITexture>().enabled);
	}

	[Fact]
	public void UnpaidPurchaseFailsAndAsksTheInventoryAgain() {
		OpenStore();
		// With pixelInset zero the click lands at the rect's middle: x 0.3 × 800 + 80 / 2 = 280, y
		// 0.5 × 480 + 38.4 / 2 = 259.2.
		Example.Click("pack2_buy");
		Assert.Equal(0, MenuPage.TotalCoins);
		Assert.Equal("", PlayerPrefs.GetString(gameEnum.miniPack));
		Assert.All(buyButtons, button => Assert.NotNull(Find(button)));
		Assert.Contains("total purchases: 0, total skus: 8", output.ToString());
	}

	[Theory]
	[InlineData("pack1_buy", "noads", gameEnum.NoAds, 0)]
	[InlineData("pack2_buy", "minipack", gameEnum.miniPack, 5000)]
	[InlineData("pack3_buy", "boosterpack", gameEnum.boosterPack, 10000)]
	[InlineData("pack4_buy", "propack", gameEnum.proPack, 25000)]
	[InlineData("pack5_buy", "superpack", gameEnum.superPack, 50000)]
	[InlineData("pack6_buy", "megapack", gameEnum.megaPack, 75000)]
	[InlineData("pack7_buy", "ultrapack", gameEnum.ultraPack, 150000)]
	[InlineData("pack8_buy", "hugepack", gameEnum.hugePack, 100000)]
	public void PaidPackAddsItsCoinsOnceAndHidesItsButton(string button, string pack, string flag, int coins) {
		GoogleIAB.bought.Add(product + pack);
		OpenStore();
		Example.Click(button);
		// an unpaid purchase asks the inventory, which lists the pack already granted
		Example.Click(button == "pack1_buy" ? "pack2_buy" : "pack1_buy");
		// Both totals equal one pack's coins, so the pack was granted once though both bought and
		// listed by the inventory; NoAds adds none.
		Assert.Equal(coins, MenuPage.TotalCoins);
		Assert.Equal(coins, PlayerPrefs.GetInt(gameEnum.TotalCoins));
		Assert.Equal("true", PlayerPrefs.GetString(flag));
		// GameObject.Find skips inactive objects, so null means the button was hidden or removed.
		Assert.Null(Find(button));
	}

	[Fact]
	public void OwnedPackIsRestoredThroughTheInventoryOnce() {
		GoogleIAB.bought.Add(product + "hugepack");
		OpenStore();
		// Neither noads nor minipack is bought, so both clicks fail and each queries the
		// inventory, which lists hugepack twice; 100000 means it was restored once.
		Example.Click("pack1_buy");
		Example.Click("pack2_buy");
		Assert.Equal(100000, MenuPage.TotalCoins);
		Assert.Equal("true", PlayerPrefs.GetString(gameEnum.hugePack));
		Assert.Null(Find("pack8_buy"));
	}

	[Fact]
	public void PaidAndRestoredPacksOnALargeTotalAreSaved() {
		// Floats between 2^29 and 2^30 are 64 apart, so these totals round to multiples of 64: 1e9
		// + 5000 + 100000 is 1000105000 before rounding.
		MenuPage.TotalCoins = 1e9f;
		GoogleIAB.bought.UnionWith(new[] { product + "minipack", product + "hugepack" });
		OpenStore();
		Example.Click("pack2_buy");
		Example.Click("pack1_buy");
		Assert.Equal((int)MenuPage.TotalCoins, PlayerPrefs.GetInt(gameEnum.TotalCoins));
		Assert.True(MenuPage.TotalCoins > 1000100000);
		Assert.Equal("true", PlayerPrefs.GetString(gameEnum.miniPack));
		Assert.Equal("true", PlayerPrefs.GetString(gameEnum.hugePack));
	}

	[Fact]
	public void BackLeavesTheStoreAndItsBillingEvents() {
		OpenStore();
		Example.Click("BackBtn");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("NewMenu", Loading.levelName);
		Assert.True(Store.fromStore);
		GoogleIAB.bought.Add(product + "minipack");
		GoogleIAB.purchaseProduct(product + "minipack", "");
		Assert.Equal(0, MenuPage.TotalCoins);
	}

	[Fact]
	public void RaceResultsShowAndPayOnce() {
		MenuPage.TotalCoins = 1000;
		Example.Lay("Tryagain", new[] { "120", "7", "3", "2", "15" });
		Engine.Run(2);
		// 7 km x 10 + 3 overtakes x 50 + 10 x 135 s + 120
		Assert.Equal(2690, MenuPage.TotalCoins);
		Assert.Equal(2690, PlayerPrefs.GetInt(gameEnum.TotalCoins));
		Assert.Equal("2690", Find("LevelScore").GetComponent<GUIText>().text);
		Assert.Contains(": 120 $", Find("ScoreeText").GetComponent<GUIText>().text);
		Assert.Contains(": 7 km", Find("DistanceText").GetComponent<GUIText>().text);
		Assert.EndsWith(": 3", Find("OvertakesText").GetComponent<GUIText>().text);
		Assert.Contains(": 1350 $", Find("TimeBonusText").GetComponent<GUIText>().text);
		Assert.Null(Find("NewPlayareabtns"));
		Assert.True(Find("DistanceText").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void RaceResultsSaveALargeTotalOnce() {
		MenuPage.TotalCoins = 1e9f;
		Example.Lay("Tryagain", new[] { "120", "7", "3", "2", "15" });
		Engine.Run(2);
		// 1e9f + 1690 rounds to 1000001664, the nearest multiple of 64, so a second payment would
		// show as a larger total.
		Assert.Equal(1e9f + 1690, MenuPage.TotalCoins);
		Assert.Equal((int)(1e9f + 1690), PlayerPrefs.GetInt(gameEnum.TotalCoins));
	}

	[Theory]
	[InlineData("ContinueGui", "MainGame", false)]
	[InlineData("BackGui", "NewMenu", false)]
	[InlineData("upragdebtn", "NewMenu", true)]
	public void ResultButtonsGoToTheLoadingScreen(string button, string level, bool upgrade) {
		Example.Lay("Tryagain", new[] { "0", "0", "0", "0", "0" });
		Example.Click(button);
		// Each button must lead to the loading screen, not straight to its level, which goes in
		// Loading.levelName while loadNow turns false.
		Assert.Equal("loading", Application.loadedLevelName);
		Assert.Equal(level, Loading.levelName);
		Assert.False(Loading.loadNow);
		Assert.Equal(upgrade, TryagainGui_page.showupgradefromtry);
	}

	[Fact]
	public void MoreGamesAndSocialButtonsStayOnTheResults() {
		PlayerPrefs.SetString("oldgames", "a");
		PlayerPrefs.SetString("newgamename", "b");
		Example.Lay("Tryagain", new[] { "0", "0", "0", "0", "0" });
		foreach (string button in new[] { "moregamesGui", "facebooks", "AchivGui", "LeadrBoardGUI" })
			Example.Click(button);
		// The old name must be kept with the new one after an underscore, and newgamename
		// replaced.
		Assert.Equal("a_b", PlayerPrefs.GetString("oldgames"));
		Assert.Equal("newgms", PlayerPrefs.GetString("newgamename"));
		Assert.Equal("Tryagain", Application.loadedLevelName);
		string printed = output.ToString();
		foreach (string line in new[] { "more-games page was asked for", "moregamesGui", "fbBtns", "AchiGui", "leadrGui" })
			Assert.Contains(line, printed);
	}
}
