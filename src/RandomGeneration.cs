/*
 * Sets the rank label from the score and generates the next question, with number ranges and
 * operators growing harder as the score rises. RGF writes the two operands into MathManager.Number
 * and the given text array. It then stores an operator code in MathManager.RandomOperatorCaller (0
 * plus, 1 minus, 2 times, 3 divide) and sets UIManager's operator text and Answer from that code.
 * Start must run first to look up the UIManager and MathManager objects by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomGeneration : MonoBehaviour 
{
    public UIManager UIM;
    public MathManager MM;

    public void Start()
    {
        UIM = GameObject.Find("UIManager").GetComponent<UIManager>();
        MM = GameObject.Find("MathManager").GetComponent<MathManager>();
    }

    /// <summary>
    /// Rank tiers: below 15 is Poor, 15 to 24 Good, 25 to 34 Very Good, 35 to 44 Excellent, and 45
    /// or more Legend. The conditions do not overlap, so exactly one label is set.
    /// </summary>
    public void RGF(int Score, Text[] NumberShower)
    {
        if (Score < 15)
        {
            UIM.Ranking.text = "Poor";
        }

        if (Score >14 && Score <25)
        {
            UIM.Ranking.text = "Good";
        }

        if (Score >24 && Score <35)
        {
            UIM.Ranking.text = "Very Good";
        }

        if (Score >34 && Score < 45)
        {
            UIM.Ranking.text = "Excellent";
        }

        if (Score >44)
        {
            UIM.Ranking.text = "Legend";
        }


        // Below 7, the operands are 1 to 9. The question adds, or when the first operand is
        // larger, either adds or subtracts.
        if (Score < 7)
        {
            MM.Number[0] = Random.Range(1, 10);
            NumberShower[0].text = MM.Number[0].ToString();
            MM.Number[1] = Random.Range(1, 10);
            NumberShower[1].text = MM.Number[1].ToString();

            if (MM.Number[0] > MM.Number[1])
            {
                MM.RandomOperatorCaller = Random.Range(0, 2);
            }

            else
            {
                MM.RandomOperatorCaller = 0;
            }
        }

        else if (Score > 6 && Score < 12)
        {
            // Scores 7 to 11 use the same operand range, but when the first operand is not larger
            // the operator is multiplication; for example, 3 and 8 gives 24.
            MM.Number[0] = Random.Range(1, 10);
            NumberShower[0].text = MM.Number[0].ToString();
            MM.Number[1] = Random.Range(1, 10);
            NumberShower[1].text = MM.Number[1].ToString();

            if (MM.Number[0] > MM.Number[1])
            {
                MM.RandomOperatorCaller = Random.Range(0, 2);
            }

            else
            {
                MM.RandomOperatorCaller = 2;
            }
        }

        else if (Score > 11 && Score < 18)
        {
            // Scores 12 to 17 use a first operand of 5 to 24 and a second of 2 to 9. A larger
            // first operand that divides evenly uses division, so the quotient is whole; for
            // example, 18 and 6 gives 3. Otherwise the question adds or subtracts.
            MM.Number[0] = Random.Range(5, 25);
            NumberShower[0].text = MM.Number[0].ToString();
            MM.Number[1] = Random.Range(2, 10);
            NumberShower[1].text = MM.Number[1].ToString();

            if (MM.Number[0] > MM.Number[1])
            {
                if(MM.Number[0] % MM.Number[1] == 0)
                {
                    MM.RandomOperatorCaller = 3;
                }

                else
                {
                    MM.RandomOperatorCaller = Random.Range(0, 2);
                }
            }

            else
            {
                MM.RandomOperatorCaller = 0;
            }
        }

        else if (Score > 17 && Score < 23)
        {
            // Scores 18 to 22 use operands of 5 to 34 each. When the first is not larger, the
            // question multiplies only if the product is under 100, so 6 and 9 gives 54. By
            // contrast, 12 and 20 would give 240, so it adds instead.
            MM.Number[0] = Random.Range(5, 35);
            NumberShower[0].text = MM.Number[0].ToString();
            MM.Number[1] = Random.Range(5, 35);
            NumberShower[1].text = MM.Number[1].ToString();


            if (MM.Number[0] > MM.Number[1])
            {
                if (MM.Number[0] % MM.Number[1] == 0)
                {
                    MM.RandomOperatorCaller = 3;
                }

                else
                {
                    MM.RandomOperatorCaller = Random.Range(0, 2);
                }
            }

            else
            {
                if (MM.Number[0] * MM.Number[1] < 100)
                {
                    MM.RandomOperatorCaller = 2;
                }

                else
                {
                    MM.RandomOperatorCaller = 0;
                }
            }
        }

        else if (Score > 22)
        {
            // Above 22, the operands are 5 to 49, with the same division and multiplication-cap
            // rules as the tier below.
            MM.Number[0] = Random.Range(5, 50);
            NumberShower[0].text = MM.Number[0].ToString();
            MM.Number[1] = Random.Range(5, 50);
            NumberShower[1].text = MM.Number[1].ToString();



            if (MM.Number[0] > MM.Number[1])
            {
                if (MM.Number[0] % MM.Number[1] == 0)
                {
                    MM.RandomOperatorCaller = 3;
                }

                else
                {
                    MM.RandomOperatorCaller = Random.Range(0, 2);
                }
            }

            else
            {
                // Number[0] <= Number[1] always holds in this branch, so the outcome depends on
                // the operator code left from the previous question: if that question subtracted,
                // this one adds.
                if(MM.Number[0] <= MM.Number[1] && MM.RandomOperatorCaller != 1)
                {
                    if (MM.Number[0] * MM.Number[1] < 100)
                    {
                        MM.RandomOperatorCaller = 2;
                    }

                    else
                    {
                        MM.RandomOperatorCaller = 0;
                    }
                }

                else
                {
                    MM.RandomOperatorCaller = 0;
                }
            }
        }


        // The code chooses both the symbol shown and how Answer is computed, so the symbol
        // branches and the arithmetic branches must stay in step.
        if (MM.RandomOperatorCaller == 0)
        {
            UIM.Operator.text = "+";
        }

        if (MM.RandomOperatorCaller == 1)
        {
            UIM.Operator.text = "-";
        }

        if (MM.RandomOperatorCaller == 2)
        {
            UIM.Operator.text = "X";
        }

        if (MM.RandomOperatorCaller == 3)
        {
            UIM.Operator.text = " /";
        }

        if (MM.RandomOperatorCaller == 0)
        {
            UIM.Answer = MM.Number[0] + MM.Number[1];
        }

        if (MM.RandomOperatorCaller == 1)
        {
            UIM.Answer = MM.Number[0] - MM.Number[1];
        }

        if (MM.RandomOperatorCaller == 2)
        {
            UIM.Answer = MM.Number[0] * MM.Number[1];
        }

        if (MM.RandomOperatorCaller == 3)
        {
            // Integer division here is exact because code 3 is chosen only when the remainder is
            // zero.
            UIM.Answer = MM.Number[0] / MM.Number[1];
        }
    }
}
