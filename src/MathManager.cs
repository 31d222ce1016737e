/*
 * Builds the first arithmetic question: two numbers, an operator and the expected answer, all
 * written into UIManager's text fields and answer state. Start also launches an IUpdate coroutine
 * that yields once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MathManager : MonoBehaviour 
{
    public UIManager UIM;
    public int[] Number;

    public int RandomOperatorCaller;

    void Start()
    {
        StartCoroutine("IUpdate");
        OneTimeRandomGeneration();
    }

    public IEnumerator IUpdate()
    {
        while (true)
        {

            yield return 0;
        }
    }

    public void OneTimeRandomGeneration()
    {
        // Random.Range with int bounds excludes the upper bound, so each operand is 1 to 9.
        Number[0] = Random.Range(1, 10);
        UIM.NumberShower[0].text=Number[0].ToString();
        Number[1] = Random.Range(1, 10);
        UIM.NumberShower[1].text = Number[1].ToString();

        if(Number[0]>Number[1])
        {
            // Range(0, 2) yields only 0 or 1, so this question is + or -. Subtraction is possible
            // only when the first number is larger, which keeps the answer positive; for example,
            // 7 and 3 may give 4.
            RandomOperatorCaller = Random.Range(0, 2);
        }

        else
        {
            RandomOperatorCaller = 0;
        }

        if(RandomOperatorCaller == 0)
        {
            UIM.Operator.text = "+";
        }

        if (RandomOperatorCaller == 1)
        {
            UIM.Operator.text = "-";
        }

        if (RandomOperatorCaller == 2)
        {
            UIM.Operator.text = "X";
        }

        if (RandomOperatorCaller == 0)
        {
            UIM.Answer = Number[0] + Number[1];
        }

        if (RandomOperatorCaller == 1)
        {
            UIM.Answer = Number[0] - Number[1];
        }

        if (RandomOperatorCaller == 2)
        {
            UIM.Answer = Number[0] * Number[1];
        }

        UIM.EqualSymbol.text = "=";
        UIM.AnswerString = UIM.Answer.ToString();
        // Clears the displayed and typed answer so the new question starts with empty input.
        UIM.AnswerShower.text = string.Empty;
        UIM.UserInputAnswer = string.Empty;
    }
}
