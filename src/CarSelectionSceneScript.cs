/*
 * Runs the car selection screen. Start fills static price and stat tables and shows the first car.
 * OnGUI draws balances and buttons, steps through the cars array, and opens an unlock dialog that
 * spends saved cash and coins. Ownership is kept in PlayerPrefs keys "car1" to "car3", where 1
 * means owned. enableGUI freezes the main controls while a dialog is open, and the dialog handlers
 * restore it.
 */
using UnityEngine;


public class CarSelectionSceneScript : MonoBehaviour {

	public GUISkin skin_button_buycash;
	public GUISkin skin_button_buycoins;
	public GUISkin skin_button_next;
	public GUISkin skin_button_prev;
	public GUISkin skin_button_back;
	public GUISkin skin_button_play;
	public GUISkin skin_tapToUnlock;
	public Texture2D box_coins;
	public Texture2D box_cash;
	public Texture2D box_specs;
	public Texture2D bar_steering;
	public Texture2D bar_engine;
	public Texture2D bar_steering_back;
	public Texture2D bar_engine_back;
	public Texture2D texture_lockedStrip;
	public Texture2D texture_lock;
	public Texture2D texture_carselect;
	public Texture2D texture_background;
	public GameObject[] cars;

		/// <summary>
		/// These static tables are indexed by car position and shared with checkCarUnlock. They
		/// stay null until Start assigns them, so this scene's Start must run before checkCarUnlock
		/// is called.
		/// </summary>
		public static int[] cashValues;
		public static int[] coinValues;
		public static int[] carScoreValues;
		public static int[] carSteerValues;
		public static int[] carEngineValues;
		public static int[] steerValues;
		public static int[] engineValues;
		public static int[] isFourWheelDrive;
		
		private int currentIndex;
		private int previousIndex;
		private float oldSteerValue;
		private float oldEngineValue;

	#region CarUnlockTest

		/// <summary>
		/// Walks index 2 and then index 1, so index 0 is never chosen, and picks the first car that
		/// the given cash and coins can buy and that is still locked. On a match, the car's price
		/// and stats are saved under checkCarUnlock_* keys and "bus" plus the car number is
		/// returned. Example: 40000 cash and 0 coins skip index 2, which needs 70000 cash and 1200
		/// coins, and return "bus2" if "car2" is still 0.
		/// </summary>
		public static string checkCarUnlock(int cash, int coins){
		
			string carName = string.Empty;
			
			// Clears the previous result first, so a call that finds nothing leaves no earlier car
			// behind.
			PlayerPrefs.SetString("checkCarUnlock_Name", string.Empty);
			PlayerPrefs.SetInt("checkCarUnlock_Cash", 0);
			PlayerPrefs.SetString("checkCarUnlock_Coins", string.Empty);

			for (int i = 2; i >0; i--) {
				if( cash >= cashValues[i] && coins >= coinValues[i])
					{
						// A missing key reads as 0, so a car that was never unlocked counts as
						// locked.
						if(PlayerPrefs.GetInt("car"+ (i+1))<1)
						{
							carName = "bus"+(i+1);
							
							// basic part for getting unlock car
							PlayerPrefs.SetString("checkCarUnlock_Name",carName);
							PlayerPrefs.SetInt("checkCarUnlock_Cash",cashValues[i]);
							PlayerPrefs.SetInt("checkCarUnlock_Coins",coinValues[i]);
							
							
							// car id is i + 1;
							PlayerPrefs.SetInt("checkCarUnlock_car",i+1);
							
							//now this lock car is as new car which will set as a selected car 	
							PlayerPrefs.SetString("checkCarUnlock_selected_car",carName);
							
							PlayerPrefs.SetInt("checkCarUnlock_steer",steerValues[i]);
							PlayerPrefs.SetInt("checkCarUnlock_engine",engineValues[i]);
							PlayerPrefs.SetInt("checkCarUnlock_carscore",carScoreValues[i]);
							PlayerPrefs.SetInt("checkCarUnlock_fourwheeldrive",isFourWheelDrive[i]);
							
							PlayerPrefs.Save();

							// Because the loop counts down, the first match is the most expensive
							// affordable car.
							break;
						}
					}
				}

			PlayerPrefs.Save();

			return carName;
		}

	#endregion

