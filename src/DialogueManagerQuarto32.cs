/*
 * Runs a follow-up dialogue and, when it ends, fades to one of two destinations depending on a
 * static flag. StartDialogue lowers the shared music, hides pessoal and rede, and types the first
 * sentence. DisplayNextSentence walks through the rest. privarTrue sets the flag, and EndDialogue
 * reads it to choose between FadeToFestaPrivada and FadeToFestaAberta.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DialogueManagerQuarto32 : MonoBehaviour
{
    public float typingSpeed = 0.02f;
    public TextMeshProUGUI dialogueText;
    public GameObject caixaDialogo;
    public GameObject botaoDialogo;
    public GameObject botaoCena;
    [TextArea(3, 10)]
    public string[] sentences;
    private int index;
    public GameObject botaoContinue;
    /// <summary>
    /// Static, so every instance shares one value and it outlives this object. Only privarTrue
    /// writes it here, and only to true; nothing in this class sets it back to false.
    /// </summary>
    public static bool privar;
    public GameObject pessoal;
    public GameObject rede;
    public CircleFade circle;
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
        
        music = FindObjectOfType<MusicaManager>();
        music.AbaixaVolume(0.15f);

        // Hides both objects before the new dialogue starts typing, so neither stays visible
        // behind the box.
        pessoal.SetActive(false);
        rede.SetActive(false);

        // Adds the click source PlaySound uses. It must exist before Type runs on the line after
        // next.
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = volume;
        caixaDialogo.SetActive(true);
        StartCoroutine(Type());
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
        if (dialogueText.text == sentences[index])
        {
            botaoContinue.SetActive(true);
        }
    }

    public void DisplayNextSentence()
    {
        botaoContinue.SetActive(false);
        if (index == sentences.Length - 1)
        {
            // The final sentence leads to EndDialogue, where the fade destination is chosen.
            EndDialogue();
            return;
        }
        index++;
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

        // When the flag is true, the fade goes through FadeToFestaPrivada. If the flag is false,
        // or was never set because a static bool defaults to false, FadeToFestaAberta is used.
        if (privar == true)
        {
            circle.FadeToFestaPrivada();
        }
        else
        {
            circle.FadeToFestaAberta();
        }

        animatorJogador.SetBool("falando", false);
        animatorPessoa1.SetBool("falando", false);
    }

    IEnumerator Type()
    {
        foreach (char letter in sentences[index].ToCharArray())
        {
            // The count is shared across sentences, so clicks keep a fifth-character rhythm over
            // the whole dialogue.
            PlaySound(dialogueText.maxVisibleCharacters);
            dialogueText.text += letter;
            dialogueText.maxVisibleCharacters++;
            yield return new WaitForSeconds(typingSpeed);
        }
    }

    public void DisplayNextScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// Lets a UI button set the shared flag. It must be called before EndDialogue to change the
    /// destination.
    /// </summary>
    public void privarTrue()
    {
        privar = true;
    }

    private void PlaySound(int charactersPlayed)
    {
        // Clicks only on multiples of 5, each at a random pitch in the minPitch to maxPitch range.
        if (charactersPlayed % 5 == 0)
        {
            audioSource.pitch = Random.Range(minPitch, maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }
}
