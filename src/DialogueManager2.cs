using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Typed Ada and Pessoa1 dialogue that shows the avancarCena button when it ends.
/// </summary>
public class DialogueManager2 : MonoBehaviour //dialogo intercalado entre Ada e Pessoa1.
{
    public TextMeshProUGUI dialogueText;
    public GameObject caixaDialogo; //abre e fecha a caixa de diálogo.
    private int index; //numeração das sentences para seguir na ordem correta.
    public GameObject botaoContinue; //ativação do botão para prosseguir o diálogo.
    public GameObject avancarCena;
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
    /// There is no trigger button to hide here; it lowers the music and starts typing the current
    /// sentence.
    /// </summary>
    public void StartDialogue() //determina que o diálogo vai começar.
    {
        // A MusicaManager must exist in the scene for the volume calls here and in EndDialogue.
        music = FindObjectOfType<MusicaManager>();
        music.AbaixaVolume(0.15f);
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = volume;

        caixaDialogo.SetActive(true); //vai ativar o prefab caixa diálogo.

        StartCoroutine(Type());//função que vai determinar os falas das personagens.

        // The speaker is chosen by the substring "Ada"; every other sentence animates Pessoa1.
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
        botaoContinue.SetActive(false);//desativa o botão continuar

    }

    /// <summary>
    /// Continue is shown when the typed text equals the full sentence.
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
        botaoContinue.SetActive(false);//desativa o botão continuar

        // The last index ends the dialogue, so index stays within the array.
        if (index == sentences.Length - 1) //se a sentença chegar no seu final, então ela finaliza e desativa o diálogo.
        {
            EndDialogue();
            return;

        }

        index++; //adiciona mais 1 sentenças, deixando 1 para a próxima.
        // Clearing the text keeps continue hidden until the next sentence is fully typed.
        dialogueText.text = "";
        StartCoroutine(Type());
        botaoContinue.SetActive(false);

        if (sentences[index].Contains("Ada")) //vai animar o robo caso seja a fala dele
        {
            dialogueText.color = new Color32(0, 255, 205, 255);
            animatorJogador.SetBool("falando", true);
            animatorPessoa1.SetBool("falando", false);

        }

        else //vai animar o outro personagem quando for a fala deleee
        {
            dialogueText.color = new Color(255, 255, 255);
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
        }
    }

    /// <summary>
    /// Closes the box, restores the music, stops the speaking animations and shows the advance
    /// button.
    /// </summary>
    void EndDialogue()//final da caixa de diálogo 
    {
        caixaDialogo.SetActive(false);
        music.AumentaVolume();
        //desativar a animação
        animatorJogador.SetBool("falando", false);
        animatorPessoa1.SetBool("falando", false);
        avancarCena.SetActive(true);

    }

    /// <summary>
    /// With typingSpeed 0.02, a 100-character sentence takes about 2 seconds to type.
    /// </summary>
    IEnumerator Type()
    {
        foreach (char letter in sentences[index].ToCharArray()) //para cada letra que está contida na frase, a letra será escrita de forma invisivel até a frase terminar, aparecendo de vez o texto taod.
        {
            PlaySound(dialogueText.maxVisibleCharacters);
            dialogueText.text += letter;
            dialogueText.maxVisibleCharacters++;
            yield return new WaitForSeconds(typingSpeed);
        }

    }

    public void DisplayNextScenes()//função de passar a scene
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// Clicks on every fifth character, with a random pitch from minPitch to maxPitch.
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
