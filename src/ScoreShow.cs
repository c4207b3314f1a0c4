/*
 * Shows the stored score when the scene starts, and picks the ending scene from that text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class ScoreShow : MonoBehaviour
{
   
    public TextMeshProUGUI Score;
    public ScoreManager scoreManager;
    void Start()
    {
        scoreManager.MostrarScore(Score);
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void avancarCena()
    {
        // The thresholds are checked from highest down: 13 or more loads CenaPositivaMax, 9 to 12
        // loads CenaPositiva2, and 5 to 8 loads CenaPositiva1. For example, a score of 4 loads
        // CenaNegativa.
        if(int.Parse(Score.text) >= 13)
        {
            SceneManager.LoadScene("CenaPositivaMax");
        }
        else if(int.Parse(Score.text) >= 9)
        {
            SceneManager.LoadScene("CenaPositiva2");
        }
        else if(int.Parse(Score.text) >= 5)
        {
            SceneManager.LoadScene("CenaPositiva1");
        }
        else
        {
            SceneManager.LoadScene("CenaNegativa");
        }
    }
}
