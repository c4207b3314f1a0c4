/*
 * On entering a trigger tagged "Colega", sets the player's velocidade to 0 and then starts the
 * DialogueManagerEscola dialogue.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CollisionManagerEscola : MonoBehaviour
{
    public DialogueManagerEscola dialogueM;
    public Jogador jogador;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Colega"))//mensagem para colidir com a pessoa
        {

            jogador.velocidade = 0;
            dialogueM.StartDialogue();
        }

    }
}