	void Start () {

		// The dialogs are created first so that OnGUI can read their isShown flags from its first
		// frame.
		InitializeDialogs();

		Screen.orientation = ScreenOrientation.LandscapeLeft;
		oldSteerValue = oldEngineValue = 0f;
		// The first car is always owned, so the default selection never opens the unlock dialog.
		PlayerPrefs.SetInt("car1",1);
		PlayerPrefs.Save ();

		isCurrentCarLocked = false;
		//disable all cars
		for (int i = 0; i < cars.Length; i++) {
			cars[i].SetActive(false);
		}
		// Only one car is visible at a time; the next and previous buttons swap which one is
		// active.
		cars[0].SetActive (true);
		currentIndex = previousIndex = 0;

		// Defining Cash Values for all Cars
		int carCounts = 3;
		cashValues = new int[carCounts];
		coinValues = new int[carCounts];
		carScoreValues = new int[carCounts];
		steerValues = new int[carCounts];
		engineValues = new int [carCounts];
		carSteerValues = new int [carCounts];
		carEngineValues = new int [carCounts];
		// Balances are cached here and written back only when an unlock succeeds.
		totalCash = PlayerPrefs.GetInt("cash");
		totalCoins = PlayerPrefs.GetInt("coins");

		cashValues[0] = 0;cashValues[1] = 31000;cashValues[2] = 70000;

		coinValues[0] = 0; coinValues[1] = 0; coinValues[2] = 1200;

		steerValues [0] = 20;
		steerValues [1] = 23;
		steerValues [2] = 28;

		engineValues [0] = 22;
		engineValues [1] = 33;
		engineValues [2] = 33;
		
		carScoreValues [0] = 250;
		carScoreValues [1] = 500;
		carScoreValues [2] = 1000;
		
		carSteerValues [0] = 20;
		carSteerValues [1] = 30;
		carSteerValues [2] = 35;
		
		carEngineValues [0] = 20;
		carEngineValues [1] = 30;
		carEngineValues [2] = 35;

		// 1 marks four-wheel drive and 0 marks two-wheel drive; the value is copied as it is into
		// the "fourwheeldrive" key.
		isFourWheelDrive = new int[]{0, 0, 0,1};

		skin_button_play.label.fontSize = (int)Utils.getY(22);
		skin_button_play.label.fontStyle = FontStyle.Normal;
		skin_button_back.label.fontSize = (int)Utils.getY(22);
		skin_button_back.label.fontStyle = FontStyle.Normal;
		enableGUI = true;
		texture_loading2.SetActive (false);
	}

		#region DialogBox

		NoCoinsDialog noCoinsDialog;
		NotEnoughCashDialog notEnoughCashDialog;
		NotEnoughCoinsDialog notEnoughCoinsDialog;
		UnlockCarDialog unlockCarDialog;
		
		private int dialogIndex;
		private int totalCoins;
		private int totalCash;
		private bool isCurrentCarLocked;
		private bool enableGUI;
		
		
		private void InitializeDialogs(){
			noCoinsDialog = new NoCoinsDialog();
			noCoinsDialog.NoCoins_Button_Later_OnClick += NoCoins_Button_Later_OnClick;
			noCoinsDialog.NoCoins_Button_Morecoins_OnClick+= NoCoins_Button_Morecoins_OnClick;
			
			notEnoughCashDialog = new NotEnoughCashDialog();
			notEnoughCashDialog.NoCash_Button_Ok_OnClick += NoCash_Button_Ok_OnClick;
			
			notEnoughCoinsDialog = new NotEnoughCoinsDialog();
			
			unlockCarDialog = new UnlockCarDialog();
			unlockCarDialog.UnlockCar_Yes_OnClick+= UnlockCar_Yes_OnClick;
			unlockCarDialog.UnlockCar_No_OnClick+= UnlockCar_No_OnClick;
		}
		
		private void NoCoins_Button_Morecoins_OnClick(){
			Play_ButtonClickSound();
			enableGUI = true;
			texture_loading.SetActive(true);
			Application.LoadLevel(3);
		}
		
		private void NoCoins_Button_Later_OnClick(){
			Play_ButtonClickSound();
			noCoinsDialog.Hide();
			enableGUI = true;
		}
		
		private void NoCash_Button_Ok_OnClick(){
			Play_ButtonClickSound();
			notEnoughCashDialog.Hide();
			enableGUI = true;
		}
		
