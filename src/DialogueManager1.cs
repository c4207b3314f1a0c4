using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Typed dialogue between Ada and Pessoa1 that ends by showing the scene button instead of changing
/// scene itself.
/// </summary>
public class DialogueManager1 : MonoBehaviour //dialogo intercalado entre Ada e Pessoa1.
{
    public TextMeshProUGUI dialogueText;
    public GameObject caixaDialogo; //abre e fecha a caixa de diálogo.
    public GameObject botaoDialogo; //botão enable de onde o dialogo vai aparecer.
    public GameObject botaoCena; //abrir a sceneGame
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
    /// Needs a MusicaManager in the scene; it lowers the music to 0.15 and creates the typing audio
    /// source.
    /// </summary>
    public void StartDialogue() //determina que o diálogo vai começar.
    {
        music = FindObjectOfType<MusicaManager>();
        music.AbaixaVolume(0.15f);
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = volume;

        caixaDialogo.SetActive(true); //vai ativar o prefab caixa diálogo.
        botaoDialogo.SetActive(false);
        StartCoroutine(Type()); //função que vai determinar os falas das personagens.
        // Continue is hidden while typing; Update shows it when the sentence is complete.
        botaoContinue.SetActive(false); //desativa o botão continuar.


        // Any sentence containing "Ada" is treated as Ada speaking, which sets the colour and the
        // speaking animation.
        if (sentences[index].Contains("Ada"))//vai animar o robo caso seja a fala dele
        {
            dialogueText.color = new Color32(0, 255, 205, 255);
            animatorJogador.SetBool("falando", true);
            animatorPessoa1.SetBool("falando", false);
        }

        else //vai animar o outro personagem caso seja a fala dele
        {
            dialogueText.color = new Color(255f, 255f, 255f);//muda a cor da fonte em uma tentativa de diferenciar os personagens tambem
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
        }
        
    }

    /// <summary>
    /// Shows continue once the typed text matches the whole current sentence.
    /// </summary>
    public void Update() //update que vai determinar que, quando o texto estiver na sentença, o botão vai ativar.
    {
        if (dialogueText.text == sentences[index])
        {
            botaoContinue.SetActive(true);
        }
    }

    public void DisplayNextSentence() //função para prosseguir com as sentenças e determinar quando elas vão acabar.
    {
        botaoContinue.SetActive(false);
        // On the last sentence the scene button is shown and the dialogue closes, with no scene
        // change here.
        if (index == sentences.Length - 1) //se a sentença chegar no seu final, então ela finaliza e desativa o diálogo.
        {
            botaoCena.SetActive(true);
            EndDialogue();
            return;
            
        }

        index++; //adiciona mais 1 sentenças, deixando 1 para a próxima.
        // The text is emptied so the next sentence is typed from the start.
        dialogueText.text = ""; //mantém o box de diálogo, com a fonte vazia para a próxima sentença.
        StartCoroutine(Type());
        botaoContinue.SetActive(false);

        if (sentences[index].Contains("Ada"))//animar robo quando sua fala
        {
            dialogueText.color = new Color32(0, 255, 205, 255);
            animatorJogador.SetBool("falando", true);
            animatorPessoa1.SetBool("falando", false);
        }

        else //animar o outro personagem quando a fala dele
        {
            dialogueText.color = new Color(255, 255, 255);
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
        }
    }

    /// <summary>
    /// Hides the box, restores the music and stops both speaking animations so they do not stay
    /// active.
    /// </summary>
    void EndDialogue() //final da caixa de diálogo 
    {
        caixaDialogo.SetActive(false);
        music.AumentaVolume();
        
        animatorJogador.SetBool("falando", false);
        animatorPessoa1.SetBool("falando", false);
    }

    /// <summary>
    /// One character is added per typingSpeed seconds, and the click sound plays on every fifth
    /// visible character.
    /// </summary>
    IEnumerator Type()
    {
        foreach(char letter in sentences[index].ToCharArray()) //para cada letra que está contida na frase, a letra será escrita de forma invisivel até a frase terminar, aparecendo de vez o texto taod.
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

    /// <summary>
    /// The remainder test gives one click per 5 characters, at counts 0, 5, 10 and so on.
    /// </summary>
    private void PlaySound(int charactersPlayed)//função para puxar o audio da escrita das sentenças
    {
        if (charactersPlayed % 5 == 0)
        {
            audioSource.pitch = Random.Range(minPitch, maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }
}
