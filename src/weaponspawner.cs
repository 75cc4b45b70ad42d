/*
 * Runs the weapon shop: one of the selectableRims objects is shown at a time with its name and
 * price. The player pages through them with wrap-around, buys with the "cash" value, and picks an
 * owned one to play. Ownership lives in _lock, stored in PlayerPrefs under "gundata" as a Base64
 * BinaryFormatter string that Start reads back through BoolArrayBinder and BuyCar rewrites.
 * Choosing saves the index as "gun", which spawnweapon uses to instantiate that weapon in the
 * level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization.Formatters.Binary;
using GoogleMobileAds.Api;
using UnityEngine.Analytics;
using Firebase.Analytics;

public class weaponspawner : MonoBehaviour {
	
    /// <summary>
    /// True means owned. It is indexed by selectedRimsIndex like prices and names, so all three
    /// need at least as many entries as selectableRims.
    /// </summary>
    public bool[] _lock = new bool[8];
    public int[] prices = new int[8];
    public string[] names = new string[8];
    
    public GameObject[] selectableRims;

    public Text price;
   public Text cash;
    public Text name;
    public int Cash;

    public int coins = 500;

    public int selectedRimsIndex;

    public GameObject right;
    public GameObject left;
    public GameObject select;
    public GameObject buy;
    public GameObject popup;
    private InterstitialAd interstitial;
    private BannerView bannerView;

    void Start ()
    {
        RequestInterstitial();
        RequestBanner();

		Cash = PlayerPrefs.GetInt ("cash");
        cash.text = "" + Cash;
        selectedRimsIndex = 0;
        UpdateButtons(selectedRimsIndex);
        Spawn();

        string serializedData = PlayerPrefs.GetString("gundata");
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Binder = new BoolArrayBinder();
        // Replaces the field's initial array with the saved one; with a binder that accepts only
        // bool and bool[], other saved types throw.
        _lock = formatter.DeserializeFromString<bool[]>(serializedData);

    }

    public void UpdateButtons(int index)
    {
        Cash = PlayerPrefs.GetInt ("cash");
        cash.text = "" + Cash;

        if (_lock[index])
        {
            select.SetActive(true);
            buy.SetActive(false);
            // An owned item's price is set to 0, so Spawn then shows 0 for it.
            prices[index] = 0;
        }

        if (!_lock[index])
        {
            buy.SetActive(true);
            select.SetActive(false);
        }
		
		  

    }


    public void nextVehicle(int index)
    {
        popup.SetActive(false);

        // Advancing from the last index wraps to 0; with 8 items and a step of 1, 6 gives 7 and 7
        // goes to 0.
        if (selectedRimsIndex < (selectableRims.Length -1)) {
            selectedRimsIndex += index;
            UpdateButtons(selectedRimsIndex);
            Spawn();
        } else {
            selectedRimsIndex = 0;
            UpdateButtons(selectedRimsIndex);
            Spawn();
        }
    }

    public void PrevVehicle(int index)
    {
        popup.SetActive(false);

        // Going back from 0 wraps to the last index.
        if (selectedRimsIndex > 0)
        {

            selectedRimsIndex -= index;
            UpdateButtons(selectedRimsIndex);
            Spawn();

        }


        else
        {
            selectedRimsIndex = (selectableRims.Length - 1);
            UpdateButtons(selectedRimsIndex);
            Spawn();
        }
    }
    /// <summary>
    /// Only sets the index; UpdateButtons and Spawn are not called.
    /// </summary>
    public void SelectVehicle(int index) { selectedRimsIndex = index; }

    public void Spawn()
    {

        price.text = "" + prices[selectedRimsIndex];
        name.text = string.Empty + names[selectedRimsIndex];


        // All items are hidden first, so only the selected one stays active.
        for (int i = 0; i < selectableRims.Length; i++)
        {
            selectableRims[i].SetActive(false);
        }

        selectableRims[selectedRimsIndex].SetActive(true);


    }


	public void MenuSelectedCar()
    {
        bannerView.Destroy();
        FirebaseAnalytics.LogEvent("Weapon Selected "+names[selectedRimsIndex]);
       

		// Only an owned item is saved and loads scene 1; otherwise only the banner removal and
		// analytics event take effect.
		if(_lock[selectedRimsIndex])
		{
            PlayerPrefs.SetInt ("gun", selectedRimsIndex);
			Application.LoadLevel(1);
            print("value of selected rim index" + selectedRimsIndex);

        }
        else
        {
            print("please buy this car bhookay");
        }
        
    }

    public void BuyCar()
    {
        FirebaseAnalytics.LogEvent("Weapon bought " + names[selectedRimsIndex]);
        Cash = PlayerPrefs.GetInt("cash");

        // For example, 1200 cash and a price of 800 leave 400 saved to "cash".
        if (Cash >= prices[selectedRimsIndex])
        {

            Cash -= prices[selectedRimsIndex];
            PlayerPrefs.SetInt("cash", Cash);
            cash.text = string.Empty + Cash;
            print("the value of cash " + Cash);
            _lock[selectedRimsIndex] = true;

            BinaryFormatter formatter = new BinaryFormatter();
            // The whole array is saved, so every purchase rewrites all ownership flags in
            // "gundata".
            string serializedData = formatter.SerializeToString(_lock);
            print("_Lock[Selected Index]" + _lock[selectedRimsIndex]);
            PlayerPrefs.SetString("gundata", serializedData);
            // Refreshing swaps Buy for Select and zeroes the stored price of the item.
            UpdateButtons(selectedRimsIndex);

        }
        else
        {
            popup.SetActive(true);
        }
    }
    public void Sharing()
    {
    }

    public void rateus()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.game");
    }

    public void MoreGames()
    {
        Application.OpenURL("https://store.example/apps/dev?id=example-developer");
    }
    void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);
        // Load the interstitial with the request.
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    void RequestBanner()
    {
        //--------------- AdMob--------------//
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        // Create a smart banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);

        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
        bannerView.Show();
    }
}
