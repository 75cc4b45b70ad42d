/*
 * Runs a timed level: each frame it reads a "Boar" count from PlayerPrefs and counts timeLeft
 * down. It schedules GameWon when the count is high enough or calls GameLost when time runs out,
 * and gamecomplete lets only the first of these happen. The result, pause and resume handlers
 * match restart's, except that time is frozen before the interstitial is shown and scene changes
 * wait 7 seconds. FireDetectionRun animals call SoundAfterFire.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.Analytics;
using Firebase.Analytics;

public class restart1 : MonoBehaviour
{
    //------------------AdMob Variable--------------------
    private BannerView bannerView;
    public InterstitialAd interstitial;
    //------------------------------------

    public string currentLevel;
    public int worldIndex;
    public int levelIndex;
    /// <summary>
    /// Seconds left, set in the Inspector; Update subtracts deltaTime each frame.
    /// </summary>
    public float timeLeft;
    /// <summary>
    /// The count the level needs; Update compares it with the "Boar" value and never decrements it.
    /// </summary>
    public int TargetCounter;
    public int TargetCount;
    public GameObject[] targets;
    public bool gamecomplete;
    public AudioSource firesound;
    public AudioSource bgmusic;

    public Text TargetsText;
    public Text TimerText;
    //--------------------GUI Panel Variables------------------------
    public GameObject MainGui;
    public GameObject PausePanel;
    public GameObject LostPanel;
    public GameObject WinPanel;
    public GameObject Loading;

    void Start()
    {
        currentLevel = Application.loadedLevelName;
        RequestInterstitial();
        targets = GameObject.FindGameObjectsWithTag("Targets");
        TargetCount = targets.Length;
        gamecomplete = false;
        Loading.SetActive(false);
        FirebaseAnalytics.LogEvent("Level Name " + Application.loadedLevelName);

        // Clearing "Boar" makes every level start from a stored count of 0.
        PlayerPrefs.DeleteKey("Boar");

    }
    void Update()
    {

        int Boar = PlayerPrefs.GetInt("Boar");
        // The win test uses the stored value minus one: with TargetCounter 3, a stored 4 gives
        // Boar 3 and schedules GameWon. After Start's delete the key reads 0, so Boar is -1.
        Boar--;
        if (Boar >= TargetCounter && !gamecomplete)
        {
            print("Game Complete");
            gamecomplete = true;
            Invoke("GameWon", 3);
        }
        timeLeft = timeLeft - Time.deltaTime;
        // Because gamecomplete is shared, a win scheduled just before the timer ends still blocks
        // GameLost, and a loss blocks a later win.
        if ((timeLeft < 0) && !gamecomplete)
        {
            gamecomplete = true;
            GameLost();
            print("Game lOAS");
        }

        // Shows the needed count against the current one, for example "3/1".
        TargetsText.text = "" + TargetCounter + "/" + Boar;
        // Floor shows whole seconds, so 4.7 displays as 4.
        TimerText.text = Mathf.Floor(timeLeft).ToString();

    }
    public void GameLost()
    {
        firesound.Stop();
        bgmusic.Stop();
        MainGui.SetActive(false);
        LostPanel.SetActive(true);
        Time.timeScale = 0;
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
    public void GameWon()
    {
        int temp = PlayerPrefs.GetInt("cash");
        temp += 100;
        PlayerPrefs.SetInt("cash", temp);
        firesound.Stop();
        bgmusic.Stop();
        MainGui.SetActive(false);
        WinPanel.SetActive(true);
        UnlockLevels();
        Time.timeScale = 0;
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
    public void GamePause()
    {
        firesound.Stop();
        bgmusic.Stop();
        MainGui.SetActive(false);
        PausePanel.SetActive(true);
        Time.timeScale = 0;
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
    public void OnRestart()
    {
        Loading.SetActive(true);
        // Invoke runs on scaled time; timeScale is reset to 1 later in this same call, before any
        // frame passes, so the 7-second delay still counts down.
        Invoke("OnRestartInvoke", 7);
        RequestBanner();
        Time.timeScale = 1;
    }

    public void OnRestartInvoke()
    {
        // LoadScene finishes at the end of the frame, so the banner Destroy after it still runs in
        // this scene.
        SceneManager.LoadScene(Application.loadedLevel);
        bannerView.Destroy();

    }
    public void OnHome()
    {
        Loading.SetActive(true);
        Time.timeScale = 1;
        Invoke("OnHomeInvoke", 7);
        RequestBanner();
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
        Invoke("nextInvoke", 7);
        Time.timeScale = 1;
    }
    public void nextInvoke()
    {
       string playlevel = PlayerPrefs.GetString("PlayLevel");
       // For example, "1.3" becomes 1.4 and "1.9" becomes 1.10, which loads scene "Level1.10" and
       // stores "1.10".
       string[] level = playlevel.Split('.');
       // Throws if PlayLevel has no dot or its level part is not a number.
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
	/// Replaces bannerView on each call; the delayed handlers destroy the latest one.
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
	/// Uses the same mapping as restart.UnlockLevels: "Level1.12" sets "Level1:13" to 1.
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
