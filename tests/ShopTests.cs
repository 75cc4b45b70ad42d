/*
 * Tests the weapon shop's buying, selecting and browsing, and checks its labels, buttons, rim
 * highlights and PlayerPrefs after each step. OpenShop sets the cash, then loads a Menu scene
 * whose build action makes a new three-weapon shop. AssertShows expects exactly one of select and
 * buy to be active, and only the rim at selectedRimsIndex to be shown. Bought weapons are saved to
 * "gundata", and a reloaded shop shows them as owned.
 */
using UnityEngine;
using Xunit;

public class ShopTests : World
{
    /// <summary>
    /// This is assigned inside the scene build action, so after a reload it points at the new shop.
    /// </summary>
    weaponspawner shop;

    // Opens the menu scene with a shop of three weapons, the first owned and free.
    void OpenShop(int cash)
    {
        // Cash is set before loading so the shop can show it on its first frames.
        PlayerPrefs.SetInt("cash", cash);
        Load("Menu", () =>
        {
            shop = Add().AddComponent<weaponspawner>();
            // Only the rifle starts owned.
            shop._lock = new[] { true, false, false };
            shop.prices = new[] { 0, 100, 250 };
            shop.names = new[] { "Rifle", "Shotgun", "Sniper" };
            shop.selectableRims = new[] { Add(), Add(), Add() };
            shop.price = Label();
            shop.cash = Label();
            shop.name = Label();
            shop.select = Add();
            shop.buy = Add();
            shop.popup = Panel(false);
        });
        // LevelSelect is added after Menu, so it gets index 1, the level that selecting a weapon
        // is expected to load.
        Engine.AddScene("LevelSelect", () => { });
    }

    void AssertShows(string name, string price, bool owned)
    {
        Assert.Equal(name, shop.name.text);
        Assert.Equal(price, shop.price.text);
        Assert.Equal(owned, shop.select.activeSelf);
        Assert.Equal(!owned, shop.buy.activeSelf);
        // Only the rim of the current weapon may be active.
        for (int i = 0; i < 3; i++)
            Assert.Equal(i == shop.selectedRimsIndex, shop.selectableRims[i].activeSelf);
    }

    [Fact]
    public void Shop_BuysWithEnoughCashAndSelectsWhatIsOwned()
    {
        // A first run: "gundata" is empty and Start throws after showing the first weapon.
        OpenShop(150);
        Assert.Equal("150", shop.cash.text);
        AssertShows("Rifle", "0", true);
        shop.nextVehicle(1);
        AssertShows("Shotgun", "100", false);
        shop.BuyCar();
        // 150 minus the shotgun's price of 100 leaves 50.
        Assert.Equal(50, PlayerPrefs.GetInt("cash"));
        Assert.NotEqual("", PlayerPrefs.GetString("gundata"));
        Assert.True(shop.select.activeSelf && !shop.buy.activeSelf);
        shop.MenuSelectedCar();
        Engine.Frame();
        // Selecting an owned weapon stores its index in "gun" and loads LevelSelect.
        Assert.Equal(1, PlayerPrefs.GetInt("gun"));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void Shop_RefusesABuyWithTooLittleCashAndASelectOfALockedWeapon()
    {
        OpenShop(50);
        shop.nextVehicle(1);
        shop.BuyCar();
        // 50 is below the price of 100, so the popup shows and the cash stays the same.
        Assert.True(shop.popup.activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt("cash"));
        Assert.True(shop.buy.activeSelf);
        shop.MenuSelectedCar();
        Engine.Frame();
        // Selecting a locked weapon saves nothing and stays on Menu, at index 0.
        Assert.False(PlayerPrefs.HasKey("gun"));
        Assert.Equal(0, Application.loadedLevel);
        shop.nextVehicle(1);
        // Moving to another weapon hides the popup.
        Assert.False(shop.popup.activeSelf);
    }

    [Fact]
    public void Shop_WrapsAroundAtBothEnds()
    {
        OpenShop(0);
        // Going back from index 0 wraps to 2. Going forward from 2 wraps to 0.
        shop.PrevVehicle(1);
        AssertShows("Sniper", "250", false);
        shop.nextVehicle(1);
        AssertShows("Rifle", "0", true);
    }

    [Fact]
    public void Shop_OpenedAgainShowsWhatWasBoughtAsOwned()
    {
        OpenShop(300);
        shop.PrevVehicle(1);
        shop.BuyCar();
        // Reloading Menu runs its build again. That makes a new shop, which reads "gundata".
        Application.LoadLevel(0);
        Frames(0.04f);
        shop.PrevVehicle(1);
        // The bought sniper now shows a price of "0". The shotgun was not bought, so it still
        // costs 100.
        AssertShows("Sniper", "0", true);
        shop.PrevVehicle(1);
        AssertShows("Shotgun", "100", false);
    }

    [Fact]
    public void SpawnWeapon_PlacesTheSelectedWeaponAtItsPosition()
    {
        PlayerPrefs.SetInt("gun", 1);
        // The spawner sits at z 5, and the spawned weapon is expected to take that position.
        spawnweapon spawn = Add("Untagged", 5).AddComponent<spawnweapon>();
        // Only the shotgun template carries the Weapon tag, so the two tagged objects are that
        // template and its clone.
        spawn.weaponslist = new[] { new GameObject("Rifle"), new GameObject("Shotgun") { tag = "Weapon" }, new GameObject("Sniper") };
        Engine.Frame();
        GameObject[] weapons = GameObject.FindGameObjectsWithTag("Weapon");
        Assert.Equal(2, weapons.Length);
        Assert.Equal("Shotgun(Clone)", weapons[1].name);
        Assert.Equal(5, weapons[1].transform.position.z);
    }
}