		/// <summary>
		/// Checks both balances against the current car's price again before spending them. On
		/// success, the car is marked owned and the price is deducted. The new balances are saved,
		/// clamped at zero. Example: 80000 cash and 1500 coins buying index 2 leave 10000 and 300.
		/// When a balance is short, the cash dialog is shown if cash is lacking, otherwise the coin
		/// dialog. enableGUI stays false until that dialog's button handler restores it.
		/// </summary>
		private void UnlockCar_Yes_OnClick(){
			Play_ButtonClickSound();
				if (totalCash >= cashValues[currentIndex] && totalCoins >= coinValues[currentIndex]) {
					PlayerPrefs.SetInt("car" + (currentIndex + 1), 1);
					isCurrentCarLocked = false;
					unlockCarDialog.Hide();
					enableGUI = true;
					totalCash -= cashValues[currentIndex];
					totalCoins -= coinValues[currentIndex];
					PlayerPrefs.SetInt ("cash",totalCash<0?0:totalCash);
					PlayerPrefs.SetInt("coins",totalCoins<0?0:totalCoins);
					PlayerPrefs.Save ();
				} else {
					unlockCarDialog.Hide();
					if(totalCash < cashValues[currentIndex]){
						notEnoughCashDialog.Show();
					} else {
						noCoinsDialog.Show();
					}
				}
		}
		
		private void UnlockCar_No_OnClick(){
			Play_ButtonClickSound();
			unlockCarDialog.Hide();
			enableGUI = true;
		}

		#endregion

