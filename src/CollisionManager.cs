/*
 * Reacts to the player's contacts by tag and uses the active scene's name to choose the result. It
 * can show the start button, freeze the player by setting jogador.velocidade to 0 and open that
 * scene's dialogue, or start CircleFade's fade to the next scene. Each dialogue reference is read
 * only in its own scene, so only those for the scenes using this component must be set in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CollisionManager : MonoBehaviour
{
    public GameObject mensagemAndeParaEspelho;
    public GameObject botaoIniciarCena;

    public CircleFade circleFade;
    public Jogador jogador;
    public DialogueManagerQuarto2 dialogueQuarto2;
    public DialogueManagerQuarto3 dialogueQuarto3;
    public DialogueManagerFestaPrivada dialogueFestaPrivada;
    public DialogueManagerFestaAberta dialogueFestaAberta;

    /// <summary>
    /// Solid-body contacts. Trigger colliders go through OnTriggerEnter2D instead.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Computador"))//colisão feita com o player
        {
            if (SceneManager.GetActiveScene().name == "AdaSozinhaQuarto")
            {
                mensagemAndeParaEspelho.SetActive(false);
                botaoIniciarCena.SetActive(true);
            }
            if (SceneManager.GetActiveScene().name == "BackQuarto2")
            {
                jogador.velocidade = 0;
                dialogueQuarto2.StartDialogue();
            }
        }

        // No scene check here: a "Cama" contact in any scene swaps the hint for the start button.
        if (collision.gameObject.CompareTag("Cama"))
        {
            mensagemAndeParaEspelho.SetActive(false);
            botaoIniciarCena.SetActive(true);
        }

        if (collision.gameObject.CompareTag("Porta"))
        {
            circleFade.FadeToLevel();
        }
    }

    /// <summary>
    /// BackQuarto2's computer is handled here and in the collision path, so it works whether its
    /// collider is a trigger or not.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag ("Computador"))
        {
            if (SceneManager.GetActiveScene().name == "BackQuarto2")
            {
                jogador.velocidade = 0;
                dialogueQuarto2.StartDialogue();
            }

            if(SceneManager.GetActiveScene().name == "BackQuarto3")
            {
                jogador.velocidade = 0;
                dialogueQuarto3.StartDialogue();
            }

        }

        // Both festa scenes use the "Colega" tag, and the scene name picks which dialogue opens.
        if(other.gameObject.CompareTag ("Colega"))
        {
            if(SceneManager.GetActiveScene().name == "FestaPrivada")
            {
                jogador.velocidade = 0;
                dialogueFestaPrivada.StartDialogue();
            }

            if (SceneManager.GetActiveScene().name == "FestaAberta")
            {
                jogador.velocidade = 0;
                dialogueFestaAberta.StartDialogue();
            }
        }
    }
    /// <summary>
    /// Loads the next scene by build index.
    /// </summary>
    public void NextScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
