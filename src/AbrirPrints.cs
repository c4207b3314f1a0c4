using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Button handlers for an image sequence: the first image opens, then the second replaces it, and
/// each step swaps which advance button is visible.
/// </summary>
public class AbrirPrints : MonoBehaviour
{
    public GameObject prints; //prints.
    public GameObject prints2;
    public GameObject botaoAvancar;//botão que dá continuidade.
    public GameObject botaoAvancar2;
    public GameObject botaoAvancar3;

    /// <summary>
    /// Hides the first advance button and shows the second, so this step can run only once from the
    /// button.
    /// </summary>
    public void ChamarPrints()
    {
        prints.SetActive(true);
        botaoAvancar.SetActive(false);
        botaoAvancar2.SetActive(true);
    }

    /// <summary>
    /// Replaces the first image with the second and moves the visible advance button on to the
    /// third.
    /// </summary>
    public void ChamarPrints2()
    {
        prints.SetActive(false);
        prints2.SetActive(true);
        botaoAvancar2.SetActive(false);
        botaoAvancar3.SetActive(true);
    }

    public void NextScene()//função que determina que a próxima scene deve ser carregada(na sequencia definida pela build)
    {
        // Loads the scene that follows this one in the build order, so the build scene list must
        // keep that order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
