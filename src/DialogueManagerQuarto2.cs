/*
 * Runs a typewriter dialogue that also drives a few scene objects. StartDialogue lowers the music,
 * opens the box, hides exclamacao and types sentences[0]. DisplayNextSentence advances index and
 * shows site when the third line begins. Update enables botaoContinue once the typed text equals
 * the current line, which is the only way the player can advance. EndDialogue closes the box,
 * shows botao and restores the music without changing scene; CriarSenha and DesativarBotao are
 * standalone calls that toggle site, criar and botao.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class DialogueManagerQuarto2 : MonoBehaviour     
{
    public TextMeshProUGUI dialogueText;
    public GameObject caixaDialogo;
    public GameObject botaoDialogo;
    public GameObject botaoCena;
    /// <summary>
    /// Shared line position, read by Update and Type and advanced only by DisplayNextSentence.
    /// </summary>
    private int index;
    public GameObject botaoContinue;
    public GameObject exclamacao;
    public GameObject site;
    public GameObject criar;
    public GameObject botao;

    public float typingSpeed = 0.02f;

    public MusicaManager music;
    public Animator animatorJogador;
    public Animator animatorPessoa1;
    [SerializeField] private AudioClip teclaSound;
    [Range(1f, 3f)]
    [SerializeField] private float minPitch = 1f;
    [Range(1f, 3f)]
    [SerializeField] private float maxPitch = 3f;
    [Range(0f, 10f)]
    [SerializeField] private float volume = 0.5f;
    private AudioSource audioSource;

    [TextAreaAttribute(3, 10)]
    public string[] sentences;

    public void StartDialogue()
    {
        music = GameObject.FindObjectOfType<MusicaManager>();
        music.AbaixaVolume(0.15f);

        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = volume;

        caixaDialogo.SetActive(true);
        StartCoroutine(Type());

        // Matching is a case-sensitive substring search, so any line that mentions "Ada" anywhere,
        // not only as a speaker tag, selects the player animator.
        if (sentences[index].Contains("Ada"))
        {
            dialogueText.color = new Color32(0, 255, 205, 255);
            animatorJogador.SetBool("falando", true);
            animatorPessoa1.SetBool("falando", false);
        }
        else
        {
            dialogueText.color = new Color(255, 255, 255);
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
        }

        botaoContinue.SetActive(false);
        exclamacao.SetActive(false);

    }

    public void Update()
    {
        if(dialogueText.text == sentences[index])
        {
            botaoContinue.SetActive(true);
        }
    }

    public void DisplayNextSentence()
    {
        botaoContinue.SetActive(false);
        // In a five-line dialogue, the press at index 4 ends it; index is never pushed past the
        // last entry.
        if(index == sentences.Length - 1)
        {
            EndDialogue();
            return;
        }
        index++;
        // `site` is shown once, when the third line starts, so `CriarSenha` can hide it again.
        if(index == 2)
        {
            site.SetActive(true);
        }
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
            dialogueText.color = new Color(255, 255, 255);
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
        }
    }

    /// <summary>
    /// Swaps the `site` object for the `criar` object.
    /// </summary>
    public void CriarSenha()
    {
        site.SetActive(false);
        criar.SetActive(true);
    }


    private void EndDialogue()
    {
        caixaDialogo.SetActive(false);
        // The dialogue ends by showing botao rather than changing scene; DesativarBotao hides it
        // again.
        botao.SetActive(true);
        music.AumentaVolume();
        animatorJogador.SetBool("falando", false);
        animatorPessoa1.SetBool("falando", false);


    }

    IEnumerator Type()
    {
        foreach (char letter in sentences[index].ToCharArray())
        {
            // Uses the count before the increment, so with a fresh counter the clicks fall on
            // characters 0, 5, 10 and so on.
            PlaySound(dialogueText.maxVisibleCharacters);
            dialogueText.text += letter;
            dialogueText.maxVisibleCharacters++;
            yield return new WaitForSeconds(typingSpeed);
        }
    }

    public void DisplayNextScene()
    {
        // Requires a following scene in the build settings.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    private void PlaySound(int charactersPlayed)
    {
        // The pitch is rerolled within minPitch to maxPitch for each click.
        if (charactersPlayed % 5 == 0)
        {
            audioSource.pitch = Random.Range(minPitch,
                maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }

    public void DesativarBotao()
    {
        botao.SetActive(false);
    }
}
