/*
 * Reads background colour, light intensity and UI brightness from the config, and on a version
 * mismatch resets every entry to its default. It then applies them on each scene load: it sets the
 * camera background, retunes and tints lights, and dimmes UI images. At startup it also applies
 * the assembly's Harmony patches.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DarkMode
{
    //This attribute is required, and lists metadata for your plugin.
    [BepInPlugin("Dravanor.DarkMode", modName, "1.1.0")]

    public class DarkMode : BaseUnityPlugin
    {
        public const string modName = "DarkMode";

        public static ConfigEntry<string> configVersion;
        public static ConfigEntry<float> r;
        public static ConfigEntry<float> g;
        public static ConfigEntry<float> b;
        public static ConfigEntry<float> lightIntensity;
        public static ConfigEntry<float> UIBrightness;

        public static Color backgroundColor;
        /// <summary>
        /// Images already dimmed, kept across scene loads so an image found again by a later search
        /// is not darkened a second time.
        /// </summary>
        static HashSet<Image> dimmed = new();

        private void Awake()
        {
            r = Config.Bind("Background Colour", "Red", 0f, "Red component as a float between 0 and 1");
            g = Config.Bind("Background Colour", "Green", 0f, "Green component as a float between 0 and 1");
            b = Config.Bind("Background Colour", "Blue", 0.15f, "Blue component as a float between 0 and 1");

            lightIntensity = Config.Bind("Lighting", "Light Intensity", 1.2f, "The brightness of the 'sun'. Vanilla: 1.5");
            UIBrightness = Config.Bind("UI", "UI Image Brightness", 0.92f, "Vanilla: 1");

            /////////////////////
            // Write Defaults //
            ///////////////////

            string curVersion = Info.Metadata.Version.ToString();
            // The default "null" never equals a real version string, so a fresh config also takes
            // the reset path below.
            configVersion = Config.Bind("Config", "Version", "null");

            // Any user edits are overwritten when the stored version differs; storing and saving
            // the new version makes this happen once per version.
            if (configVersion.Value != curVersion)
            {
                //set all entries to default values
                Config.Do(x => x.Value.BoxedValue = x.Value.DefaultValue);
                configVersion.Value = curVersion;
                Config.Save();
            }
            // Computed once here, so colour edits made while running take effect only after a
            // restart.
            backgroundColor = new Color(r.Value, g.Value, b.Value);
            SceneManager.sceneLoaded += OnSceneLoaded;

            // PatchAll applies every Harmony-attributed class in this assembly, including the
            // GameManager.Start postfix.
            Harmony harmony = new Harmony(Info.Metadata.GUID);
            harmony.PatchAll();
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            Debug.Log("Scene: " + scene.name);

            Camera.main.backgroundColor = backgroundColor;
            if (scene.name == "MainMenu")
                GameObject.Find("/Canvas/SocialMedia/Text").GetComponent<Text>().color = Color.white;

            Light[] lights = FindObjectsOfType<Light>(true);
            lights.Do(light =>
            {
                // Only lights still at the vanilla 1.5 are changed; Approximately tolerates float
                // rounding.
                if (Mathf.Approximately(light.intensity, 1.5f))
                {
                    light.intensity = lightIntensity.Value;
                }
                // In the main menu every light gets the blue tint; elsewhere only the two named
                // lights are recoloured.
                if (scene.name == "MainMenu" || light.name == "Directional Light")
                {
                    light.color = new Color(0.7f, 0.7f, 1f);
                }
                else if (light.name == "Directional Light (1)")
                {
                    light.color = new Color(0.85f, 0.45f, 0.9f);
                }
            });

            // At 1 the multiply would change nothing, so the image search is skipped.
            if (UIBrightness.Value != 1f)
            {
                // Passing true includes inactive objects, so hidden panels are dimmed before they
                // are shown.
                Image[] images = FindObjectsOfType<Image>(true);
                images.Do(img =>
                {
                    float brightness = UIBrightness.Value;
                    // An image is dimmed once, not when it is grey with all channels already equal to
                    // the brightness; 0.92 grey stays 0.92 instead of becoming about 0.85.
                    if (dimmed.Add(img) && (img.color.r != img.color.g || img.color.g != img.color.b || img.color.b != brightness))
                        img.color *= new Vector4(brightness, brightness, brightness, 1f);
                });
            }
        }
    }
}
