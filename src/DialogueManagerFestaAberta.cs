/*
 * Runs a typewriter-style dialogue over the sentences array. When the dialogue ends, it triggers a
 * photo flash and shows a set of buttons. StartDialogue lowers the shared music volume and types
 * the first sentence. A UI button then calls DisplayNextSentence to move to the next one. Update
 * compares the typed text with the current sentence and shows the continue button once it is
 * complete. EndDialogue restores the music, clears the talking animations and reveals foto and
 * botoes.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DialogueManagerFestaAberta : MonoBehaviour
{
    public float typingSpeed = 0.02f;
    public TextMeshProUGUI dialogueText;
    public GameObject caixaDialogo;
    public GameObject botaoDialogo;
    public GameObject botaoCena;
    [TextArea(3, 10)]
    public string[] sentences;
    /// <summary>
    /// Current position in sentences. It starts at 0, only moves forward and never goes past the
    /// last element.
    /// </summary>
    private int index;
    public GameObject botaoContinue;
    public GameObject foto;
    public GameObject exclamacao;
    public GameObject botoes;
    public Animator animatorFesta;
    /// <summary>
    /// StartDialogue replaces this with a scene search, so any Inspector value is overwritten.
    /// EndDialogue relies on that lookup having run.
    /// </summary>
    public MusicaManager music;
    public Animator animatorJogador;
    public Animator animatorPessoa1;
    public Animator animatorPessoa2;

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
        // If no active MusicaManager exists, the lookup returns null and the volume call on the
        // next line throws.
        music = FindObjectOfType<MusicaManager>();
        music.AbaixaVolume(0.15f);

        // Adds a new AudioSource for the typing clicks on every call. PlaySound needs it, so
        // StartDialogue must run before any sentence is typed.
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = volume;
        caixaDialogo.SetActive(true);
        StartCoroutine(Type());
        // A sentence containing "Ada" gets the tinted color and the player's talking animation.
        // Any other sentence animates both other characters instead.
        if (sentences[index].Contains("Ada"))
        {
            dialogueText.color = new Color32(0, 255, 205, 255);
            animatorJogador.SetBool("falando", true);
            animatorPessoa1.SetBool("falando", false);
            animatorPessoa2.SetBool("falando", false);
        }
        else
        {
            dialogueText.color = new Color(255f, 255f, 255f);
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
            animatorPessoa2.SetBool("falando", true);
        }
        botaoContinue.SetActive(false);
        exclamacao.SetActive(false);
    }

    public void Update()
    {
        // The texts match only after Type has appended every character, so the button stays hidden
        // while letters are still arriving.
        if (dialogueText.text == sentences[index])
        {
            botaoContinue.SetActive(true);
        }
    }

    public void DisplayNextSentence()
    {
        botaoContinue.SetActive(false);
        // On the last sentence the dialogue ends instead of advancing. For example, with 4
        // sentences, index 3 ends it. index is left unchanged, so another press runs EndDialogue
        // again.
        if (index == sentences.Length - 1)
        {
            EndDialogue();
            return;
        }
        index++;
        // Clearing the text before restarting Type keeps Update from showing the continue button
        // until the new sentence is fully typed.
        dialogueText.text = "";
        StartCoroutine(Type());
        botaoContinue.SetActive(false);
        if (sentences[index].Contains("Ada"))
        {
            dialogueText.color = new Color32(0, 255, 205, 255);
            animatorJogador.SetBool("falando", true);
            animatorPessoa1.SetBool("falando", false);
            animatorPessoa2.SetBool("falando", false);
        }
        else
        {
            dialogueText.color = new Color(255f, 255f, 255f);
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
            animatorPessoa2.SetBool("falando", true);
        }
    }


    void EndDialogue()
    {
        caixaDialogo.SetActive(false);
        music.AumentaVolume();

        animatorFesta.SetBool("Flash", true);
        foto.SetActive(true);

        animatorJogador.SetBool("falando", false);
        animatorPessoa1.SetBool("falando", false);
        animatorPessoa2.SetBool("falando", false);

        botoes.SetActive(true);
    }

    IEnumerator Type()
    {
        // Appends one character per wait. At typingSpeed 0.02, a 50-character sentence takes about
        // one second, and each wait lasts at least one frame.
        foreach (char letter in sentences[index].ToCharArray())
        {
            // Passes the count from before this letter. It is only incremented here, so it keeps
            // counting across sentences.
            PlaySound(dialogueText.maxVisibleCharacters);
            dialogueText.text += letter;
            dialogueText.maxVisibleCharacters++;
            yield return new WaitForSeconds(typingSpeed);
        }
    }

    public void DisplayNextScene()
    {
        // Loads the scene that follows the current one in build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    private void PlaySound(int charactersPlayed)
    {
        // Plays a click on counts 0, 5, 10 and so on. Each click gets a random pitch between
        // minPitch and maxPitch.
        if (charactersPlayed % 5 == 0)
        {
            audioSource.pitch = Random.Range(minPitch, maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }
}
