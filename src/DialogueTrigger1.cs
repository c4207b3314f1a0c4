/*
 * Starts the dialogue of the first DialogueManager1 found in the scene.
 */
using UnityEngine;

public class DialogueTrigger1 : MonoBehaviour//troca o dialogue
{
    public void TriggerDialogue()
    {
        FindObjectOfType<DialogueManager1>().StartDialogue();
    }
}
