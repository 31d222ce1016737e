using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs one round of the arithmetic game: a start countdown, a draining timer that correct digits
/// refill and wrong digits drain, digit-by-digit answer checking, and a game-over screen with
/// restart and quit.
/// </summary>
public class UIManager : MonoBehaviour
{
    //call scripts
    public MathManager MM;
    public RandomGeneration RG;

    //UI
    public Text AnswerShower;
    public Text[] NumberShower;
    public Text Operator;
    public Text EqualSymbol;
    public Text ScoreT;

    //Dial
    public int[] DialNumbers;

    //Timer
    public float CalculateTime;
    /// <summary>
    /// Copied from CalculateTime in Start and used as the timer's upper bound, so the bar never
    /// fills past its starting value.
    /// </summary>
    public float ResetCalculateTime;
    public Slider TimerBar;

    //Score
    public int Score;
    public Text ScoreDisplay;

    //Math Over
    public GameObject MathOver;
    public float GameOverDelayTime;
    public float ResetGameOverDelayTime;
    public bool isActivateGOFunctions;

    //Answer
    public int Answer; //originial answer
    public string AnswerString; //TO string
    public string UserInputAnswer;

    //Wrong
    public Color DefaultFiedColor;
    public Image Field;
    public bool IsWrong;
    public float WIT; //Wrong Image Time
    public float RWIT; //Reset Wrong Image Time

    //Skip
    public int IPress;
    public int IUp;

    //Record
    public float GameTime;
    public float StartTime;

    //Start
    public GameObject StartDisplayObject;
    public Text StartDisplay;
    public bool IsBegin;

    //Display
    public GameObject[] DisplayContents;
    /// <summary>
    /// Makes IUpdate activate DisplayContents only on the first frame after the countdown ends.
    /// </summary>
    public int TempClamp;

    public bool IsFirstClick;

    public Text Ranking;

    public AudioSource ClickAD;

    //AD
    public GoogleAdManager GoogleAd;

    // Start is called before the first frame update
    void Start()
    {
        GoogleAd = GameObject.Find("AdManager").GetComponent<GoogleAdManager>();
        StartTime = 6;
        IsBegin = false;
        TempClamp = 0;
        isActivateGOFunctions = false;

        IsFirstClick = false;

        MM = GameObject.Find("MathManager").GetComponent<MathManager>();
        RG = GameObject.Find("RG").GetComponent<RandomGeneration>();
        DialNumbers = new int[10];

        GameOverDelayTime = 0.5f;
        RWIT = WIT;

        ResetCalculateTime = CalculateTime;
        ResetGameOverDelayTime = GameOverDelayTime;

        Answer = 0;
        IsWrong = false;



        // IUpdate loops forever, yielding once per frame, and does all the per-frame work.
        StartCoroutine("IUpdate");
    }

    public IEnumerator IUpdate()
    {
        while (true)
        {
            //hierarchy
            StartTime -= Time.deltaTime;
            // The cast truncates, so from StartTime 6 the text reads 5 for the first second and 0
            // for the last.
            StartDisplay.text = "Game Starts in " + ((int)StartTime).ToString() + " SEC";

            ScoreDisplay.text = Score.ToString();

            if (StartTime < 0)
            {
                StartDisplayObject.SetActive(false);
                IsBegin = true;
                // Pinning StartTime to -1 keeps it below zero on later frames, so this branch runs
                // again each frame without changing the outcome.
                StartTime = -1;
            }
            if (IsBegin)
            {
                if (TempClamp < 1)
                {
                    for (int i = 0; i < DisplayContents.Length; i++)
                    {
                        DisplayContents[i].SetActive(true);
                    }
                    TempClamp = 1;
                }

                // The timer drains at 1.5 times real time and is clamped to between 0 and
                // ResetCalculateTime. The +2 and -2 changes made in Number are clamped here on the
                // next frame.
                CalculateTime -= Time.deltaTime * 1.5f;
                if (CalculateTime < 0)
                {
                    CalculateTime = 0;
                }
                if (CalculateTime > ResetCalculateTime)
                {
                    CalculateTime = ResetCalculateTime;
                }

                TimerBar.value = CalculateTime;

                // The clamp makes exactly 0 reachable, so this equality check fires once time runs
                // out.
                if (CalculateTime == 0)
                {
                    MathOver.SetActive(true);
                    // Example: Score 3 and GameTime 12.7 give 3*147 + 12 = 453.
                    ScoreT.text = (Score * 147 + (int)GameTime).ToString();

                    // Restart and Quite do nothing until this 0.5 second delay has passed with the
                    // timer at 0.
                    GameOverDelayTime -= Time.deltaTime;
                    if (GameOverDelayTime < 0)
                    {
                        isActivateGOFunctions = true;
                    }
                }
                else if (IsFirstClick)
                {
                    // GameTime only grows while time remains and the latest judged input was
                    // correct.
                    GameTime += Time.deltaTime;
                }

                // A wrong digit tints the field red for WIT seconds, then restores the colour and
                // resets WIT from RWIT.
                if (IsWrong)
                {
                    Field.color = Color.red;
                    WIT -= Time.deltaTime;
                    if (WIT < 0)
                    {
                        Field.color = DefaultFiedColor;
                        WIT = RWIT;
                        IsWrong = false;
                    }
                }
            }
            yield return 0;
        }
    }

