/*
 * Runs a two-speaker lesson dialogue that starts by itself and swaps topic panels as the sentence
 * index passes set points. Start calls StartDialogue, which opens the box and types sentence 0.
 * DisplayNextSentences advances index. Update reads index every frame, both to show the continue
 * button and to switch the etica, cyberb, sad and fake panels. EndDialogue hides fake and the box
 * and reveals the button for moving to the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogueManagerLicao1pt2 : MonoBehaviour
{
    public TextMeshProUGUI dialogueText;
    public GameObject caixaDialogo;
    /// <summary>
    /// Sentence position shared by Update's panel switches and the typing; it starts at 0.
    /// </summary>
    private int index;
    public float typingSpeed = 0.02f; 
    public GameObject botaoContinue;
    public GameObject avancarCena;
    public GameObject etica;
    public GameObject cyberb;
    public GameObject sad;
    public GameObject fake;
    public CircleFade circle;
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
        StartCoroutine(Type());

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
        
        botaoContinue.SetActive(false);
    }

    void Start(){
        // The dialogue opens as soon as this component starts, using the same setup as an explicit
        // StartDialogue call.
        StartDialogue();
    }

    public void Update()
    {
        if(dialogueText.text == sentences[index]){
            botaoContinue.SetActive(true);
        }

        // Panels follow index: etica from 1, replaced by cyberb at 6, then sad at 10 (hidden at
        // 20), and fake from 21. These run every frame and each check touches only its own panels,
        // so index 3 still shows etica and index 8 still shows cyberb.
        if(index == 1){
            etica.SetActive(true);
        }

        if(index == 6){
            etica.SetActive(false);
            cyberb.SetActive(true);
        }

        if(index == 10){
            cyberb.SetActive(false);
            sad.SetActive(true);
        }

        if(index == 20){
            sad.SetActive(false);
        }

        if(index == 21){
            fake.SetActive(true);
        }
    }

    public void DisplayNextSentences(){
        botaoContinue.SetActive(false);

        //ver se tem mais frases, se n tiver fim do dialogo
        if(index == sentences.Length - 1){
            // After the final sentence, the next call ends the dialogue instead of advancing. With
            // 25 sentences, that is the call made at index 24.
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
        // fake, shown from index 21 onward, is hidden here when the dialogue ends.
        fake.SetActive(false);
        music.AumentaVolume();
        caixaDialogo.SetActive(false);
        animatorJogador.SetBool("falando", false);
        animatorPessoa1.SetBool("falando", false);
        avancarCena.SetActive(true);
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
        // Only counts that are multiples of 5 click, each at a random pitch from minPitch to
        // maxPitch, so the typing sound does not play on every letter.
        if(charactersPlayed % 5 == 0){
            audioSource.pitch = Random.Range(minPitch, maxPitch);
            audioSource.PlayOneShot(teclaSound);
        }
    }
}
