/*
 * Types out a two-speaker conversation letter by letter, then hides the site panel and reveals a
 * button when it finishes. StartDialogue opens the box, starts the Type coroutine and hides the
 * choices. Each DisplayNextSentence call either moves index forward and types the new sentence, or
 * ends the dialogue at the last one. Update polls the text every frame to decide when the continue
 * button may appear. PlaySound and EndDialogue rely on an AudioSource and music manager that only
 * StartDialogue sets up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogueManagerEmilyNaoComprou : MonoBehaviour
{
    public TextMeshProUGUI dialogueText;
    public GameObject caixaDialogo;
    public GameObject botaoDialogo;
    public GameObject botaoCena;
    /// <summary>
    /// Shared cursor into sentences, read by Update, Type and the speaker checks. It stays 0 until
    /// the first advance.
    /// </summary>
    private int index;
    public float typingSpeed = 0.02f; 
    public GameObject botaoContinue;
    public GameObject site;
    public GameObject escolhas;
    public GameObject botao;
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
        // Type reads sentences[index] once when it starts, so index must already point at the
        // sentence to show; here it is still 0.
        StartCoroutine(Type());

        //colocar os personagens ao lado certo
        if (sentences[index].Contains("Ada")){
            // A line counts as the player's if it contains "Ada" anywhere. That colours it
            // cyan-green and sets the player's "falando" flag; every other line goes to the second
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
        escolhas.SetActive(false);
    }

    public void Update()
    {
        if(dialogueText.text == sentences[index]){
            botaoContinue.SetActive(true);
        }
    }

    public void DisplayNextSentence(){
        botaoContinue.SetActive(false);

        //ver se tem mais frases, se n tiver fim do dialogo
        if(index == sentences.Length - 1){
            // Only the last sentence ends the dialogue. An empty sentences array would already
            // throw at sentences[index] in StartDialogue.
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
        // Hides the site panel and shows botao as the way out. Both animators then return to not
        // talking.
        site.SetActive(false);
        botao.SetActive(true);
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
        // charactersPlayed is the text's maxVisibleCharacters from before the new letter. Only
        // multiples of 5 play, so roughly one letter in five clicks.
        if(charactersPlayed % 5 == 0){
            audioSource.pitch = Random.Range(minPitch, maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }
}
