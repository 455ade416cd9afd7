/*
 * Runs the main menu scene. Awake sets up the banner and asks for three interstitial ads. Start
 * shows the game-end interstitial when the static isBackToMainMenu is set, starts the background
 * music, may show the rate-us dialog and hooks up the feedback and more buttons. Each frame,
 * Update casts a ray from the mouse and, on a left press, compares the hit object with the
 * settings, steering, tilt, music, exit and play objects. The preference key "steering" holds 0
 * for steering and 1 for tilt, and the static disableButtons is true while the rate-us dialog or
 * the driving-style panel is open.
 */
using UnityEngine;
using System.Collections;

public class MainMenuSceneScript : MonoBehaviour {
	public static bool disableButtons =  false;
	RateUsDialog rateusDialog;
	public Texture2D background_mainMenu;
	public Texture2D mainMenu_logo	;

	public GUISkin skin_mainmenu_music;
	public GUISkin skin_mainmenu_sound;
	public GUISkin skin_mainmenu_play;
	public GUISkin skin_mainmenu_coinshop;
	public GUISkin skin_mainmenu_help;
	public GUISkin skin_mainmenu_more;
	public GUISkin skin_mainmenu_topapps;
	public GUISkin skin_mainmenu_feedback;



	bool trig;
	float time;
	public AudioClip sound_touch;
	public AudioSource mainmenuSource ;
    public Texture2D light1;

    public AudioClip Menubackground;
    public AudioClip soundvocal;
	public GameObject PlayButton;
    public GameObject yesButton;
    public GameObject noButton;
    public GameObject exitDialog;
    GameObject FeedbackButton;
    GameObject MoreButton;
    GameObject TopappsButton;
    GameObject leaderboard;
    public GameObject drivingstyle;
    public GameObject tilt;
    public GameObject steering;
    public GameObject  settings;

    public GameObject MusicButton;
    public Sprite OffImage;
    public Sprite OnImage;
    bool SoundPlay ;
    /// <summary>
    /// Play sets this, and being static it outlives the scene change, so a later Start of this
    /// scene shows the interstitial.
    /// </summary>
    public static bool isBackToMainMenu ;

    bool Exitadd;
    RaycastHit hit;

	/// <summary>
	/// Awake runs before Start, so the game-end interstitial that Start may show has already been
	/// asked for.
	/// </summary>
	void Awake()
    {
        MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
        MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
        MoPubAds.loadAd(MoPubAds._interstitialOnGpExitId);
    }
	
	void OnApplicationQuit(){
	}

	/// <summary>
	/// Writes "levels" 20, "car1" to "car4" 1 and "unlock_all" 1, then saves.
	/// </summary>
	void UnlockAll(){
		
		PlayerPrefs.SetInt ("levels", 20);

		for (int i = 1; i <= 4; i++) {
			PlayerPrefs.SetInt("car"+i ,1);
		}

		PlayerPrefs.SetInt("unlock_all",1);
		PlayerPrefs.Save ();

	}

    void Start()
    {

       

        if (isBackToMainMenu)
        {
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        }

        MoPubAds.showBanner ();
       
        // When the key is missing, GetInt returns 0, so this creates "steering" as 0. A stored 1
        // is written back as it is, so neither check changes an existing choice.
        if (PlayerPrefs.GetInt("steering") == 0)
            PlayerPrefs.SetInt("steering", 0);

        if (PlayerPrefs.GetInt("steering") == 1)
            PlayerPrefs.SetInt("steering", 1);

        mainmenuSource = gameObject.AddComponent<AudioSource>();
		mainmenuSource.clip = Menubackground;
        mainmenuSource.loop = true;
        mainmenuSource.playOnAwake = true;
        mainmenuSource.rolloffMode = AudioRolloffMode.Linear;
		// audio is this GameObject's AudioSource. When the source added above is its only one,
		// this plays the Menubackground loop.
		audio.Play ();

		disableButtons = false;

		Screen.orientation = ScreenOrientation.LandscapeLeft;

		rateusDialog = null;
		rateusDialog = new RateUsDialog();
		rateusDialog.RateUs_Button_Later_OnClick += RateUs_Button_Later_OnClick;
		rateusDialog.RateUs_Button_Sure_OnClick += RateUs_Button_Sure_OnClick; 
		// The dialog shows only when "rateus" is exactly 2, and the count is reset to 0 when it
		// does. The Sure button stores -1, which never equals 2.
		if (PlayerPrefs.GetInt("rateus" ,0)  == 2  &&  PlayerPrefs.GetInt("rateus" ,0)  != -1){
			PlayerPrefs.SetInt("rateus" ,0) ;
			time = Time.time ;
			rateusDialog.Show();
			disableButtons = true;
		}

        // This Save also writes the "steering" value set above.
        PlayerPrefs.SetInt("ads", 1);
        PlayerPrefs.Save();

        // GameObject.Find returns null when no object has that name, so a missing button makes
        // GetComponent throw here.
        GameObject.Find("FeedbackButton").GetComponent<Button>().TouchDown_Click_Event += Feedback_ButtonClick;
        GameObject.Find("MoreButton").GetComponent<Button>().TouchDown_Click_Event += More_ButtonClick;
        FeedbackButton = GameObject.Find("FeedbackButton");
        MoreButton = GameObject.Find("MoreButton");
        TopappsButton = GameObject.Find("TopappsButton");
        leaderboard = GameObject.Find("LeaderBoard");
    }
	public void f1(){
		
		iTween.RotateTo(PlayButton.transform.gameObject, iTween.Hash("rotation",new Vector3(0,0,10),"time" ,2f , "easetype", iTween.EaseType.easeInOutBounce , "looptype" , iTween.LoopType.pingPong));
	}
	