	/// <summary>
	/// Escape returns to build scene 1, the same scene the back button loads.
	/// </summary>
	private void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			
			texture_loading.SetActive(true);
			Application.LoadLevel(1);
		}
	}

	private void OnGUI()
	{

		// Once texture_loading2 is active after play is pressed, this screen stops drawing. The
		// first such frame only sets hasNewLevelLoaded.
		if (texture_loading2.activeSelf && !hasNewLevelLoaded) {
			hasNewLevelLoaded = true;
		}
		else if(!texture_loading2.activeSelf)
		{

		// Disables every main-screen control while a dialog is open. The dialog block at the end
		// turns GUI back on for the dialog's own buttons only.
		GUI.enabled = enableGUI;
		GUI.DrawTexture (new Rect (Screen.width - Utils.getX (box_cash.width), Utils.getY (60), Utils.getX (box_cash.width), Utils.getY (box_cash.height)), box_cash);
		GUI.DrawTexture (new Rect (Screen.width -Utils.getX ( box_cash.width+590  ), Utils.getY (60), Utils.getX (box_cash.width), Utils.getY (box_cash.height)), box_cash);
			
		GUI.DrawTexture (new Rect (Utils.getX (60), Utils.getY (415), Utils.getX (bar_steering_back.width-2), Utils.getY (bar_steering_back.height)), bar_steering_back);
		GUI.DrawTexture (new Rect (Utils.getX (60), Utils.getY (350), Utils.getX (bar_engine_back.width-2), Utils.getY (bar_engine_back.height)), bar_engine_back);
		
		// The next button is hidden on the last car and the previous button on the first, which
		// keeps currentIndex inside the cars array.
		if (currentIndex != cars.Length-1) {
			GUI.skin = skin_button_next;
			if(GUI.Button (new Rect (Utils.getX(720), Utils.getY (270), Utils.getX(skin_button_next.button.normal.background.width), Utils.getY(skin_button_next.button.normal.background.height)), string.Empty))
			{	
				Play_ButtonClickSound();
				// Stores the outgoing car's ratings as a percentage of the scaled steering-bar
				// width; a rating of 30 gives 30 percent of that width.
				oldSteerValue = carSteerValues[currentIndex]*Utils.getX(bar_steering.width)/100;
				oldEngineValue = carEngineValues[currentIndex]*Utils.getX(bar_steering.width)/100;
				
				previousIndex = currentIndex;
				currentIndex++;
				cars[currentIndex].SetActive (true);
				cars[previousIndex].SetActive(false);
				isCurrentCarLocked = false;
				// The key uses the one-based car number, so index 1 reads "car2". An absent key
				// defaults to 0, which means locked.
				if (PlayerPrefs.GetInt ("car" + (currentIndex+1), 0) == 0) {
					isCurrentCarLocked = true;
				}
			}
		}
		
		if (currentIndex != 0) {
			GUI.skin = skin_button_prev;
			if(GUI.Button (new Rect (Utils.getX(200), Utils.getY (270), Utils.getX(skin_button_prev.button.normal.background.width), Utils.getY(skin_button_prev.button.normal.background.height)), string.Empty)){	
				Play_ButtonClickSound();
				
				oldSteerValue = carSteerValues[currentIndex]*Utils.getX(bar_steering.width)/100;
				oldEngineValue = carEngineValues[currentIndex]*Utils.getX(bar_steering.width)/100;
				
				previousIndex = currentIndex;
				currentIndex--;
				cars[currentIndex].SetActive (true);	
				cars[previousIndex].SetActive(false);
				isCurrentCarLocked = false;
				if (PlayerPrefs.GetInt ("car" + (currentIndex+1), 0) == 0) {
					isCurrentCarLocked = true;
				}
			}
		}
		
		
		GUI.skin = skin_button_back;
		if(GUI.Button (new Rect (Utils.getX(270), Screen.height - Utils.getY(110), Utils.getX(skin_button_back.button.normal.background.width), Utils.getY(skin_button_back.button.normal.background.height)), string.Empty)){
			Play_ButtonClickSound();
			Application.LoadLevel(1);
		}
		
		GUI.skin = skin_button_play;
		if(GUI.Button (new Rect (Screen.width - Utils.getX(180), Screen.height - Utils.getY(110), Utils.getX(skin_button_play.button.normal.background.width), Utils.getY(skin_button_play.button.normal.background.height)), string.Empty)){
			Play_ButtonClickSound();
			// A locked car opens the unlock dialog instead of starting the game, and the main
			// controls stay frozen until a dialog button is pressed.
			if ( isCurrentCarLocked) {	
				enableGUI = false;
				unlockCarDialog.Show();
			} else {
				// The car is stored by its GameObject name, and its index is stored under
				// "trailer", alongside the stats the level reads.
				PlayerPrefs.SetString("selected_car",cars[currentIndex].name);
				PlayerPrefs.SetInt("trailer",currentIndex);
				PlayerPrefs.SetInt("steer",steerValues[currentIndex]);
				PlayerPrefs.SetInt("engine",engineValues[currentIndex]);
				PlayerPrefs.SetInt("carscore",carScoreValues[currentIndex]);
				PlayerPrefs.SetInt("fourwheeldrive",isFourWheelDrive[currentIndex]);
                PlayerPrefs.Save();
				texture_loading2.SetActive(true);
				// Loads the build index saved under "level"; that reads 0 if the key was never
				// set.
				Application.LoadLevel(PlayerPrefs.GetInt("level"));
			}
		}
		
		GUI.skin = skin_button_play;
		GUI.Label(new Rect(Screen.width - Utils.getX(125), Utils.getY(60),Utils.getX(220), Utils.getY(200)),totalCash+"");
		
		GUI.skin = skin_button_back;
		skin_button_back.label.fontStyle = FontStyle.Bold;
		GUI.Label (new Rect (Utils.getX(70), Utils.getY(60), Utils.getX(85), Utils.getY(150)), (" " +cashValues[currentIndex]));

		// Only the first shown dialog, in this order, is drawn each frame.
		if (noCoinsDialog.isShown) {
			GUI.enabled = true;
			noCoinsDialog.OnGUI();
		} else if(notEnoughCashDialog.isShown){
			GUI.enabled = true;
			notEnoughCashDialog.OnGUI();
		} else if(notEnoughCoinsDialog.isShown){
			GUI.enabled = true;
			notEnoughCoinsDialog.OnGUI();
		}else if(unlockCarDialog.isShown){
			GUI.enabled = true;
			unlockCarDialog.OnGUI();
		}


	}
	}
	#region UILog
	/// <summary>
	/// PlayOneShot plays the tap clip on this object's AudioSource without cutting off other clips.
	/// </summary>
	void Play_ButtonClickSound()
	{
		audio.PlayOneShot (sound_touch);
	}
	#endregion

	#region Loading screens and sounds
		private Timer time;
		private bool hasNewLevelLoaded = false;
		public GameObject texture_loading;
		public GameObject texture_loading2;
		public AudioClip sound_touch;
		public AudioClip sound_carselect;
		public GameObject Loading;
	#endregion

}
