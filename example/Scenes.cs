/*
 * Builds the intro and game scenes in code, one GameObject per scene object, with the field values
 * an inspector would set. Host registers Intro and Game as the builders for scenes 0 and 1.
 * Objects are created in the order listed, and that order is also the order in which Engine.Frame
 * runs their scripts and GameObject.Find searches them.
 */
using UnityEngine;
using UnityEngine.UI;

// The two scenes as the engine's scene files would build them, with what the inspector sets.
public static class Scenes
{
    public static void Intro()
    {
        // The tests expect the switch to scene 1 to come between 2.9 and 3.1 seconds after the
        // intro loads.
        new GameObject("Intro").AddComponent<GoToGame>().TimeToGame = 3;
    }

    public static void Game()
    {
        var ui = new GameObject("UIManager").AddComponent<UIManager>();
        var math = new GameObject("MathManager").AddComponent<MathManager>();
        math.UIM = ui;
        math.Number = new int[2];
        new GameObject("RG").AddComponent<RandomGeneration>();
        var ads = new GameObject("AdManager").AddComponent<GoogleAdManager>();
        ads.AppID = "app-id";
        ads.BannerID = "banner-unit";
        ads.InterstitialID = "interstitial-unit";
        ads.NextBannerTime = 30;
        new GameObject("PlayServices").AddComponent<GooglePlayServices>();
        new GameObject("Share").AddComponent<Share>();

        ui.StartDisplayObject = new GameObject("StartDisplayObject");
        ui.StartDisplay = Label("StartDisplay", ui.StartDisplayObject);
        var question = new GameObject("Question");
        ui.NumberShower = new[] { Label("FirstNumber", question), Label("SecondNumber", question) };
        ui.Operator = Label("Operator", question);
        ui.EqualSymbol = Label("EqualSymbol", question);
        ui.AnswerShower = Label("AnswerShower", question);
        // The five question labels are children of Question, so hiding the contents here hides all
        // of them until the round begins.
        ui.DisplayContents = new[] { question, new GameObject("Dial") };
        foreach (var content in ui.DisplayContents)
        {
            content.SetActive(false);
        }
        ui.ScoreDisplay = Label("ScoreDisplay", null);
        ui.Ranking = Label("Ranking", null);
        ui.TimerBar = new GameObject("TimerBar").AddComponent<Slider>();
        ui.Field = new GameObject("Field").AddComponent<Image>();
        ui.Field.color = ui.DefaultFiedColor = new Color(1, 1, 1);
        ui.WIT = 0.3f;
        // Chained assignment: the bar and the timer both start at 10.
        ui.TimerBar.value = ui.CalculateTime = 10;
        ui.ClickAD = new GameObject("ClickSound").AddComponent<AudioSource>();
        ui.MathOver = new GameObject("MathOver");
        ui.MathOver.SetActive(false);
        // ScoreT sits under MathOver, which starts hidden, so the final score stays off screen
        // until game over.
        ui.ScoreT = Label("ScoreT", ui.MathOver);
    }

    static Text Label(string name, GameObject parent) => new GameObject(name, parent).AddComponent<Text>();
}