    /// <summary>
    /// The 0.5 second wait in the coroutine lets the click start playing before scene 1 replaces
    /// this one.
    /// </summary>
    void Play_ButtonClick()
    {
		isBackToMainMenu = true ;
		audio.PlayOneShot(sound_touch);
		StartCoroutine("wait");
       
    }
	IEnumerator wait(){
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel(1);
	}

    void Feedback_ButtonClick()
    {
        AGameUtils.SendFeedbackMail();
		 audio.PlayOneShot(sound_touch);
		Play_ButtonClickSound();
    }
	void button_Leaderboard(){
		Play_ButtonClickSound();
	}


	void More_ButtonClick()
    {
		Play_ButtonClickSound();
        AGameUtils.moreAppsLink();
    }
    void Store_ButtonClick()
    {
		Play_ButtonClickSound();
		// Loads scene index 3.
		Application.LoadLevel(3);
    }
    void Topapps_ButtonClick()
    {
		Play_ButtonClickSound();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape shows the exit interstitial together with the exit dialog, and the dialog's yes
        // and no objects are handled below.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            MoPubAds.showAd(MoPubAds._interstitialOnGpExitId);
            exitDialog.SetActive(true);
        }
        // The ray is cast every frame, but the hit is only acted on during a left press.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray,out hit))
        {
            if (Input.GetMouseButtonDown(0)){
                if ((hit.collider).gameObject == settings)
                {
                    drivingstyle.SetActive(true);
                    disableButtons = true;
                }

                
                if ((hit.collider).gameObject == steering)
                {
                    PlayerPrefs.SetInt("steering", 0);
                    disableButtons = false;
                    drivingstyle.SetActive(false);
                }
                
                if ((hit.collider).gameObject == tilt)
                {
                    PlayerPrefs.SetInt("steering", 1);
                    disableButtons = false;
                    drivingstyle.SetActive(false);
                }
                
                // The first press mutes, setting volume to 0, shows OnImage and sets SoundPlay to
                // true. The next press restores volume 1 and OffImage.
                if ((hit.collider).gameObject == MusicButton)
                {
                    if (!SoundPlay)
                    {

                        MusicButton.GetComponent<SpriteRenderer>().sprite = OnImage;
                        // This targets the first AudioSource on this GameObject.
                        transform.GetComponent<AudioSource>().volume = 0.0f;
                        SoundPlay = true;
                    }
                    else
                    {
                        MusicButton.GetComponent<SpriteRenderer>().sprite = OffImage;
                        transform.GetComponent<AudioSource>().volume = 1.0f;
                        SoundPlay = false;
                    }
                }
                
                if ((hit.collider).gameObject == yesButton)
                {

                    Application.Quit();
                    Debug.Log("yes");

                }
                
                if ((hit.collider).gameObject == noButton)
                {
                    exitDialog.SetActive(false);
                }
                

                // Unlike the other checks, the exit object is matched by its name.
                if ((hit.collider).gameObject.name == "Exit")
                {
                    exitDialog.SetActive(true);
                    Debug.Log("exit");
                }


                // Mybutton casts its own ray and needs a Mybutton component to have run Start, or
                // its static instance is null.
                if (Mybutton.HitChecker(PlayButton) )
                    Play_ButtonClick();

            }
        }
     
    }
    void OnGUI()
    {
		if (rateusDialog != null && rateusDialog.isShown) {
			GUI.enabled = false;		
			
		}
		// While the dialog is shown, GUI.enabled ends up true before the dialog draws its own GUI.
		if (rateusDialog != null && rateusDialog.isShown) {
			GUI.enabled = true;
			rateusDialog.OnGUI ();
		}


    }
    void Play_ButtonClickSound()
    {
		audio.PlayOneShot(sound_touch);
    }
	void RateUs_Button_Sure_OnClick()
    {

        // The -1 stops the check in Start from matching for as long as the key keeps this value.
        PlayerPrefs.SetInt("rateus", -1);
        PlayerPrefs.Save();
        rateusDialog.Hide();
        Play_ButtonClickSound();
		disableButtons = false;
    }
	void RateUs_Button_Later_OnClick()
    {
        // Leaves "rateus" alone, since Start has already reset it to 0.
        rateusDialog.Hide();
        Play_ButtonClickSound();
		disableButtons = false;
    }
}
