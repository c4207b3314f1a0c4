using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Typed dialogue: each sentence appears letter by letter, and a sentence containing "Ada" switches
/// the colour and the speaking animation to Ada.
/// </summary>
public class DialogueManager0 : MonoBehaviour //dialogo intercalado entre Ada e Pessoa1.
{
    public TextMeshProUGUI dialogueText;
    public GameObject caixaDialogo; //abre e fecha a caixa de diálogo.
    public GameObject botaoDialogo; //botão enable de onde o dialogo vai aparecer.
    private int index; //numeração das sentences para seguir na ordem correta.
    public GameObject botaoContinue; //ativação do botão para prosseguir o diálogo.
    public CircleFade circle;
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
    /// Lowers the music, creates the typing audio source, and shows the first sentence at the
    /// current index.
    /// </summary>
    public void StartDialogue() //determina que o diálogo vai começar.
    {
        // Looks up the music manager at run time, so one must exist in the scene, or the next line
        // fails.
        music = FindObjectOfType<MusicaManager>();
        music.AbaixaVolume(0.15f);
        // The audio source is created here, so PlaySound only works after StartDialogue has run.
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = volume;

        caixaDialogo.SetActive(true); //vai ativar o prefab caixa diálogo.
        botaoDialogo.SetActive(false);
        StartCoroutine(Type());//função que vai determinar os falas das personagens.

        // Sentences are assigned to Ada by searching for "Ada" anywhere in the text, so a line
        // that only mentions Ada also counts as hers.
        if (sentences[index].Contains("Ada")) //vai animar o robo caso seja a fala dele
        {
            dialogueText.color = new Color32(0, 255, 205, 255);
            animatorJogador.SetBool("falando", true);
            animatorPessoa1.SetBool("falando", false);

        }

        else//vai animar o outro personagem quando for a fala dele
        {
            dialogueText.color = new Color(255, 255, 255);
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
        }
        // Continue stays hidden until Update sees that the full sentence has been typed.
        botaoContinue.SetActive(false);//desativa o botão continuar

    }

    /// <summary>
    /// Continue appears only when the text shown equals the current sentence, that is, when typing
    /// is complete.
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
        // On the last sentence the dialogue ends instead of moving the index on, so the index
        // never passes Length - 1.
        if (index == sentences.Length - 1) //se a sentença chegar no seu final, então ela finaliza e desativa o diálogo.
        {
            EndDialogue();
            return;

        }

        index++; //adiciona mais 1 sentenças, deixando 1 para a próxima.
        // The text is cleared before typing starts, so Update's comparison waits for the new
        // sentence to be complete.
        dialogueText.text = ""; //mantém o box de diálogo, com a fonte vazia para a próxima sentença.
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
            dialogueText.color = new Color(255,255,255);
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
        }
    }

    void EndDialogue()//final da caixa de diálogo 
    {
        caixaDialogo.SetActive(false);
        music.AumentaVolume();
        // Final scenes of the story fade to "FIM"; the others fade to the next in build order.
        if (SceneManager.GetActiveScene().name == "CenaPositivaMax" || SceneManager.GetActiveScene().name == "CenaPositiva2" || SceneManager.GetActiveScene().name == "CenaPositiva1" || SceneManager.GetActiveScene().name == "CenaNegativa")//se for a última da história, carrega a tela FIM
        {
            circle.FadeToFim();
            //desativa animação falando. por algum motivo ela continuava ativada ao trocar de cena.
            animatorJogador.SetBool("falando", false);

        }
        else
        {
            // FadeToLevel relies on the animation event to load the next scene in build order.
            circle.FadeToLevel();//passa de cena ao termino do dialogo
        }
        animatorJogador.SetBool("falando", false);
        //desativa animação falando. por algum motivo ela continuava ativada ao trocar de cena.
        animatorPessoa1.SetBool("falando", false);
    }

    /// <summary>
    /// Adds one character every typingSpeed seconds; with 0.02 a 50-character sentence takes about
    /// 1 second.
    /// </summary>
    IEnumerator Type()
    {
        foreach (char letter in sentences[index].ToCharArray()) //para cada letra que está contida na frase, a letra será escrita de forma invisivel até a frase terminar, aparecendo de vez o texto taod.
        {
            // The count is read before it is increased, so the sound plays at counts 0, 5, 10 and
            // so on.
            PlaySound(dialogueText.maxVisibleCharacters);
            dialogueText.text += letter;
            dialogueText.maxVisibleCharacters++;
            yield return new WaitForSeconds(typingSpeed);
        }

    }

    public void DisplayNextScene() //função de passar a scene
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// Plays the key click on every fifth character, with a random pitch between minPitch and
    /// maxPitch.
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