    public void Number(int N)
    {
        if (IsBegin)
        {
            // sfx
            ClickAD.Play();

            EqualSymbol.text = "=";

            DialNumbers[N] = N;
            UserInputAnswer += DialNumbers[N].ToString();
            AnswerShower.text = UserInputAnswer;

            // Answers shorter than two characters are judged on the first digit typed.
            if(AnswerString.Length < 2) //원 자리일 때
            {
                if(AnswerString[0] == UserInputAnswer[0]) //첫번째가 맞았을 때
                {
                    Score++;
                    CalculateTime += 2;
                    IsFirstClick = true;
                }
                else
                {
                    Handheld.Vibrate();
                    IsWrong = true;
                    CalculateTime -= 2;
                    IsFirstClick = false;
                }
            }
            else
            {
                // For longer answers, each press with a matching first digit counts in IPress, and
                // on the second such press the second digit is compared. Example: with
                // AnswerString "12", pressing 1 then 2 scores and pressing 1 then 5 is wrong. A
                // wrong first digit is judged at once.
                if (AnswerString[0] == UserInputAnswer[0])
                {
                    IPress++;
                    if(IPress == 2) 
                    {
                        if (AnswerString[1] == UserInputAnswer[1])
                        {
                            Score++;
                            CalculateTime += 2;
                            IsFirstClick = true;
                            IPress = 0;
                        }
                        else
                        {
                            Handheld.Vibrate();
                            IsWrong = true;
                            CalculateTime -= 2;
                            IsFirstClick = false;
                            IPress = 0;
                        }
                    }
                }
                else
                {
                    Handheld.Vibrate();
                    IsWrong = true;
                    CalculateTime -= 2;
                    IsFirstClick = false;
                }
            }
        }
    
    }

    public void Up()
    {
        if (IsBegin)
        {
            if(AnswerString.Length < 2) //원 자리일 때
            {
                // A new problem is requested before AnswerString is rebuilt from Answer, so
                // whatever Answer holds after RGF returns becomes the next expected answer. The
                // typed input is then cleared.
                RG.RGF(Score, NumberShower);
                AnswerString = Answer.ToString();
                AnswerShower.text = string.Empty;
                UserInputAnswer = string.Empty;
            }
            else
            {
                // With a correct first digit the problem is only replaced on the second call,
                // matching the two presses counted in Number. A wrong first digit replaces it at
                // once.
                if (AnswerString[0] == UserInputAnswer[0])
                {
                    IUp++;
                    if (IUp == 2)
                    {
                        RG.RGF(Score, NumberShower);
                        AnswerString = Answer.ToString();
                        AnswerShower.text = string.Empty;
                        UserInputAnswer = string.Empty;
                        IUp = 0;
                    }
                }
                else
                {
                    RG.RGF(Score, NumberShower);
                    AnswerString = Answer.ToString();
                    AnswerShower.text = string.Empty;
                    UserInputAnswer = string.Empty;
                    IUp = 0;
                }
            }
        }
    }

    public void Restart()
    {
        if (isActivateGOFunctions)
        {
            //AD
            if(GoogleAdManager.InterstitialAdTurn == 1)
            {
                GoogleAd.ShowInterstitialAd();
            }
            GoogleAdManager.InterstitialAdTurn++;
            if (GoogleAdManager.InterstitialAdTurn > 3)
            {
                GoogleAdManager.InterstitialAdTurn = 0;
            }

            // Reloads the scene at build index 1.
            SceneManager.LoadScene(1);
        }
    }

    public void Quite()
    {
        if (isActivateGOFunctions)
        {
            Application.Quit();
        }
    }
}
