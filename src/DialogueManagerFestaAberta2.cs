/*
 * Plays a typed-out dialogue that ends with a circle fade. StartDialogue opens the box, lowers the
 * music and starts typing sentences[0], and each DisplayNextSentence call moves to the next line
 * until a call on the last one runs EndDialogue. Type appends one character every typingSpeed
 * seconds, PlaySound clicks on every fifth visible-character count, and Update turns on the
 * continue button once the text equals the whole sentence. Lines containing "Ada" are tinted and
 * animate the player as speaker; other lines animate both other people. StartDialogue must run
 * first, because it creates the AudioSource that typing plays through.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using System;
using Random = UnityEngine.Random;

public class DialogueManagerFestaAberta2 : MonoBehaviour
{
    public TextMeshProUGUI dialogueText;
    public float typingSpeed = 0.02f;
    public GameObject caixaDialogo;
    public GameObject botaoDialogo;
    public GameObject botaoCena;

    /// <summary>
    /// Position in sentences of the line being shown. Only DisplayNextSentence moves it forward.
    /// </summary>
    private int index;
    public GameObject botaoContinue;

    public GameObject foto;
    public GameObject botoes;
    public CircleFade circle;
    [Range(1f, 3f)]
    [SerializeField] private float minPitch = 1f;
    [Range(1f, 3f)]
    [SerializeField] private float maxPitch = 3f;
    [Range(0f, 10f)]
    [SerializeField] private float volume = 0.5f;

    public MusicaManager music;

    [SerializeField] private AudioClip teclaSound;
    private AudioSource audioSource;

    [TextArea(3, 10)]
    public string[] sentences;

    public Animator animatorJogador;
    public Animator animatorPessoa1;
    public Animator animatorPessoa2;

    public void StartDialogue()
    { 
        music = FindObjectOfType<MusicaManager>();
        music.AbaixaVolume(0.15f);

        // The source is created here, so PlaySound has no AudioSource to use until this method has
        // run.
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = volume;

        caixaDialogo.SetActive(true);
        StartCoroutine(Type());

        // The speaker is chosen by substring, so any line with "Ada" anywhere in it counts as the
        // player speaking.
        if (sentences[index].Contains("Ada"))
        {
            dialogueText.color = new Color32(0, 255, 205, 255);
            animatorJogador.SetBool("falando", true);
            animatorPessoa1.SetBool("falando", false);
            animatorPessoa2.SetBool("falando", false);
        }
        else
        {
            dialogueText.color = new Color(255, 255, 255);
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
            animatorPessoa2.SetBool("falando", true);
        }

        botaoContinue.SetActive(false);
        foto.SetActive(false);
        botoes.SetActive(false);
    }

    public void Update()
    {
       
        // This runs every frame, so sentences must hold at least one line. The button appears only
        // after Type has appended the whole sentence.
        if (dialogueText.text == sentences[index])
        {
            botaoContinue.SetActive(true);
        }
    }

    public void DisplayNextSentence()
    {
        botaoContinue.SetActive(false);
        // On the last line, another click ends the dialogue instead of moving past the end of the
        // array.
        if (index == sentences.Length - 1)
        {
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
            animatorPessoa2.SetBool("falando", false);
        }
        else
        {
            dialogueText.color = new Color(255, 255, 255);
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
            animatorPessoa2.SetBool("falando", true);
        }
    }

    /// <summary>
    /// Restores the music to MusicaManager's initialVolume, stops every talking animation, then
    /// hands off to circle's FadeToQuarto4.
    /// </summary>
    void EndDialogue()
    {
        caixaDialogo.SetActive(false);
        music.AumentaVolume();
        animatorJogador.SetBool("falando", false);
        animatorPessoa1.SetBool("falando", false);
        animatorPessoa2.SetBool("falando", false);
        circle.FadeToQuarto4();
    }

    IEnumerator Type()
    {
        foreach (char letter in sentences[index].ToCharArray())
        {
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

    private void PlaySound(int charactersPlayed)
    {
        // Counts 0, 5 and 10 play a click at a pitch drawn between minPitch and maxPitch, while
        // counts 1 to 4 stay silent.
        if(charactersPlayed % 5 == 0)
        {
            audioSource.pitch = Random.Range(minPitch, maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }
}
