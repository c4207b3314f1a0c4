/*
 * Keeps one static score shared by every instance and kept across scene loads, adds to it through
 * AddPoints, and writes it into a given text label.
 */
using UnityEngine;
using TMPro;

public class ScoreManager : MonoBehaviour
{

    public static int score;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(score);
    }

    public static void AddPoints(int points)
    {
        score = score + points;
    }

    public void MostrarScore(TextMeshProUGUI Score)
    {
        Score.text = "" + score;
    }
}
