/*
 * Types out a two-speaker dialogue one letter at a time, then hides the box and shows the choices.
 * StartDialogue opens the box and starts the Type coroutine. Update watches the text to reveal the
 * continue button. DisplayNextSentence moves index forward until EndDialogue runs. The index field
 * decides which sentence is typed, which character animates and when site appears. StartDialogue
 * has to run first, since it creates the AudioSource and fetches the music manager that later
 * methods use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogueManagerEmily : MonoBehaviour
{
    public TextMeshProUGUI dialogueText;
    public GameObject caixaDialogo;
    public GameObject botaoDialogo;
    public GameObject botaoCena;
    /// <summary>
    /// Position in sentences. It starts at 0 and only moves forward, one step per
    /// DisplayNextSentence call, stopping at the last entry.
    /// </summary>
    private int index;
    public float typingSpeed = 0.02f; 
    public GameObject botaoContinue;
    public GameObject site;
    public GameObject escolhas;
    public GameObject exclamacao;
    public MusicaManager music;
    public Animator animatorJogador;
    public Animator animatorPessoa1;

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
        // StartCoroutine runs Type up to its first yield straight away, so the first letter is
        // already added before the colour and animators below are set.
        StartCoroutine(Type());

        //colocar os personagens ao lado certo
        if (sentences[index].Contains("Ada")){
            // The speaker is picked by searching the sentence text for "Ada". A match colours the
            // text cyan-green and animates the player; any other line animates the second
            // character.
            dialogueText.color = new Color32(0, 255, 205, 255);
            animatorJogador.SetBool("falando", true);
            animatorPessoa1.SetBool("falando", false);
        }else{
            dialogueText.color = new Color(255f, 255f, 255f);
            animatorJogador.SetBool("falando", false);
            animatorPessoa1.SetBool("falando", true);
        }

        botaoContinue.SetActive(false);
        exclamacao.SetActive(false);
    }

    public void Update()
    {
        // Type appends one letter per step, so the text equals the sentence only after its last
        // letter. For "Oi", the button appears after the second letter, not the first.
        if(dialogueText.text == sentences[index]){
            botaoContinue.SetActive(true);
        }

        // Nothing in this class turns site off again, so once index reaches 2 it stays active for
        // the rest of the dialogue.
        if(index == 2){
            site.SetActive(true);
        }
    }

    public void DisplayNextSentence(){
        botaoContinue.SetActive(false);

        //ver se tem mais frases, se n tiver fim do dialogo
        if(index == sentences.Length - 1){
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
            }else{
                dialogueText.color = new Color(255f, 255f, 255f);
                animatorJogador.SetBool("falando", false);
                animatorPessoa1.SetBool("falando", true);
            }
        }
        
    }

    void EndDialogue(){
        caixaDialogo.SetActive(false);
        music.AumentaVolume();
        // The choices appear only after the last sentence has been passed and the box is hidden.
        escolhas.SetActive(true);
        animatorJogador.SetBool("falando", false);
        animatorPessoa1.SetBool("falando", false);
    }

    IEnumerator Type(){
        foreach(char letter in sentences[index].ToCharArray()){
            PlaySound(dialogueText.maxVisibleCharacters);
            dialogueText.text += letter;
            dialogueText.maxVisibleCharacters++;
            yield return new WaitForSeconds(typingSpeed);
        }
    }

    public void DisplayNextScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex +1);
    }

    private void PlaySound(int charactersPlayed){
        // A click plays only when the count passed in is a multiple of 5, for example 10 or 15 but
        // not 11. Each click gets a random pitch between minPitch and maxPitch.
        if(charactersPlayed % 5 == 0){
            audioSource.pitch = Random.Range(minPitch, maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }
}
