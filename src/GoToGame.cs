/*
 * Counts TimeToGame down by frame time and loads the scene at build index 1 once it falls below
 * zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToGame : MonoBehaviour
{
    public float TimeToGame;
    public float ResetTime;

    void Start()
    {
        ResetTime = TimeToGame;
    }

    void Update()
    {
        TimeToGame -= Time.deltaTime;

        if(TimeToGame < 0)
        {
            SceneManager.LoadScene(1);
        }
    }
}
