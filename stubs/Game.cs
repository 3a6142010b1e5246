// Stand-in for the game: GameManager, two scenes and the start.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    private void Start()
    {
    }
}

public static class Game
{
    public static void MainMenu()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("Light").AddComponent<Light>().intensity = 1.5f;
        new GameObject("Text", new GameObject("SocialMedia", new GameObject("Canvas"))).AddComponent<Text>();
        new GameObject("Red Image").AddComponent<Image>().color = new(1f, 0f, 0f);
        new GameObject("Grey Image").AddComponent<Image>().color = new(0.92f, 0.92f, 0.92f);
    }

    public static void Level()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("Directional Light (1)").AddComponent<Light>().intensity = 1f;
        new GameObject("GameManager").AddComponent<GameManager>();
        GameObject ui = new("GameUI");
        GameObject menu = new("Build Menu", new GameObject("BottomSide", ui));
        new GameObject("ModifiersText", menu).AddComponent<Text>();
        new GameObject("CostText", menu).AddComponent<Text>();
        GameObject top = new("TopSide", ui);
        new GameObject("Text", new GameObject("DOTnumbers", top)).AddComponent<Text>();
        new GameObject("Text", new GameObject("OtherCardUIs", top)).AddComponent<Text>();
    }

    static void Main()
    {
        new GameObject("BepInEx").AddComponent<DarkMode.DarkMode>();
        Load("MainMenu", MainMenu);
        Load("Level", Level);
    }

    static void Load(string name, Action build)
    {
        SceneManager.LoadScene(name, build);
        Debug.Log("Camera: " + Camera.main.backgroundColor);
        foreach (Light light in GameObject.FindObjectsOfType<Light>(true))
            Debug.Log(light.name + ": " + light.intensity + " " + light.color);
        foreach (Graphic graphic in GameObject.FindObjectsOfType<Graphic>(true))
            Debug.Log(graphic.name + ": " + graphic.color);
    }
}
