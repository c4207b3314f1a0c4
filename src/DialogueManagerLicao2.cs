/*
 * Runs a scripted dialogue that starts by itself when the scene starts. As the sentence index
 * reaches set values, it shows or hides illustration objects. Start calls StartDialogue, which
 * lowers the shared music and types the first sentence. DisplayNextSentence, called by a UI
 * button, advances index and types the next one. Update reveals the continue button when a
 * sentence is finished and uses index to decide which illustration is visible. EndDialogue
 * restores the music, clears the animations and starts a circle fade.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DialogueManagerLicao2 : MonoBehaviour
{
    public float typingSpeed = 0.02f;

    public TextMeshProUGUI dialogueText;
    public GameObject caixaDialogo;

    [TextArea(3, 10)] public string[] sentences;

    /// <summary>
    /// Update reads this every frame to choose the visible illustration, so changing the sentence
    /// order changes what appears on screen.
    /// </summary>
    private int index;
    public GameObject botaoContinue;
    public GameObject pegada;
    public GameObject redes;
    public GameObject platform;
    public GameObject platform2;
    public GameObject privacidade;
    public GameObject peg;

    public Animator animatorPeg;
    public MusicaManager music;
    public CircleFade circle;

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
        // Lowers the found MusicaManager's volume. EndDialogue later calls AumentaVolume on the
        // same reference.
        music = FindObjectOfType<MusicaManager>();
        music.AbaixaVolume(0.15f);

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

    private void Start()
    {
        // Because StartDialogue is called from Start, the dialogue begins as soon as the object
        // starts, with no trigger needed.
        StartDialogue();
    }

    public void Update()
    {
        if (dialogueText.text == sentences[index])
        {
            botaoContinue.SetActive(true);
        }

        // These checks run every frame but only match exact index values. Since index rises by one
        // per press, each value is passed once, and its changes repeat harmlessly while index
        // stays there.
        if(index == 1)
        {
            pegada.SetActive(true);
        }

        if (index == 5)
        {
            pegada.SetActive(false);
            redes.SetActive(true);
        }

        // At 8 the redes image gives way to platform. At 12 platform is hidden, and nothing new
        // appears until index 14.
        if (index == 8)
        {
            redes.SetActive(false);
            platform.SetActive(true);
        }

        if (index == 12)
        {
            platform.SetActive(false);
        }

        if (index == 14)
        {
            platform2.SetActive(true);
        }

        // From 16 onward privacidade replaces platform2. It stays visible until index 22.
        if (index == 16)
        {
            platform2.SetActive(false);
            privacidade.SetActive(true);
        }

        if (index == 22)
        {
            privacidade.SetActive(false);
        }

        // peg stays visible from the start and is hidden only when the dialogue reaches index 29.
        if (index == 29)
        {
            peg.SetActive(false);
        }
    }

    public void DisplayNextSentence()
    {
        botaoContinue.SetActive(false);
        // For example, with 30 sentences, a press at index 29 ends the dialogue instead of
        // incrementing.
        if (index == sentences.Length - 1)
        {
            EndDialogue();
            return;
        }
        index++;
        // Type appends to the existing text, so the text is cleared before each new sentence.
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

        animatorJogador.SetBool("falando", false);
        animatorPessoa1.SetBool("falando", false);

        // The fade comes last, after the box is hidden and the talking animations are cleared.
        circle.FadeToLevel();
    }

    IEnumerator Type()
    {
        foreach (char letter in sentences[index].ToCharArray())
        {
            // The count is not reset between sentences, so the click every fifth letter continues
            // on from the previous sentence.
            PlaySound(dialogueText.maxVisibleCharacters);
            dialogueText.text += letter;
            dialogueText.maxVisibleCharacters++;
            yield return new WaitForSeconds(typingSpeed);
        }
    }

    public void DisplayNextScene()
    {
        // Loads the next scene by build index.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    private void PlaySound(int charactersPlayed)
    {
        // Clicks only when the count is a multiple of 5, each time at a random pitch.
        if (charactersPlayed % 5 == 0)
        {
            audioSource.pitch = Random.Range(minPitch, maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }
}
