/*
 * Runs one level by counting objects tagged "Targets" each frame and scheduling GameWon once
 * enough are gone, while animals call SoundAfterFire and GameLost. Win, loss and pause each stop
 * the audio, swap MainGui for a result panel, show a loaded interstitial and freeze time; GameWon
 * also pays 100 cash and unlocks the next level. Restart, home and next show the loading panel and
 * a banner, then after 5 seconds destroy the banner and load a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.Analytics;
using Firebase.Analytics;

public class restart : MonoBehaviour
{
    //------------------AdMob Variable--------------------
    private BannerView bannerView;
    public InterstitialAd interstitial;
    //------------------------------------


	// world index to know the current level number
	public string currentLevel;
	public int worldIndex;
	public int levelIndex;
	public int TargetCount;
	public GameObject[] targets;
	public bool gamecomplete;
	public AudioSource firesound;
	public AudioSource bgmusic;
	public Text TargetsText;
	//--------------------GUI Panel Variables------------------------
	public GameObject MainGui;
    public GameObject PausePanel;
    public GameObject LostPanel;
    public GameObject WinPanel;
    public GameObject Loading;
	/// <summary>
	/// Targets still to hit before the win; each destroyed target lowers it by one.
	/// </summary>
	public int TargetCounter = 1;

    void Start()
    {
		currentLevel = Application.loadedLevelName;
        RequestInterstitial();
		targets = GameObject.FindGameObjectsWithTag("Targets");
		TargetCount = targets.Length;
		gamecomplete = false;
        Loading.SetActive(false);
        FirebaseAnalytics.LogEvent("Level Name " + Application.loadedLevelName);
    }
    void Update()
    {
		targets = GameObject.FindGameObjectsWithTag("Targets");
		// Counts targets destroyed since the last frame: with TargetCount 3 and 2 found now,
		// targethit is 1 and a TargetCounter of 1 drops to 0.
		int targethit = TargetCount - targets.Length;
		TargetCounter = TargetCounter - targethit;
		TargetCount = targets.Length;
		// gamecomplete keeps GameWon from being scheduled again on later frames.
		if(TargetCounter <= 0 && !gamecomplete){
			print("Game Complete");
			gamecomplete = true;
			Invoke("GameWon", 3);
		}
		TargetsText.text = "Targets:"+ TargetCounter.ToString();
	}
	public void GameLost()
	{
        firesound.Stop();
        bgmusic.Stop();
        MainGui.SetActive(false);
        LostPanel.SetActive(true);
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        // With timeScale 0, pending Invoke calls and time-based motion halt until a button sets it
        // back to 1.
        Time.timeScale = 0;
	}
	public void GameWon()
    {
        // Pays 100 into the shared "cash" value before the panels change.
        int temp = PlayerPrefs.GetInt("cash");
        temp+=100;
        PlayerPrefs.SetInt("cash", temp);
        firesound.Stop();
        bgmusic.Stop();
        MainGui.SetActive(false);
        WinPanel.SetActive(true);
		UnlockLevels();
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        Time.timeScale = 0;
    }
    public void GamePause()
    {
        firesound.Stop();
        bgmusic.Stop();
        MainGui.SetActive(false);
        PausePanel.SetActive(true);
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        Time.timeScale = 0;
    }
    public void OnRestart()
    {
        Loading.SetActive(true);
        Time.timeScale = 1;
        // Invoke counts scaled time, which is why timeScale is set to 1 before the delay starts.
        Invoke("OnRestartInvoke", 5);
        RequestBanner();
    }

    public void OnRestartInvoke()
    {
        bannerView.Destroy();
        SceneManager.LoadScene(Application.loadedLevel);
    }
    public void OnHome()
    {
        Loading.SetActive(true);
        Time.timeScale = 1;
        RequestBanner();
        Invoke("OnHomeInvoke", 5);
    }
    public void OnHomeInvoke()
    {
        bannerView.Destroy();
        Application.LoadLevel(0);
    }
    public void OnResume()
    {
        firesound.Play();
        bgmusic.Play();
        Time.timeScale = 1;
        MainGui.SetActive(true);
        PausePanel.SetActive(false);
    }
    public void SoundAfterFire()
    {
        firesound.Play();
    }
    public void next()
    {
        Loading.SetActive(true);
        RequestBanner();
        Invoke("nextInvoke", 5);
        Time.timeScale = 1;
    }
    public void nextInvoke()
    {
        // "PlayLevel" holds the level as "world.level". For example, "1.3" gives 1.4 and "1.9"
        // gives 1.10, which loads scene "Level1.10".
        string playlevel = PlayerPrefs.GetString("PlayLevel");
        string[] level = playlevel.Split('.');
        // int.Parse throws if the part after the dot is not a number, and Split gives no level[1]
        // when the value has no dot.
        int nextLevel = int.Parse(level[1]) + 1;
        string levelName = level[0] + "." + nextLevel;
        PlayerPrefs.SetString("PlayLevel", levelName);

        print(PlayerPrefs.GetString("PlayLevel"));
        Application.LoadLevel("Level"+levelName);
        bannerView.Destroy();
        Time.timeScale = 1;
    }
    public void rateus()
    {
        Application.OpenURL("https://store.example/apps/dev?id=example-developer");
    }

	/// <summary>
	/// Each call makes a new BannerView and replaces the field; the Invoke handlers destroy the one
	/// made last.
	/// </summary>
	void RequestBanner()
    {
        //--------------- AdMob--------------//
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        // Create a medium rectangle banner at the top right of the screen.
        bannerView = new BannerView(adUnitId, AdSize.MediumRectangle, AdPosition.TopRight);

        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
        bannerView.Show();
    }
    //InterstitialAd
    void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);
        // Load the interstitial with the request.
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

	/// <summary>
	/// A currentLevel of "Level1.5" matches at i 0, j 5 and sets key "Level1:6" to 1, the same key
	/// format that LockLevel seeds with 0. Because j stops at levels - 1, only levels 1 to 38
	/// unlock a successor.
	/// </summary>
	public void UnlockLevels(){
		//unlock
		for (int i = 0; i < LockLevel.worlds; i++) {
			for (int j = 1; j < LockLevel.levels; j++) {
				if(currentLevel =="Level"+ (i+1).ToString()+"."+j.ToString()){
					
					worldIndex = i+1;
					levelIndex = j+1;
					PlayerPrefs.SetInt("Level" + worldIndex.ToString() + ":" + levelIndex.ToString(), 1);


				}
			}
		}
	}
}
