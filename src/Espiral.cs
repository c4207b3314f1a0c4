/*
 * When the spiral finishes, hides it and starts the dialogue for the active scene: dialogueManager
 * for "Acordando" and dialogueManager0 for "AcordandoFuturo". Any other scene leaves everything
 * unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Espiral : MonoBehaviour
{
    public GameObject espiral;
    public DialogueManager2 dialogueManager;
    public DialogueManager0 dialogueManager0;

    public void OnEspiralCompleteded()
    {
        if(SceneManager.GetActiveScene().name == "Acordando")
        {
            espiral.SetActive(false);
            dialogueManager.StartDialogue(); 
        }
        if(SceneManager.GetActiveScene().name == "AcordandoFuturo")
        {
            espiral.SetActive(false);
            dialogueManager0.StartDialogue(); 
        }
    }
}
