/*
 * Tests the DarkMode plugin on the stub engine: each test writes the config file, creates the
 * plugin, loads a stub scene and checks camera, light, image and text colours. The tests share the
 * config file, the static GameObject.scene list and DarkMode.backgroundColor, so they rely on
 * xUnit running a class's tests one at a time.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DarkModeTests
{
    /// <summary>
    /// Must equal the path BaseUnityPlugin builds from the plugin GUID.
    /// </summary>
    const string file = "BepInEx/config/Dravanor.DarkMode.cfg";

    static void Start(string config)
    {
        Directory.CreateDirectory("BepInEx/config");
        // The file has to exist before AddComponent, because the plugin's ConfigFile reads it
        // while the component is being constructed.
        File.WriteAllText(file, config);
        new GameObject("BepInEx").AddComponent<DarkMode.DarkMode>();
    }

    static Color ColorOf(string path) => GameObject.Find(path).GetComponent<Text>().color;

    [Fact]
    public void ConfigKeepsValuesOnlyForSameVersion()
    {
        Start("[Config]\nVersion = 1.1.0\n[Background Colour]\nRed = 0.5");
        Assert.Equal(0.5f, DarkMode.DarkMode.backgroundColor.r);
        // With an older Version, the stored Red of 0.5 is expected to fall back to 0, and the file
        // is expected to be rewritten with the current version.
        Start("[Config]\nVersion = 1.0.0\n[Background Colour]\nRed = 0.5");
        Assert.Equal(0f, DarkMode.DarkMode.backgroundColor.r);
        Assert.Contains("Version = 1.1.0", File.ReadAllText(file));
    }

    [Fact]
    public void SceneLoadRecoloursCameraTextLightsAndImages()
    {
        Start("");
        SceneManager.LoadScene("MainMenu", Game.MainMenu);
        Assert.Equal(new Color(0f, 0f, 0.15f), Camera.main.backgroundColor);
        Assert.Equal(Color.white, ColorOf("/Canvas/SocialMedia/Text"));
        Light light = GameObject.Find("/Light").GetComponent<Light>();
        Assert.Equal((1.2f, new Color(0.7f, 0.7f, 1f)), (light.intensity, light.color));
        GameObject[] menu = [.. GameObject.scene];
        // Re-adding the menu objects puts the main menu Images into the Level scene, so the check
        // below also covers them, including the red one that started at 1.
        SceneManager.LoadScene("Level", () => { Game.Level(); GameObject.scene.AddRange(menu); });
        Assert.All(GameObject.FindObjectsOfType<Image>(true), image => Assert.Equal(0.92f, image.color.r));
        Assert.Equal(1f, GameObject.Find("/Directional Light (1)").GetComponent<Light>().intensity);
    }

    [Fact]
    public void GameManagerStartWhitensTextsOnlyOnDarkBackground()
    {
        Start("");
        SceneManager.LoadScene("Level", Game.Level);
        Assert.Equal(Color.white, ColorOf("/GameUI/BottomSide/Build Menu/ModifiersText"));
        Assert.NotEqual(Color.white, ColorOf("/GameUI/BottomSide/Build Menu/CostText"));
        Start("[Config]\nVersion = 1.1.0\n[Background Colour]\nGreen = 1");
        SceneManager.LoadScene("Level", Game.Level);
        Assert.NotEqual(Color.white, ColorOf("/GameUI/TopSide/DOTnumbers/Text"));
    }
}
