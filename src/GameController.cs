/*
 * Steps through a two-page intro panel. continuar1 swaps the first text and button for the second
 * pair, then avancar hides that pair and shows controles and avancarr.
 */
using UnityEngine;


public class GameController : MonoBehaviour
{
    public GameObject texto;
    public GameObject texto2;
    public GameObject controles;
    public GameObject continuar;
    public GameObject continuar2;
    public GameObject avancarr;

    public void continuar1()
    {
        texto.SetActive(false);
        texto2.SetActive(true);
        continuar.SetActive(false);
        continuar2.SetActive(true);

    }
    public void avancar()
    {
        texto2.SetActive(false);
        continuar2.SetActive(false);
        controles.SetActive(true);
        avancarr.SetActive(true);

    }
}
