/*
 * Plays a three-speaker dialogue and, when it ends, shows a back button instead of choices.
 * StartDialogue hides the choice button and the phone, opens the box and starts typing the
 * sentence at index. DisplayNextSentence advances index, types the new sentence and gives the
 * talking animation to whoever that sentence names. Update enables the continue button only when
 * the typed text matches the full sentence. Later calls need the AudioSource and music manager
 * that only StartDialogue creates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogueManagerEscola2 : MonoBehaviour
{
    public TextMeshProUGUI dialogueText;
    public GameObject caixaDialogo;
    public GameObject botaoDialogo;
    public GameObject botaoCena;
    /// <summary>
    /// Which sentence is on screen. It moves from 0 up to sentences.Length - 1 and never back.
    /// </summary>
    private int index;
    public float typingSpeed = 0.02f; 
    public GameObject botaoContinue;
    public GameObject botaoEscolha;
    public GameObject botaoVolta;
    public GameObject celular;
    public MusicaManager music;
    public Animator animatorJogador;
    public Animator animatorPessoa1;
    public Animator animatorPessoa2;

    [SerializeField] private AudioClip teclaSound;
    private AudioSource audioSource;

    //faixa de pitch pra dar uma variação maior
    [Range(1f, 3f)]
    [SerializeField] private float minPitch = 1f;
    [Range(1f, 3f)]
    [SerializeField] private float maxPitch = 3f;
    [Range(0f, 10f)]
    [SerializeField] private float volume = 0.5f;

    [TextArea(3,10)]
    public string[] sentences;

    public void StartDialogue(){
        music = FindObjectOfType<MusicaManager>();
        music.AbaixaVolume(0.15f);
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = volume;
        caixaDialogo.SetActive(true);
        // Type adds to whatever dialogueText already holds. Update can match the first sentence
        // only if the text starts out empty.
        StartCoroutine(Type());

        //colocar os personagens ao lado certo
        if (sentences[index].Contains("Ada")){
            dialogueText.color = new Color32(0, 255, 205, 255);
            animatorJogador.SetBool("falando", true);
            animatorPessoa1.SetBool("falando", false);
            animatorPessoa2.SetBool("falando", false);
        }else if (sentences[index].Contains("Emily")){
            // Bytes 0..255 through Color32, whereas the last branch uses the float Color.
            dialogueText.color = new Color32(255, 92, 119, 255);
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
            animatorPessoa2.SetBool("falando", false);
        }else if (sentences[index].Contains("Joana")){
            dialogueText.color = new Color(255f, 255f, 255f);
            animatorJogador.SetBool("falando", false);
            animatorPessoa2.SetBool("falando", true);
            animatorPessoa1.SetBool("falando", false);
        }

        botaoContinue.SetActive(false);
        botaoEscolha.SetActive(false);
        // Hides celular at the start of this dialogue; nothing in this class shows it again.
        celular.SetActive(false);
    }

    public void Update()
    {
        // Until the last letter is appended, the text is only a prefix of the sentence, so the
        // button stays hidden while typing.
        if(dialogueText.text == sentences[index]){
            botaoContinue.SetActive(true);
        }
    }

    public void DisplayNextSentence(){
        botaoContinue.SetActive(false);

        //ver se tem mais frases, se n tiver fim do dialogo
        if(index == sentences.Length - 1){
            // Reaching the last index ends the dialogue. Otherwise index grows by one, for example
            // from 2 to 3, and that sentence is typed.
            EndDialogue();
        }
        else{
            index++;
            dialogueText.text = "";
            StartCoroutine(Type());
            botaoContinue.SetActive(false);

            //colocar os personagens ao lado certo
            if (sentences[index].Contains("Ada")){
                dialogueText.color = new Color32(0, 255, 205, 255);
                animatorJogador.SetBool("falando", true);
                animatorPessoa1.SetBool("falando", false);
                animatorPessoa2.SetBool("falando", false);
            }else if (sentences[index].Contains("Emily")){
                // This runs only after the Ada check fails. Lines that mention Emily but not Ada
                // get this colour and animatorPessoa1.
                dialogueText.color = new Color32(255, 92, 119, 255);
                animatorJogador.SetBool("falando", false);
                animatorPessoa1.SetBool("falando", true);
                animatorPessoa2.SetBool("falando", false);
            }else if (sentences[index].Contains("Joana")){
                dialogueText.color = new Color(255f, 255f, 255f);
                animatorJogador.SetBool("falando", false);
                animatorPessoa2.SetBool("falando", true);
                animatorPessoa1.SetBool("falando", false);
            }
        }
        
    }

    void EndDialogue(){
        caixaDialogo.SetActive(false);
        music.AumentaVolume();
        animatorJogador.SetBool("falando", false);
        animatorPessoa1.SetBool("falando", false);
        animatorPessoa2.SetBool("falando", false);
        // The back button is the only object this method shows; the choice button stays hidden.
        botaoVolta.SetActive(true);
    }

    IEnumerator Type(){
        foreach(char letter in sentences[index].ToCharArray()){
            PlaySound(dialogueText.maxVisibleCharacters);
            dialogueText.text += letter;
            dialogueText.maxVisibleCharacters++;
            // Each letter waits typingSpeed seconds, so at 0.02 a 100-letter sentence takes about
            // 2 seconds.
            yield return new WaitForSeconds(typingSpeed);
        }
    }

    public void DisplayNextScene()
    {
        // Loads the scene after the active one in build order, for example build index 5 leads to
        // 6.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex +1);
    }

    private void PlaySound(int charactersPlayed){
        if(charactersPlayed % 5 == 0){
            audioSource.pitch = Random.Range(minPitch, maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }
}
