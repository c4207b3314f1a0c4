/*
 * Types a sequence of sentences one letter at a time. After the last one, it restores the music
 * and starts a circle fade. There is no Start method, so StartDialogue must be called from
 * outside; DialogueManagerPositivo calls it once all three of its scenes are showing. UI buttons
 * then call DisplayNextSentence, and Update reveals the continue button once each sentence is
 * fully typed.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DialogueManagerFinal : MonoBehaviour
{
    public float typingSpeed = 0.02f;
    public TextMeshProUGUI dialogueText;
    public GameObject caixaDialogo;

    [TextArea(3, 10)] public string[] sentences;

    private int index;
    public GameObject botaoContinue;
    public CircleFade circle;
    /// <summary>
    /// Never looked up in this class, so it must be assigned in the Inspector before EndDialogue
    /// calls AumentaVolume.
    /// </summary>
    public MusicaManager music;
    public Animator animatorJogador;
    public Animator animatorPessoa1;

    [Range(1f, 3f)]
    [SerializeField] private float minPitch = 1f;

    [Range(1f, 3f)]
    [SerializeField] private float maxPitch = 3f;

    [Range(0f, 10f)]
    [SerializeField] private float volume = 0.5f;

    [SerializeField] private AudioClip teclaSound;

    private AudioSource audioSource;

    public void StartDialogue()
    {
        // Creates the click source used by PlaySound. Without it, the first typed letter would
        // fail.
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = volume;
        caixaDialogo.SetActive(true);
        StartCoroutine(Type());
        // If the sentence contains "Ada", the player's talking animation and the tint are used.
        // Otherwise the other character talks in the second color.
        if (sentences[index].Contains("Ada"))
        {
            dialogueText.color = new Color32(0, 255, 205, 255);
            animatorJogador.SetBool("falando", true);
            animatorPessoa1.SetBool("falando", false);
        }
        else
        {
            dialogueText.color = new Color(255f, 255f, 255f);
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
        }
        botaoContinue.SetActive(false);
    }

    public void Update()
    {
        // While Type is still appending letters the texts differ, so the continue button only
        // returns once the sentence is complete.
        if (dialogueText.text == sentences[index])
        {
            botaoContinue.SetActive(true);
        }
    }

    public void DisplayNextSentence()
    {
        botaoContinue.SetActive(false);
        // On the final sentence this ends the dialogue instead of advancing, and index stays where
        // it is.
        if (index == sentences.Length - 1)
        {
            EndDialogue();
            return;
        }
        index++;
        // The text must be emptied here, because Type appends to whatever is already shown.
        dialogueText.text = "";
        StartCoroutine(Type());
        botaoContinue.SetActive(false);
        if (sentences[index].Contains("Ada"))
        {
            dialogueText.color = new Color32(0, 255, 205, 255);
            animatorJogador.SetBool("falando", true);
            animatorPessoa1.SetBool("falando", false);
        }
        else
        {
            dialogueText.color = new Color(255f, 255f, 255f);
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
        }
    }


    void EndDialogue()
    {
        caixaDialogo.SetActive(false);
        music.AumentaVolume();

        // The fade starts only after the dialogue box is hidden and the music is restored.
        circle.FadeToFim();

        animatorJogador.SetBool("falando", false);
        animatorPessoa1.SetBool("falando", false);
    }

    IEnumerator Type()
    {
        foreach (char letter in sentences[index].ToCharArray())
        {
            // maxVisibleCharacters is never reset here, so the fifth-character click rhythm runs
            // across all sentences, not within each one.
            PlaySound(dialogueText.maxVisibleCharacters);
            dialogueText.text += letter;
            dialogueText.maxVisibleCharacters++;
            yield return new WaitForSeconds(typingSpeed);
        }
    }

    public void DisplayNextScene()
    {
        // Moves to the next scene in build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    private void PlaySound(int charactersPlayed)
    {
        // Clicks on counts 0, 5, 10 and so on, each at a random pitch in the minPitch to maxPitch
        // range.
        if (charactersPlayed % 5 == 0)
        {
            audioSource.pitch = Random.Range(minPitch, maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }
}
