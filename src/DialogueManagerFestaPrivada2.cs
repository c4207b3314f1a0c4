/*
 * Types out a sequence of dialogue lines and closes with a circle fade. StartDialogue lowers the
 * music, shows the box, hides foto and botoes and starts typing sentences[0], and
 * DisplayNextSentence steps forward one line per call until the last one calls EndDialogue. The
 * Type coroutine adds one character each typingSpeed seconds, PlaySound clicks on every fifth
 * visible-character count, and Update shows continue when the text matches the full sentence.
 * Lines containing "Ada" are tinted and animate the player; the rest animate both other people.
 * Call StartDialogue first, since it adds the AudioSource used while typing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using System;
using Random = UnityEngine.Random;

public class DialogueManagerFestaPrivada2 : MonoBehaviour
{
    public TextMeshProUGUI dialogueText;
    public float typingSpeed = 0.02f;
    public GameObject caixaDialogo;
    public GameObject botaoDialogo;
    public GameObject botaoCena;

    /// <summary>
    /// Which entry of sentences is on screen. It only increases, in DisplayNextSentence.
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

        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = volume;

        caixaDialogo.SetActive(true);
        StartCoroutine(Type());

        // Any line with the substring "Ada" is treated as spoken by the player.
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
       
        // Because this runs each frame, sentences must not be empty. The button shows only once
        // the typed text equals the full sentence.
        if (dialogueText.text == sentences[index])
        {
            botaoContinue.SetActive(true);
        }
    }

    public void DisplayNextSentence()
    {
        botaoContinue.SetActive(false);
        // On the last line, the click calls EndDialogue instead of incrementing index.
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
    /// Brings the music back to MusicaManager's initialVolume, clears all talking flags, then calls
    /// circle's FadeToQuarto4.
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
        // Counts 0, 5 and 10 trigger a click with a pitch in the minPitch to maxPitch range, while
        // counts in between are silent.
        if(charactersPlayed % 5 == 0)
        {
            audioSource.pitch = Random.Range(minPitch, maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }
}
