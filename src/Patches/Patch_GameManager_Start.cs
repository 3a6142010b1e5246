/*
 * After GameManager.Start, turns the build menu's modifier texts and the top-side texts white when
 * the background is dark.
 */
using HarmonyLib;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DarkMode.Patches
{
    [HarmonyPatch(typeof(GameManager), "Start")]
    internal class Patch_GameManager_Start
    {
        [HarmonyPostfix]
        public static void PostFix(GameManager __instance)
        {
            // Unity's grayscale weights are 0.299, 0.587 and 0.114, so the default (0, 0, 0.15)
            // gives about 0.017 and passes.
            if (DarkMode.backgroundColor.grayscale < 0.5f)
                GameObject.Find("/GameUI/BottomSide/Build Menu").GetComponentsInChildren<Text>(true)
                    .Where(txt=>txt.name.Contains("ModifiersText"))
                    .Union(GameObject.Find("/GameUI/TopSide/DOTnumbers").GetComponentsInChildren<Text>(true))
                    .Union(GameObject.Find("/GameUI/TopSide/OtherCardUIs").GetComponentsInChildren<Text>(true))
                    .Do(txt => txt.color = Color.white);
        }
    }
}
