// Does the Unity host's part: builds the game's scene with its settings, plays frames, and
// passes each line of standard input on as a button click ("btRate_clicked", "ShowBanner true").
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Every script is added to this one object, which both Main and Add use.
    /// </summary>
    private static readonly GameObject game = new GameObject("Game");

    public static void Main()
    {
        // Inactive while the settings are set, so that Awake sees them, as when a scene loads.
        game.SetActive(false);
        // These are separate objects that stay active while game is inactive; they only reach the
        // scripts through the fields set below, and info's text is compared around each command.
        CanvasGroup splash = new GameObject("Splash window").AddComponent<CanvasGroup>();
        GameObject loading = new GameObject("Loading window");
        Text info = new GameObject("Info text").AddComponent<Text>();
        // The order matters: when several scripts declare a command's name, FirstOrDefault hands
        // it to the earliest one.
        MonoBehaviour[] scripts =
        {
            Add<Ads>(("UnityID_Android", "1234567"), ("AdmobID_Android", "ca-app-pub-0000000000000000/1111111111"),
                ("AdmobID_Banner_Android", "ca-app-pub-0000000000000000/2222222222"), ("useBanner", true),
                ("adsEvery", 3), ("adsCrossPromotionEvery", 1), ("limitRewardVideo", 5)),
            Add<ElriDexHelper>(("rateUrl", "market://details?id=com.example.game"),
                ("likeUrl", "https://example.com/game"), ("moreGamesUrl", "https://example.com/games")),
            Add<ElriDexGUIManager>(("splashWin", splash), ("loadingWin", loading)),
            Add<ElriDexWinMain>(("loadSceneName", "Menu")),
            Add<ElriDexMenu>(),
            Add<TestAds>(("txtInfo", info)),
        };
        game.SetActive(true);
        // 4.5 s of frames (225 at 20 ms) lets the Start calls and what they schedule in that span
        // run before the first command is read.
        Frames.Play(4.5f);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splits into at most two pieces, the method name and all the rest as one argument:
            // "ShowBanner true" gives ["ShowBanner", "true"], and a blank or all-space line gives
            // none.
            string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            MonoBehaviour script = scripts.FirstOrDefault(candidate => Find(candidate, words[0]) != null);
            if (script == null)
            {
                Console.WriteLine("No script has a method " + words[0]);
                continue;
            }
            MethodInfo method = Find(script, words[0]);
            // Only the first parameter receives the text, converted with the invariant culture
            // ("true" becomes a bool); every other parameter gets its declared default, and a
            // method without parameters ignores any text after its name.
            object[] arguments = method.GetParameters().Select((parameter, index) => index == 0 && words.Length > 1
                ? Convert.ChangeType(words[1], parameter.ParameterType, CultureInfo.InvariantCulture)
                : parameter.DefaultValue).ToArray();
            // Kept so that the info text is printed only when the command changed it.
            string shown = info.text;
            // Invoke gives null for void methods, so only methods that return a value print one.
            object result = method.Invoke(script, arguments);
            if (result != null)
            {
                Console.WriteLine(result);
            }
            // 300 frames, so whatever the command schedules up to 6 s ahead runs and prints before
            // the next line is read.
            Frames.Play(6);
            if (info.text != shown)
            {
                Console.WriteLine("Info: " + info.text);
            }
        }
    }

    /// <summary>
    /// DeclaredOnly limits the search to public instance methods of the script's own class, so
    /// MonoBehaviour members such as StartCoroutine or Invoke never match; the result is null when
    /// there is no such method.
    /// </summary>
    private static MethodInfo Find(MonoBehaviour script, string name)
    {
        return script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
    }

    /// <summary>
    /// Adds to the inactive game, so Awake waits for SetActive(true). It then sets the named
    /// private fields in the given order, and a name that is not a private instance field of T
    /// makes GetField return null and SetValue throw.
    /// </summary>
    private static T Add<T>(params (string field, object value)[] fields) where T : Component, new()
    {
        T component = game.AddComponent<T>();
        foreach (var (field, value) in fields)
        {
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
        }
        return component;
    }
}
