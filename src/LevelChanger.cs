/*
 * FadeToLevel fires the FadeOut trigger and hides botaoDormir. The scene changes only when
 * OnFadeComplete loads the next build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelChanger : MonoBehaviour
{
    public Animator animator;
    public GameObject botaoDormir;
    public void FadeToLevel()
    {
        animator.SetTrigger("FadeOut");
        botaoDormir.SetActive(false);
    }

    public void OnFadeComplete() 
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
