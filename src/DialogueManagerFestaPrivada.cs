/*
 * Plays a typed-out dialogue that ends in a photo flash. StartDialogue opens the box, lowers the
 * music, hides exclamacao and starts typing sentences[0], and each DisplayNextSentence call
 * advances one line. Type appends one character every typingSpeed seconds, PlaySound clicks on
 * every fifth visible-character count, and Update reveals the continue button once the whole
 * sentence is on screen. Lines containing "Ada" tint the text and animate the player; other lines
 * animate both other people. StartDialogue must come first, since it creates the AudioSource used
 * while typing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using System;
using Random = UnityEngine.Random;

public class DialogueManagerFestaPrivada : MonoBehaviour
{
    public TextMeshProUGUI dialogueText;
    public float typingSpeed = 0.02f;
    public GameObject caixaDialogo;
    public GameObject botaoDialogo;
    public GameObject botaoCena;

    /// <summary>
    /// Index into sentences of the current line. It is advanced only by DisplayNextSentence.
    /// </summary>
    private int index;
    public GameObject botaoContinue;

    public GameObject foto;
    public GameObject exclamacao;
    public GameObject botoes;
    [Range(1f, 3f)]
    [SerializeField] private float minPitch = 1f;
    [Range(1f, 3f)]
    [SerializeField] private float maxPitch = 3f;
    [Range(0f, 10f)]
    [SerializeField] private float volume = 0.5f;

    public Animator animatorFesta;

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

        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = volume;

        caixaDialogo.SetActive(true);
        StartCoroutine(Type());

        // A line counts as the player's when it contains "Ada" anywhere, not only as a prefix.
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
        exclamacao.SetActive(false);
    }

    public void Update()
    {
       
        // Checked every frame, so sentences needs at least one entry. Continue stays hidden until
        // Type has appended every character of the line.
        if (dialogueText.text == sentences[index])
        {
            botaoContinue.SetActive(true);
        }
    }

    public void DisplayNextSentence()
    {
        botaoContinue.SetActive(false);
        // A click on the final line ends the dialogue rather than stepping index past the array.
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
    /// Restores the music to MusicaManager's initialVolume, sets the Flash flag, and shows foto and
    /// botoes instead of changing scene.
    /// </summary>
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
        // For example, counts 0, 5 and 10 click at a random pitch between minPitch and maxPitch,
        // while 1 to 4 make no sound.
        if(charactersPlayed % 5 == 0)
        {
            audioSource.pitch = Random.Range(minPitch, maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }
}
