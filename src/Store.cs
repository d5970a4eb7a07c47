/*
 * Runs the in-app store screen for Google Play billing through the Prime31 GoogleIAB plugin. Start
 * looks up the GUITexture buttons, animates them in and subscribes to the billing manager's static
 * events, which OnDestroy removes again. A tap seen in Update is hit-tested in loadonclick, which
 * either returns to the menu or starts a purchase whose outcome arrives later through the success
 * or failure handler. Granted packs add coins to the shared MenuPage.TotalCoins, persist the total
 * and a per-pack "true" flag in PlayerPrefs, and hide that pack's buy button, with checkLocks
 * hiding every button whose flag is already set.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
public class Store : MonoBehaviour {
	private GUITexture Optionsbg;
	private GUITexture storebg;
	private GUITexture Noads;
		private GUITexture minipack;

		private GUITexture superpack;

		private GUITexture boosterpack;

		private GUITexture hugepack;

		private GUITexture megapack;

		private GUITexture ultrapack;

		private GUITexture Propack;

		private GUITexture storeTitle;
	private GUITexture storeTitle1;

	private GUITexture BackBtn;

	private GUITexture Gplus;
	private GUITexture facebook;
	/// <summary>
	/// Static, so it outlives this scene; it is set true only when Back is tapped, just before the
	/// menu is loaded.
	/// </summary>
	public static bool fromStore;
		/// <summary>
		/// Buy buttons are looked up as pack1_buy to pack8_buy; each is hidden once its pack's
		/// PlayerPrefs flag is "true".
		/// </summary>
		private GUITexture buyNoads;
		private GUITexture buyminiPack ;
		private GUITexture buyboosterPack;
		private GUITexture buyproPack;
		private GUITexture buysuperPack;
		private GUITexture buymegaPack;
		private GUITexture buyultraPack;
		private GUITexture buyhugePack;

	public static bool Storebool = false;
		/// <summary>
		/// Set true when a purchase is started and back to false when either billing result
		/// arrives.
		/// </summary>
		bool onTimeclick = false;
	bool mgamesclicked= false;
	// Use this for initialization
	void Start () {
		print ("this is store");
		// Every GUITexture field is filled here, and the other methods use them without null
		// checks, so these lookups must succeed before any tap or billing event reaches this
		// object.
		Optionsbg = GUIItils.FindAndFit("Optionsbg");
		
		Noads = GUIItils.FindAndFit("Noads");
		minipack = GUIItils.FindAndFit("minipack");
		
		superpack = GUIItils.FindAndFit("superpack");
		boosterpack = GUIItils.FindAndFit("boosterpack");
		
		hugepack = GUIItils.FindAndFit("hugepack");
		
		megapack = GUIItils.FindAndFit("megapack");
		ultrapack = GUIItils.FindAndFit("ultrapack");
		
		storebg = GUIItils.FindAndFit("storebg");
		
		 Propack = GUIItils.FindAndFit("Propack");
		storeTitle = GUIItils.FindAndFit("storeTitle");
		storeTitle1 = GUIItils.FindAndFit("storeTitle1");

		 BackBtn = GUIItils.FindAndFit("BackBtn");
		 Gplus = GUIItils.FindAndFit("Gplus");
		 facebook = GUIItils.FindAndFit("facebook");
		 buyNoads = GUIItils.FindAndFit("pack1_buy");
		 buyminiPack = GUIItils.FindAndFit("pack2_buy");
		 buyboosterPack = GUIItils.FindAndFit("pack3_buy");
		 buyproPack = GUIItils.FindAndFit("pack4_buy");
		 buysuperPack = GUIItils.FindAndFit("pack5_buy");
		 buymegaPack = GUIItils.FindAndFit("pack6_buy");
		 buyultraPack = GUIItils.FindAndFit("pack7_buy");
		 buyhugePack = GUIItils.FindAndFit("pack8_buy");

		// The title and background slide in over 1 s, then the packs fade to full alpha one after
		// another with delays from 0.6 s to 1.5 s, and the social and Back buttons follow at 1.6
		// s.
		iTween.MoveTo(storeTitle.gameObject, iTween.Hash("y",0.88f, "time", 1));
		iTween.MoveTo(storeTitle1.gameObject, iTween.Hash("y",0.0f, "time", 1));
		iTween.MoveTo(Optionsbg.gameObject, iTween.Hash("x",0.07f, "time", 1,"delay",0.2f));
		iTween.FadeTo(Noads.gameObject, iTween.Hash("alpha",1, "time", 1,"delay",0.6f));
		iTween.FadeTo(minipack.gameObject, iTween.Hash("alpha",1, "time", 1,"delay",0.8f));
		iTween.FadeTo(boosterpack.gameObject, iTween.Hash("alpha",1, "time", 1,"delay",1f));
		iTween.FadeTo(Propack.gameObject, iTween.Hash("alpha",1, "time", 1,"delay",1.1f));
		iTween.FadeTo(superpack.gameObject, iTween.Hash("alpha",1, "time", 1,"delay",1.2f));
		iTween.FadeTo(megapack.gameObject, iTween.Hash("alpha",1, "time", 1,"delay",1.3f));
		iTween.FadeTo(ultrapack.gameObject, iTween.Hash("alpha",1, "time", 1,"delay",1.4f));
		iTween.FadeTo(hugepack.gameObject, iTween.Hash("alpha",1, "time", 1,"delay",1.5f));
		iTween.FadeTo(Optionsbg.gameObject, iTween.Hash("alpha",1, "time", 1,"delay",0.3f));
		iTween.FadeTo(Gplus.gameObject, iTween.Hash("alpha",1, "time", 1,"delay",1.6f));
		iTween.FadeTo(facebook.gameObject, iTween.Hash("alpha",1, "time", 1,"delay",1.6f));
		iTween.FadeTo(BackBtn.gameObject, iTween.Hash("alpha",1, "time", 1,"delay",1.6f));


		 Gplus.enabled= false;
		// Your Base 64 encoded public key is required to communicate with Google Play
		string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init( publicKey );
		
		// These manager events are static, so the handlers stay attached until OnDestroy removes
		// them.
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;	
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;

		onTimeclick = false;
		string[] ar = new string[] {"com.galvidor.turbospeedracer.noads","com.galvidor.turbospeedracer.minipack","com.galvidor.turbospeedracer.boosterpack","com.galvidor.turbospeedracer.propack","com.galvidor.turbospeedracer.superpack","com.galvidor.turbospeedracer.megapack","com.galvidor.turbospeedracer.ultrapack","com.galvidor.turbospeedracer.hugepack"};
		onTimeclick = false;
	}
	void OnDestroy()
	{
		// Removing the same four handlers keeps the static events from calling into a destroyed
		// Store and stops handlers piling up each time the scene is opened again.
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
	}
	/// <summary>
	/// Hides the buy button of every pack whose PlayerPrefs flag reads exactly "true"; a key that
	/// was never written leaves its button shown.
	/// </summary>
	void checkLocks()
	{
		if(PlayerPrefs.GetString(gameEnum.NoAds)=="true")
		{
			buyNoads.gameObject.SetActive(false);
		}
		if(PlayerPrefs.GetString(gameEnum.miniPack)=="true")
		{
			buyminiPack.gameObject.SetActive(false);
		}
		if(PlayerPrefs.GetString(gameEnum.boosterPack)=="true")
		{
			buyboosterPack.gameObject.SetActive(false);
		}
		if(PlayerPrefs.GetString(gameEnum.proPack)=="true")
		{
			buyproPack.gameObject.SetActive(false);
		}
		if(PlayerPrefs.GetString(gameEnum.superPack)=="true")
		{
			buysuperPack.gameObject.SetActive(false);
		}
		if(PlayerPrefs.GetString(gameEnum.megaPack)=="true")
		{
			buymegaPack.gameObject.SetActive(false);
		}
		if(PlayerPrefs.GetString(gameEnum.ultraPack)=="true")
		{
			buyultraPack.gameObject.SetActive(false);
		}
		if(PlayerPrefs.GetString(gameEnum.hugePack)=="true")
		{
			buyhugePack.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Handles a completed purchase: matches the product id against the eight packs, grants that
	/// pack, then runs checkLocks so every already flagged button is hidden too.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		onTimeclick = false;
		// The no-ads product grants no coins; it only sets its flag and hides its button.
		if(purchase.productId == "com.galvidor.turbospeedracer.noads")
		{
			PlayerPrefs.SetString(gameEnum.NoAds,"true");
			buyNoads.gameObject.SetActive(false);
		}
		if(purchase.productId == "com.galvidor.turbospeedracer.minipack")
		{
			// Coin packs add their amount, write the total to PlayerPrefs as an int and save; for
			// example 1200 coins plus the mini pack stores 6200.
			MenuPage.TotalCoins +=5000;
			PlayerPrefs.SetInt(gameEnum.TotalCoins,(int)MenuPage.TotalCoins);
			PlayerPrefs.Save();
			// Reading the saved value back leaves TotalCoins equal to the truncated whole number
			// that was stored, so 6200.7 becomes 6200.
			MenuPage.TotalCoins =PlayerPrefs.GetInt(gameEnum.TotalCoins);
			PlayerPrefs.SetString(gameEnum.miniPack,"true");
			buyminiPack.gameObject.SetActive(false);
		}
		if(purchase.productId == "com.galvidor.turbospeedracer.boosterpack")
		{
			MenuPage.TotalCoins +=10000;
			PlayerPrefs.SetInt(gameEnum.TotalCoins,(int)MenuPage.TotalCoins);
			PlayerPrefs.Save();
			MenuPage.TotalCoins =PlayerPrefs.GetInt(gameEnum.TotalCoins);
			PlayerPrefs.SetString(gameEnum.boosterPack,"true");
			buyboosterPack.gameObject.SetActive(false);
		}
		if(purchase.productId == "com.galvidor.turbospeedracer.propack")
		{
			MenuPage.TotalCoins +=25000;
			PlayerPrefs.SetInt(gameEnum.TotalCoins,(int)MenuPage.TotalCoins);
			PlayerPrefs.Save();
			PlayerPrefs.SetString(gameEnum.proPack,"true");
			buyproPack.gameObject.SetActive(false);
		}
		if(purchase.productId == "com.galvidor.turbospeedracer.superpack")
		{
			MenuPage.TotalCoins +=50000;
			PlayerPrefs.SetInt(gameEnum.TotalCoins,(int)MenuPage.TotalCoins);
			PlayerPrefs.Save();
			PlayerPrefs.SetString(gameEnum.superPack,"true");
			buysuperPack.gameObject.SetActive(false);
		}
		if(purchase.productId == "com.galvidor.turbospeedracer.megapack")
		{
			MenuPage.TotalCoins +=75000;
			PlayerPrefs.SetInt(gameEnum.TotalCoins,(int)MenuPage.TotalCoins);
			PlayerPrefs.Save();
			MenuPage.TotalCoins =PlayerPrefs.GetInt(gameEnum.TotalCoins);
			PlayerPrefs.SetString(gameEnum.megaPack,"true");
			buymegaPack.gameObject.SetActive(false);
		}
		if(purchase.productId == "com.galvidor.turbospeedracer.ultrapack")
		{
			MenuPage.TotalCoins +=150000;
			PlayerPrefs.SetInt(gameEnum.TotalCoins,(int)MenuPage.TotalCoins);
			PlayerPrefs.Save();
			MenuPage.TotalCoins =PlayerPrefs.GetInt(gameEnum.TotalCoins);
			PlayerPrefs.SetString(gameEnum.ultraPack,"true");
			buyultraPack.gameObject.SetActive(false);
		}
		if(purchase.productId == "com.galvidor.turbospeedracer.hugepack")
		{
			MenuPage.TotalCoins +=100000;
			PlayerPrefs.SetInt(gameEnum.TotalCoins,(int)MenuPage.TotalCoins);
			PlayerPrefs.Save();
			MenuPage.TotalCoins =PlayerPrefs.GetInt(gameEnum.TotalCoins);
			PlayerPrefs.SetString(gameEnum.hugePack,"true");
			buyhugePack.gameObject.SetActive(false);
		}

		checkLocks();
	}
	/// <summary>
	/// On any purchase failure, asks for the inventory of all eight product ids so packs the
	/// account already owns are granted through queryInventorySucceededEvent.
	/// </summary>
	void purchaseFailedEvent( string error, int tempParam = 0 )
	{
		onTimeclick = false;
		string[] ar = new string[] {"com.galvidor.turbospeedracer.noads","com.galvidor.turbospeedracer.minipack","com.galvidor.turbospeedracer.boosterpack","com.galvidor.turbospeedracer.propack","com.galvidor.turbospeedracer.superpack","com.galvidor.turbospeedracer.megapack","com.galvidor.turbospeedracer.ultrapack","com.galvidor.turbospeedracer.hugepack"};
		GoogleIAB.queryInventory( ar );
	}
	void queryInventoryFailedEvent( string error )
	{
	}
	/// <summary>
	/// Restores owned purchases: each coin pack is credited only while its flag is not yet "true",
	/// so a product reported again, or already granted by purchaseSucceededEvent, does not add
	/// coins twice.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
			Prime31.Utils.logObject( purchases );
			Prime31.Utils.logObject( skus );

			// Example: a list holding the mini pack while miniPack is already "true" adds nothing;
			// with the flag unset it adds 5000 coins, saves and sets the flag.
			foreach (var item in purchases)
			{
				// No-ads needs no flag check because writing its flag again changes nothing.
				if(item.productId == "com.galvidor.turbospeedracer.noads")
				{
					PlayerPrefs.SetString(gameEnum.NoAds,"true");
					buyNoads.gameObject.SetActive(false);
				}
				if(item.productId == "com.galvidor.turbospeedracer.minipack" && PlayerPrefs.GetString(gameEnum.miniPack)!="true")
				{
					MenuPage.TotalCoins +=5000;
					PlayerPrefs.SetInt(gameEnum.TotalCoins,(int)MenuPage.TotalCoins);
					PlayerPrefs.Save();
					MenuPage.TotalCoins =PlayerPrefs.GetInt(gameEnum.TotalCoins);
					PlayerPrefs.SetString(gameEnum.miniPack,"true");
					buyminiPack.gameObject.SetActive(false);
				}
				if(item.productId == "com.galvidor.turbospeedracer.boosterpack" && PlayerPrefs.GetString(gameEnum.boosterPack)!="true")
				{
					MenuPage.TotalCoins +=10000;
					PlayerPrefs.SetInt(gameEnum.TotalCoins,(int)MenuPage.TotalCoins);
					PlayerPrefs.Save();
					MenuPage.TotalCoins =PlayerPrefs.GetInt(gameEnum.TotalCoins);
					PlayerPrefs.SetString(gameEnum.boosterPack,"true");
					buyboosterPack.gameObject.SetActive(false);
				}
				if(item.productId == "com.galvidor.turbospeedracer.propack" && PlayerPrefs.GetString(gameEnum.proPack)!="true")
				{
					MenuPage.TotalCoins +=25000;
					PlayerPrefs.SetInt(gameEnum.TotalCoins,(int)MenuPage.TotalCoins);
					PlayerPrefs.Save();
					MenuPage.TotalCoins =PlayerPrefs.GetInt(gameEnum.TotalCoins);
					PlayerPrefs.SetString(gameEnum.proPack,"true");
					buyproPack.gameObject.SetActive(false);
				}
				if(item.productId == "com.galvidor.turbospeedracer.superpack" && PlayerPrefs.GetString(gameEnum.superPack)!="true")
				{
					MenuPage.TotalCoins +=50000;
					PlayerPrefs.SetInt(gameEnum.TotalCoins,(int)MenuPage.TotalCoins);
					PlayerPrefs.Save();
					MenuPage.TotalCoins =PlayerPrefs.GetInt(gameEnum.TotalCoins);
					PlayerPrefs.SetString(gameEnum.superPack,"true");
					buysuperPack.gameObject.SetActive(false);
				}
				if(item.productId == "com.galvidor.turbospeedracer.megapack" && PlayerPrefs.GetString(gameEnum.megaPack)!="true")
				{
					MenuPage.TotalCoins +=75000;
					PlayerPrefs.SetInt(gameEnum.TotalCoins,(int)MenuPage.TotalCoins);
					PlayerPrefs.Save();
					MenuPage.TotalCoins =PlayerPrefs.GetInt(gameEnum.TotalCoins);
					PlayerPrefs.SetString(gameEnum.megaPack,"true");
					buymegaPack.gameObject.SetActive(false);
				}
				if(item.productId == "com.galvidor.turbospeedracer.ultrapack" && PlayerPrefs.GetString(gameEnum.ultraPack)!="true")
				{
					MenuPage.TotalCoins +=150000;
					PlayerPrefs.SetInt(gameEnum.TotalCoins,(int)MenuPage.TotalCoins);
					PlayerPrefs.Save();
					MenuPage.TotalCoins =PlayerPrefs.GetInt(gameEnum.TotalCoins);
					PlayerPrefs.SetString(gameEnum.ultraPack,"true");
					buyultraPack.gameObject.SetActive(false);
				}
				if(item.productId == "com.galvidor.turbospeedracer.hugepack" && PlayerPrefs.GetString(gameEnum.hugePack)!="true")
				{
					MenuPage.TotalCoins +=100000;
					PlayerPrefs.SetInt(gameEnum.TotalCoins,(int)MenuPage.TotalCoins);
					PlayerPrefs.Save();
					MenuPage.TotalCoins =PlayerPrefs.GetInt(gameEnum.TotalCoins);
					PlayerPrefs.SetString(gameEnum.hugePack,"true");
					buyhugePack.gameObject.SetActive(false);
				}
			}
			checkLocks();
	}
	// Update is called once per frame
	void Update () {

		// Only the frame the primary button goes down counts, so holding it down does not repeat a
		// tap.
		if (Input.GetMouseButtonDown(0))
		{
			loadonclick(Input.mousePosition);
		}
	}
	
	
	/// <summary>
	/// Every button is tested on its own rather than as an else-if chain, so a point inside
	/// overlapping rects triggers each of them.
	/// </summary>
	void loadonclick(Vector2 position) {
		// Back records that the menu is entered from the store and hands the target scene name to
		// Loading before loading the Loading scene.
		if (BackBtn.GetScreenRect().Contains(position)) {
			fromStore=true;
			Loading.levelName = "NewMenu";
			Application.LoadLevel("Loading");	
		}
		//no ads
		if(buyNoads.GetScreenRect().Contains(position))
		{
			// Only starts the purchase flow; nothing is granted here, since the result arrives
			// later in purchaseSucceededEvent or purchaseFailedEvent.
			GoogleIAB.purchaseProduct( "com.galvidor.turbospeedracer.noads","payload that gets stored and returned");
			onTimeclick = true;
		}
		// Each remaining buy button starts the purchase for its own pack id in the same way.
		if(buyminiPack.GetScreenRect().Contains(position))
		{
			GoogleIAB.purchaseProduct( "com.galvidor.turbospeedracer.minipack","payload that gets stored and returned");
			onTimeclick = true;


		}
		if(buyboosterPack.GetScreenRect().Contains(position))
		{
			GoogleIAB.purchaseProduct( "com.galvidor.turbospeedracer.boosterpack","payload that gets stored and returned");
			onTimeclick = true;

		}
		if(buyproPack.GetScreenRect().Contains(position))
		{
			GoogleIAB.purchaseProduct( "com.galvidor.turbospeedracer.propack","payload that gets stored and returned");
			onTimeclick = true;

		}
		if(buysuperPack.GetScreenRect().Contains(position))
		{
			GoogleIAB.purchaseProduct( "com.galvidor.turbospeedracer.superpack","payload that gets stored and returned");
			onTimeclick = true;

		}
		if(buymegaPack.GetScreenRect().Contains(position))
		{
			GoogleIAB.purchaseProduct( "com.galvidor.turbospeedracer.megapack","payload that gets stored and returned");
			onTimeclick = true;

		}
		if(buyultraPack.GetScreenRect().Contains(position))
		{
			GoogleIAB.purchaseProduct( "com.galvidor.turbospeedracer.ultrapack","payload that gets stored and returned");
			onTimeclick = true;

		}
		if(buyhugePack.GetScreenRect().Contains(position))
		{
			GoogleIAB.purchaseProduct( "com.galvidor.turbospeedracer.hugepack","payload that gets stored and returned");
			onTimeclick = true;
		}
	}
}
