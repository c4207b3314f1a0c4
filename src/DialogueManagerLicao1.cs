using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Lesson dialogue that starts by itself and shows illustration images at fixed sentence indices.
/// </summary>
public class DialogueManagerLicao1 : MonoBehaviour
{
    public TextMeshProUGUI dialogueText;
    public GameObject caixaDialogo;
    private int index; //numeração das sentences para seguir na ordem correta.
    public GameObject botaoContinue; //ativação do botão para prosseguir o diálogo.
    public GameObject escritaSenha; //desativa objeto para aparecer erros-senha.
    public GameObject senha1; //imagem desativa dependendo de index, mostrando a senha/digitando.
    public GameObject senha2;
    public GameObject escritaSites; //mesma coisa, ele é um positivo/vai mostrar o texto e depois do índice 25 ele desativa.
    public GameObject virus; //o risco que corre ao clicar em um link sem checar sua procedencia.
    public GameObject antivirus; //o porque suas senhas nos sites estarem aqui.
    public GameObject cadeado;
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
    public string[] sentences; //métodos de sentenças gigantes.
    public float typingSpeed = 0.02f;

    public void StartDialogue() //determina que o diálogo vai começar.
    {
        music = FindObjectOfType<MusicaManager>();
        music.AbaixaVolume(0.15f);
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = volume;

        caixaDialogo.SetActive(true);
        StartCoroutine(Type());

        if(sentences[index].Contains("Ada"))//vai animar o robo caso seja a fala dele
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
        botaoContinue.SetActive(false);

    }

    /// <summary>
    /// The lesson opens as soon as the scene starts, with no trigger.
    /// </summary>
    private void Start()
    {
        StartDialogue();//inicia diálogo
    }

    /// <summary>
    /// The image swaps depend on the sentence order; adding or removing sentences moves the index
    /// each image belongs to.
    /// </summary>
    public void Update()
    {
        if(dialogueText.text == sentences[index])
        {
            botaoContinue.SetActive(true);
        }

        // From index 9 the password text image is shown.
        if(index == 9)///quando index chegar no final do intresrt da senha, a img da senha entra
        {
            escritaSenha.SetActive(true);
        }
        // Index 19 replaces the password text with the first password image.
        if(index == 19)//quando chegar no texto da senha, ele apaga a scrpt e manda a senha, então fica mais interativo.
        {
            escritaSenha.SetActive(false);
            senha1.SetActive(true);
        }
        // Index 20 shows the second password image in place of the first.
        if(index == 20)//quando chega no 2 texto da senha, ele apaga a img da senha1 e manda a senha2, atualizada.
        {
            senha1.SetActive(false);
            senha2.SetActive(true);
        }
        // Index 21 goes back to the password text image.
        if (index == 21)//quando ele acaba o texto das senhas, ele volta para o texto erros senhas, atualizado, falando das coisas que não devem ser feitas envolvendo as senhas.
        {
            senha2.SetActive(false);
            escritaSenha.SetActive(true);
        }
        // Index 25 switches to the sites image.
        if(index == 25)//ativa a imgsites.

        {
            escritaSenha.SetActive(false);
            escritaSites.SetActive(true);
        }
        // Index 27 replaces the sites image with the virus image.
        if(index == 27)//desativa a imgsites para ativar a img virus.
        {
            escritaSites.SetActive(false);
            virus.SetActive(true);
        }
        // Index 29 shows the antivirus image in place of the virus image.
        if(index == 29)//desativa a imgvirus para ativar a imgAntivirus
        {
            virus.SetActive(false);
            antivirus.SetActive(true);
        }
        // Index 31 brings the sites image back.
        if (index == 31)//desativa a img antivirus e ativa denovo a imgsites.
        {
            antivirus.SetActive(false);
            escritaSites.SetActive(true);
        }
        // Index 38 replaces the sites image with the padlock image.
        if (index == 38)//desativa imgsites e ativa imgcadeado.
        {
            escritaSites.SetActive(false);
            cadeado.SetActive(true);
        }

    }

    public void DisplayNextSentences()

    {
        botaoContinue.SetActive(false);
        // The last sentence ends the lesson and starts the fade to the next scene.
        if (index == sentences.Length - 1)//caso chegue na última sentenção, o diálogo acaba e então vai dar trasição para a próxima scene.
        {
            EndDialogue();
            return;

        }

        // The index moves on only here, so Update's image checks follow the player's continue
        // presses.
        index++;
        dialogueText.text = "";
        StartCoroutine(Type());
        botaoContinue.SetActive(false);

        if (sentences[index].Contains("Ada"))//vai animar o robo caso seja a fala dele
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
    }

    /// <summary>
    /// Restores the music, stops the speaking animations and fades to the next scene in build
    /// order.
    /// </summary>
    void EndDialogue()
    {
        caixaDialogo.SetActive(false);//desativa a caixa de diálogo.
        music.AumentaVolume();
        //desativa animação falando. por algum motivo ela continuava ativada ao trocar de cena.
        animatorJogador.SetBool("falando", false);
        animatorPessoa1.SetBool("falando", false);
        circle.FadeToLevel();
    }

    /// <summary>
    /// Adds one character per typingSpeed seconds and clicks on every fifth visible character.
    /// </summary>
    IEnumerator Type() //efeito de aparecer os textos.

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
    /// Clicks at counts 0, 5, 10 and so on, each with a random pitch between minPitch and maxPitch.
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
