/*
 * Runs a dialogue while the rede object is shown, then offers buttons whose handlers swap which
 * object is visible. StartDialogue lowers the shared music, hides the exclamation marker, shows
 * rede and types the first sentence. DisplayNextSentence steps through the rest. EndDialogue shows
 * botoes and restores the music. EscolheuSim, EscolheuNao and EscolhaPrivar move the display
 * between rede, postagem and pessoal, and DesativarBotoes hides the buttons again.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DialogueManagerQuarto3 : MonoBehaviour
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
    public GameObject exclamacao;
    public GameObject rede;
    public GameObject postagem;
    public GameObject pessoal;
    public GameObject botoes;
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
        // Lowers the volume of the MusicaManager found in the scene. EndDialogue raises it again
        // through the same reference.
        music.AbaixaVolume(0.15f);

        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = volume;
        caixaDialogo.SetActive(true);
        // The button is hidden before typing starts. Update turns it back on once the text matches
        // the full sentence.
        botaoContinue.SetActive(false);
        exclamacao.SetActive(false);
        // The choice handlers later replace rede, so it must be active before the buttons appear.
        rede.SetActive(true);
        StartCoroutine(Type());
        // If the sentence contains "Ada", it is tinted and animates the player. Any other sentence
        // animates the other character.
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
        // On the last sentence this ends the dialogue and shows the buttons instead of advancing.
        // index stays unchanged.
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
        // Shown in the same frame the dialogue box is hidden, so the choices replace the box.
        botoes.SetActive(true);
        caixaDialogo.SetActive(false);

        music.AumentaVolume();

        animatorJogador.SetBool("falando", false);
        animatorPessoa1.SetBool("falando", false);
    }

    IEnumerator Type()
    {
        foreach (char letter in sentences[index].ToCharArray())
        {
            // maxVisibleCharacters only grows, so the fifth-character click rhythm runs over the
            // whole dialogue.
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
    /// The "Sim" path: rede gives way to postagem. From there, EscolhaPrivar can still switch to
    /// pessoal.
    /// </summary>
    public void EscolheuSim()
    {
        rede.SetActive(false);
        postagem.SetActive(true);
    }

    /// <summary>
    /// The "Nao" path goes straight from rede to pessoal, so both paths can end with pessoal
    /// visible.
    /// </summary>
    public void EscolheuNao()
    {
        rede.SetActive(false);
        pessoal.SetActive(true);
    }

    /// <summary>
    /// Only swaps postagem for pessoal. It leaves rede alone, which EscolheuSim has already hidden.
    /// </summary>
    public void EscolhaPrivar()
    {
        postagem.SetActive(false);
        pessoal.SetActive(true);
    }

    private void PlaySound(int charactersPlayed)
    {
        // Plays a click at a random pitch on counts 0, 5, 10 and so on.
        if (charactersPlayed % 5 == 0)
        {
            audioSource.pitch = Random.Range(minPitch, maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }

    public void DesativarBotoes()
    {
        // Undoes the botoes.SetActive(true) done in EndDialogue.
        botoes.SetActive(false);
    }
}
