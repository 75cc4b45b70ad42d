/*
 * Tests several game components, one per test, in the engine world that World resets before each
 * test. Each test adds a component to a new object, runs frames with Engine.Frame or Frames, and
 * then checks PlayerPrefs, Application.loadedLevel, console output, the Time settings or the shown
 * text.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class PartsTests : World
{
    [Fact]
    public void LockLevel_CreatesTheMissingLocksOnly()
    {
        // Setting level 3 beforehand checks that an existing key keeps its value. The asserts
        // expect keys 2 through 39 to exist, with 0 for new ones, while keys 1 and 40 stay absent.
        PlayerPrefs.SetInt("Level1:3", 1);
        Add().AddComponent<LockLevel>();
        Engine.Frame();
        Assert.True(PlayerPrefs.HasKey("Level1:2") && PlayerPrefs.HasKey("Level1:39"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level1:2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level1:3"));
        Assert.False(PlayerPrefs.HasKey("Level1:1") || PlayerPrefs.HasKey("Level1:40"));
    }

    [Fact]
    public void Menus_LoadTheirScenesAndOpenTheStore()
    {
        // The asserts below expect LevelSelect at build index 1 and Level1.1 at index 2, in the
        // order the scenes are added.
        Engine.AddScene("Menu", () => { });
        Engine.AddScene("LevelSelect", () => { });
        Engine.AddScene("Level1.1", () => { });
        MainMenu menu = Add().AddComponent<MainMenu>();
        restartscript levels = Add().AddComponent<restartscript>();
        menu._MainMenu();
        Engine.Frame();
        Assert.Equal(1, Application.loadedLevel);
        levels.selectlevel(2);
        Engine.Frame();
        Assert.Equal(2, Application.loadedLevel);
        weaponspawner shop = Add().AddComponent<weaponspawner>();
        // Both store buttons are checked by what they write to the console, which Output captures.
        Assert.Contains("https://store.example/apps/details?id=com.example.game", Output(shop.rateus));
        Assert.Contains("https://store.example/apps/dev?id=example-developer", Output(shop.MoreGames));
    }

    [Fact]
    public void CoinPacks_AddTheirCoinsToCash()
    {
        PlayerPrefs.SetInt("cash", 250);
        MyPurchase purchase = Add().AddComponent<MyPurchase>();
        // The store, not here, hands over a product after a paid purchase.
        foreach (string id in new[] { "10000 Coins", "30000 Coins", "70000 Coins", "100000 Coins", "500 Gems" })
            purchase.Fulfill(new Product { definition = { id = id } });
        // The start of 250, plus 10000, 30000, 70000 and 100000, gives 210250, so "500 Gems" is
        // expected to add no cash.
        Assert.Equal(210250, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void TextTyper_TypesALetterAPauseUntilReleased()
    {
        Text text = Label();
        text.text = "Hi";
        TextTyper typer = text.gameObject.AddComponent<TextTyper>();
        typer.letterPause = 0.001f;
        Engine.Frame();
        // The typer is expected to set timeScale to 0.001. At that rate a 0.001 pause takes about
        // one real second, so "H" still shows after 0.5 s and "Hi" only after a further second.
        Assert.Equal(0.001f, Time.timeScale);
        Assert.Equal("H", text.text);
        Frames(0.5f);
        Assert.Equal("H", text.text);
        Frames(1);
        Assert.Equal("Hi", text.text);
        typer.Release();
        // Release is expected to put timeScale back to 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SavedFlags_CarryABoolArrayThroughBase64()
    {
        // The binder limits which types the formatter will rebuild from the Base64 string.
        BinaryFormatter formatter = new BinaryFormatter { Binder = new BoolArrayBinder() };
        bool[] flags = { true, false, true };
        Assert.Equal(flags, formatter.DeserializeFromString<bool[]>(formatter.SerializeToString(flags)));
    }

    [Fact]
    public void SavedFlags_RefuseOtherTypesAndBadBase64()
    {
        BinaryFormatter formatter = new BinaryFormatter { Binder = new BoolArrayBinder() };
        string other = formatter.SerializeToString(new ArrayList { true });
        // An ArrayList is refused even though it only holds a bool.
        Assert.Throws<SerializationException>(() => formatter.DeserializeFromString(other));
        // Text that is not Base64 fails with FormatException.
        Assert.Throws<FormatException>(() => formatter.DeserializeFromString("not Base64!"));
    }
}
