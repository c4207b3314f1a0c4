/*
 * Types a sequence of dialogue lines one character at a time and lets the player page through
 * them. StartDialogue must run first, since it finds the MusicaManager and adds the AudioSource
 * that later calls rely on. DisplayNextSentence and Update share index, and Update unlocks
 * botaoContinue once the current line is fully typed. Advancing past the final line hands off to
 * EndDialogue, which hides the box, restores the music, stops both talking animations and calls
 * circle.FadeToLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class DialogueManagerNaoCompart : MonoBehaviour
{
    public TextMeshProUGUI dialogueText;
    public GameObject caixaDialogo;
    private int index;
    public GameObject botaoContinue;
    public GameObject foto;
    public GameObject escolhas;
    public CircleFade circle;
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
        // The coroutine's first step runs immediately, so the first character is already shown by
        // the time the colour and animators are set below.
        StartCoroutine(Type());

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

        // foto and escolhas stay hidden for the whole dialogue; nothing in this class turns them
        // back on.
        botaoContinue.SetActive(false);
        foto.SetActive(false);
        escolhas.SetActive(false);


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
            EndDialogue();
            return;
        }
        index++;
        // Clearing first matters: Type appends to the existing text, and Update compares the whole
        // text with the new sentence.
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


    private void EndDialogue()
    {
        caixaDialogo.SetActive(false);
        music.AumentaVolume();
        animatorJogador.SetBool("falando", false);
        animatorPessoa1.SetBool("falando", false);
        circle.FadeToLevel();

    }

    IEnumerator Type()
    {
        foreach (char letter in sentences[index].ToCharArray())
        {
            // Called before the increment, so characters 0, 5, 10 and onward click; this class
            // does not reset maxVisibleCharacters between lines.
            PlaySound(dialogueText.maxVisibleCharacters);
            dialogueText.text += letter;
            dialogueText.maxVisibleCharacters++;
            yield return new WaitForSeconds(typingSpeed);
        }
    }

    public void DisplayNextScene()
    {
        // Loads the next build index, so the active scene must not be the last one in the build
        // settings.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }


    private void PlaySound(int charactersPlayed)
    {
        if (charactersPlayed % 5 == 0)
        {
            audioSource.pitch = Random.Range(minPitch,
                maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }
}
