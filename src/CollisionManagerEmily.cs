/*
 * On entering a trigger tagged "Colega" in any scene, stops the player and starts the
 * DialogueManagerEmily dialogue.
 */
using UnityEngine;

public class CollisionManagerEmily : MonoBehaviour
{
    public DialogueManagerEmily dialogue;
    public Jogador jogador;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Colega"))//mensagem pra colidir com beta
        {
            jogador.velocidade = 0;
            dialogue.StartDialogue();
        }

    }
}
