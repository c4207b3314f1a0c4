/*
 * Plays an opening dialogue automatically, then offers three buttons that each reveal a scene.
 * Once all three scenes are visible, it starts a second dialogue. Start calls StartDialogue, and
 * DisplayNextSentence steps through the sentences until EndDialogue restores the music and shows
 * the buttons. Emprego1, Emprego2 and Emprego3 each hide their own button and activate their
 * scene, in any order. Update polls the three scenes and, guarded by booleano, calls
 * dialogo2.StartDialogue a single time.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DialogueManagerPositivo : MonoBehaviour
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
    public GameObject botao1;
    public GameObject botao2;
    public GameObject botao3;
    public GameObject cena1;
    public GameObject cena2;
    public GameObject cena3;
    public DialogueManagerFinal dialogo2;
    /// <summary>
    /// Not looked up in this class, so it must be assigned in the Inspector for EndDialogue's
    /// AumentaVolume call.
    /// </summary>
    public MusicaManager music;
    public Animator animatorJogador;
    public Animator animatorPessoa1;
    /// <summary>
    /// One-shot guard. While it is true, the first frame with all three scenes active starts
    /// dialogo2, and the flag is then cleared.
    /// </summary>
    public bool booleano = true;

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
        StartDialogue();
    }

    public void Update()
    {
        if (dialogueText.text == sentences[index])
        {
            botaoContinue.SetActive(true);
        }

        // activeSelf reads each object's own active flag, so a scene counts as shown even if a
        // parent is inactive.
        if(cena1.activeSelf && cena2.activeSelf && cena3.activeSelf && booleano == true)
        {
            // The flag is cleared before the call. Otherwise dialogo2.StartDialogue would run
            // again every frame, each time adding an AudioSource and a new Type coroutine.
            booleano = false;
            dialogo2.StartDialogue();
        }
    }

    public void DisplayNextSentence()
    {
        botaoContinue.SetActive(false);
        // Ending on the last sentence is what makes the three choice buttons appear.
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
        music.AumentaVolume();

        caixaDialogo.SetActive(false);

        // The choice buttons appear only after the last sentence. Each Emprego method then hides
        // one of them.
        botao1.SetActive(true);
        botao2.SetActive(true);
        botao3.SetActive(true);
        
        animatorJogador.SetBool("falando", false);
        animatorPessoa1.SetBool("falando", false);
    }

    IEnumerator Type()
    {
        foreach (char letter in sentences[index].ToCharArray())
        {
            // The counter is never reset here, so the click rhythm runs across sentences.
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
    /// Button handler that swaps button 1 for its scene. Calling it again just reapplies the same
    /// states.
    /// </summary>
    public void Emprego1()
    {
        botao1.SetActive(false);
        cena1.SetActive(true);
    }
    public void Emprego2()
    {
        botao2.SetActive(false);
        cena2.SetActive(true);
    }
    public void Emprego3()
    {
        botao3.SetActive(false);
        cena3.SetActive(true);
    }

    private void PlaySound(int charactersPlayed)
    {
        // Clicks on counts 0, 5, 10 and so on, at a random pitch between minPitch and maxPitch.
        if (charactersPlayed % 5 == 0)
        {
            audioSource.pitch = Random.Range(minPitch, maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }
}
