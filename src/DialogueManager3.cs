using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Typed Ada and Pessoa1 dialogue that shows the scene button after the last sentence.
/// </summary>
public class DialogueManager3 : MonoBehaviour //dialogo intercalado entre Ada e Pessoa1.
{
    public TextMeshProUGUI dialogueText;
    public GameObject caixaDialogo; //abre e fecha a caixa de diálogo.
    public GameObject botaoDialogo; //botão enable de onde o dialogo vai aparecer.
    public GameObject botaoCena; //abrir a scene
    private int index; //numeração das sentences para seguir na ordem correta.
    public GameObject botaoContinue; //ativação do botão para prosseguir o diálogo.
    public MusicaManager music;
    public Animator animatorJogador;
    public Animator animatorPessoa1; //anim
    [Range(1f, 3f)]
    [SerializeField] private float minPitch = 1.0f;
    [Range(1f, 3f)]
    [SerializeField] private float maxPitch = 3.0f;
    [Range(0.0f, 10f)]
    [SerializeField] private float volume = 0.5f;
    [SerializeField] private AudioClip teclaSound;
    private AudioSource audioSource;
    [TextArea(3, 10)]
    public string[] sentences; //método de sentenças gigantes.
    public float typingSpeed = 0.02f;

    /// <summary>
    /// Lowers the music, hides the button that opened the dialogue, and types the current sentence.
    /// </summary>
    public void StartDialogue() //determina que o diálogo vai começar.
    {
        music = FindObjectOfType<MusicaManager>();
        music.AbaixaVolume(0.15f);
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = volume;

        caixaDialogo.SetActive(true); //vai ativar o prefab caixa diálogo.
        botaoDialogo.SetActive(false);
        StartCoroutine(Type());//função que vai determinar os falas das personagens.

        // A sentence containing "Ada" anywhere is treated as Ada's line.
        if (sentences[index].Contains("Ada"))//vai animar o robo caso seja a fala dele
        {
            dialogueText.color = new Color32(0, 255, 205, 255);
            animatorJogador.SetBool("falando", true);
            animatorPessoa1.SetBool("falando", false);

        }

        else //vai animar o outro personagem quando a fala dele
        {
            dialogueText.color = new Color(255, 255, 255);
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
        }
        botaoContinue.SetActive(false);//desativa o botão continuar

    }

    /// <summary>
    /// Continue appears only after the whole sentence has been typed.
    /// </summary>
    public void Update()//update que vai determinar que, quando o texto estiver na sentença, o botão vai ativar.
    {
        if (dialogueText.text == sentences[index])
        {
            botaoContinue.SetActive(true);
        }
    }

    public void DisplayNextSentence()//função para prosseguir com as sentenças e determinar quando elas vão acabar.
    {
        botaoContinue.SetActive(false);
        // On the last sentence the dialogue closes first, then the scene button is shown.
        if (index == sentences.Length - 1)//se a sentença chegar no seu final, então ela finaliza e desativa o diálogo.
        {
            EndDialogue();
            botaoCena.SetActive(true);
            return;

        }

        index++; //adiciona mais 1 sentenças, deixando 1 para a próxima.
        // The text is reset so typing and the completion check start fresh for the new sentence.
        dialogueText.text = "";
        StartCoroutine(Type());
        botaoContinue.SetActive(false);

        if (sentences[index].Contains("Ada"))//animar robo quando sua fala
        {
            dialogueText.color = new Color32(0, 255, 205, 255);
            animatorJogador.SetBool("falando", true);
            animatorPessoa1.SetBool("falando", false);
        }

        else//animar o outro personagem quando a fala dele
        {
            dialogueText.color = new Color(255, 255, 255);
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
        }
    }

    /// <summary>
    /// Restores the music and turns off both speaking animations when the dialogue closes.
    /// </summary>
    void EndDialogue() //final da caixa de diálogo 
    {
        caixaDialogo.SetActive(false);
        music.AumentaVolume();
        //desativa animação falando. por algum motivo ela continuava ativada ao trocar de cena.
        animatorJogador.SetBool("falando", false);
        animatorPessoa1.SetBool("falando", false);
    }

    /// <summary>
    /// Types one character per typingSpeed seconds; the sound is tied to the visible-character
    /// count.
    /// </summary>
    IEnumerator Type()
    {
        foreach (char letter in sentences[index].ToCharArray())//para cada letra que está contida na frase, a letra será escrita de forma invisivel até a frase terminar, aparecendo de vez o texto taod.
        {
            PlaySound(dialogueText.maxVisibleCharacters);
            dialogueText.text += letter;
            dialogueText.maxVisibleCharacters++;
            yield return new WaitForSeconds(typingSpeed);
        }

    }

    public void DisplayNextScene()//função de passar a scene
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// Every fifth character, for example counts 0, 5 and 10, plays a click at a random pitch.
    /// </summary>
    private void PlaySound(int charactersPlayed)
    {
        if (charactersPlayed % 5 == 0)
        {
            audioSource.pitch = Random.Range(minPitch, maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }
}
