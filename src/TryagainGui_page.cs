/*
 * Drives the end-of-race results screen. Start publishes this instance through the static mee,
 * sizes the GUITextures relative to the screen and finds the remaining buttons. Update waits until
 * the camera controller reports it has stopped, then once fills the result texts, adds the race
 * bonuses to MenuPage.TotalCoins and saves the total. After that, each tap goes to loadonclick,
 * which routes to the next scene through the loading scene or reacts to the other buttons.
 */
using UnityEngine;

public class TryagainGui_page : MonoBehaviour {
	public GUITexture moregamesGui;
	public GUITexture ContinueGui;
	public GUITexture BackGui;
	public GUIText LevelScore ;
	public GUIText TotalDistanceText ;
	public GUIText ScoreeText ;
	public GUIText OvertakesText ;
	public GUIText TimeBonusText ;
	public GUITexture TryTitle ;
	public GUITexture TryFooter;
	public GUITexture yourScore;
	public GUITexture HomeGui;
	public GUITexture TryGui;
	public GUITexture MoreGui;
	GUITexture fbBtns;
	GUITexture AchiGui;
	GUITexture leadrGui;

	/// <summary>
	/// Static handle to the live instance, set in Start.
	/// </summary>
	public static TryagainGui_page mee = null;
	GameObject Playareacontrols;
	public static bool fromfail;
	/// <summary>
	/// Guards the payout in Update so coins are added and saved only once per screen.
	/// </summary>
	bool runonce = true;
	GUITexture UpgradeNow;
	public static bool showupgradefromtry;
	// Use this for initialization
	void Start () {

		mee = this;
		runonce = true;
		fromfail=true;
		fbBtns  = GUIItils.FindAndFit("facebooks");
		
		showupgradefromtry = false;
		Playareacontrols = GameObject.Find("NewPlayareabtns");

		// Sizes use integer division of the screen size; for example, a 720-pixel-high screen
		// gives a y offset of 720/200 = 3.
		TryTitle.pixelInset = new Rect(0,Screen.height/200,Screen.width,Screen.height/8);
		TryFooter.pixelInset = new Rect(0,Screen.height/200,Screen.width,Screen.height/6);
		yourScore.pixelInset = new Rect(0,Screen.height/200,Screen.width/1.5f,Screen.height/1.5f);
		// Width and height both come from Screen.width/15, so these buttons stay square, for
		// example 85 by 85 on a 1280-wide screen.
		HomeGui.pixelInset = new Rect(0,Screen.height/180,Screen.width/15,Screen.width/15);
		TryGui.pixelInset = new Rect(0,Screen.height/150,Screen.width/15,Screen.width/15);
		
		MoreGui.pixelInset = new Rect(0,Screen.height/200,Screen.width/15,Screen.width/15);
		UpgradeNow = GUIItils.FindAndFit("upragdebtn");
		AchiGui= GUIItils.FindAndFit("AchivGui");
		leadrGui = GUIItils.FindAndFit("LeadrBoardGUI");
Invoke("addDelayLCompl",1);
		Invoke("delaySubmitScore",0.5f);
		
		GameObject.Find("DistanceText").GetComponent<AudioSource>().Play();
	}
	
	void calladd()
	{


		
	}
	
	void addDelayLCompl()
	{


	
	}

	void delaySubmitScore()
	{
	}
	void loadonclick(Vector2 position) {
		fromfail=true;
		if(ContinueGui.GetScreenRect().Contains(position)) {
			Loading.loadNow = false;
			Loading.levelName = "MainGame";
			Application.LoadLevel("loading");

		}
		if(moregamesGui.GetScreenRect().Contains(position)) {
			// Appends the current newgamename to oldgames with an underscore separator, then
			// resets newgamename to "newgms".
			PlayerPrefs.SetString("oldgames",PlayerPrefs.GetString("oldgames")+"_"+PlayerPrefs.GetString("newgamename"));
			PlayerPrefs.SetString("newgamename","newgms");
			IntegerAdsManager.Instance.ShowMoreGames();
			print ("moregamesGui");
		}
		if(BackGui.GetScreenRect().Contains(position)) {
			Loading.loadNow = false;
			Loading.levelName = "NewMenu";
			Application.LoadLevel("loading");	
			print ("tryMeny");
		}
		if(UpgradeNow.GetScreenRect().Contains(position)) {
			// The flag is static, so it survives the change to the NewMenu scene.
			showupgradefromtry = true;
			Loading.loadNow = false;
			Loading.levelName = "NewMenu";
			Application.LoadLevel("loading");	
			Invoke("calladd",2.2f);

		}
		if(fbBtns.GetScreenRect().Contains(position)) {
			print("fbBtns");
		}
		if(AchiGui.GetScreenRect().Contains(position)) {
			print("AchiGui");
		}
		if(leadrGui.GetScreenRect().Contains(position)) {
			print("leadrGui");
		}
		
	}
	// Update is called once per frame
	void Update () {
		
		if(camfollow.mee.stopthiscamera && runonce) {
			Playareacontrols.SetActive(false);
			ScoreeText.fontSize = Screen.width/30;
			ScoreeText.pixelOffset = new Vector2(Screen.width/1.8f,Screen.height/1.8f);
			ScoreeText.text = "Coins Earned       : "+carControlls.mee.levelScore+ " $  "  ;
			
			TotalDistanceText.fontSize = Screen.width/30;
			TotalDistanceText.pixelOffset = new Vector2(Screen.width/1.8f,Screen.height/2.1f);
			TotalDistanceText.text = "Total Distance   : "+carControlls.mee.LevelDistance+" km  ";
			
			OvertakesText.fontSize = Screen.width/35;
			OvertakesText.pixelOffset = new Vector2(Screen.width/1.8f,Screen.height/2.5f);
			OvertakesText.text = "Close OverTakes      : " +carControlls.mee.CloseOverTakes ;
			
			TimeBonusText.fontSize = Screen.width/35;
			TimeBonusText.pixelOffset = new Vector2(Screen.width/1.8f,Screen.height/3);
			TimeBonusText.text = "Time Bonus               : "+(10*(camfollow.displayMinutes*60+camfollow.displaySeconds) )+ " $" ;
			
			
			
			// Example: 3 km, 4 close overtakes, 1:30 on the clock and a level score of 200 add 30
			// + 200 + 900 + 200 = 1330 coins.
			float distanceBonus = carControlls.mee.LevelDistance*10;
			float overtakeBonus = carControlls.mee.CloseOverTakes*50;
			float timeBonus = 10* (camfollow.displayMinutes*60+camfollow.displaySeconds);
			MenuPage.TotalCoins += distanceBonus + overtakeBonus + timeBonus+carControlls.mee.levelScore;
			LevelScore.text = MenuPage.TotalCoins+"";
			// The total is truncated to an int when saved, so fractional coins from the distance
			// bonus are dropped.
			PlayerPrefs.SetInt(gameEnum.TotalCoins,(int)MenuPage.TotalCoins);
			PlayerPrefs.Save();
			
			
			runonce =false;
		}
		
		
		
		
		if (Input.GetMouseButtonDown(0))
		{
			loadonclick(Input.mousePosition);
		}
	}
}
