/*
 * Plays a fade-out animation with a ticking sound, then loads another scene. FadeToLevel only sets
 * the "FadeOut" trigger, and the next scene loads when OnFadeCompleted is called, which nothing in
 * this class does. The other Fade methods use "FadeOutNoEvent" and a one-second coroutine that
 * loads a scene by name. Start must run before any Fade method, because it creates the AudioSource
 * they play through.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CircleFade : MonoBehaviour
{
    public Animator animator;
    public GameObject botaoCena;
    [Range(1f, 3f)]
    [SerializeField] private float minPitch = 1.0f;
    [Range(1f, 3f)]
    [SerializeField] private float maxPitch = 3.0f;
    [Range(0.0f, 10f)]
    [SerializeField] private float volume = 1.0f;
    [SerializeField] private AudioClip tictac;
    private AudioSource audioSource;

    private void Start()
    {
        // The AudioSource is created at runtime on this object and takes its volume from the
        // serialized field.
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = volume;
    }

    public void FadeToLevel()
    {
        animator.SetTrigger("FadeOut");
       
        audioSource.PlayOneShot(tictac);
    }

    public void OnFadeCompleted()
    {
        // Loads the next scene in build order. For example, if the active scene has index 3, index
        // 4 loads.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
    }

    public void FadeToSchool()
    {
        animator.SetTrigger("FadeOutNoEvent");
        audioSource.PlayOneShot(tictac);
        // Hides botaoCena during the wait. The other Fade methods leave their buttons as they are.
        botaoCena.SetActive(false);
        StartCoroutine(WaitAndDoSomething(1f, "BackQuarto"));
    }

    public void FadeToFestaPrivada()
    {
        animator.SetTrigger("FadeOutNoEvent");

        audioSource.PlayOneShot(tictac);
        StartCoroutine(WaitAndDoSomething(1f, "FestaPrivada"));
    }

    public void FadeToFestaAberta()
    {
        animator.SetTrigger("FadeOutNoEvent");

        audioSource.PlayOneShot(tictac);
        StartCoroutine(WaitAndDoSomething(1f, "FestaAberta"));
    }
    public void FadeToQuarto4()
    {
        animator.SetTrigger("FadeOutNoEvent");

        audioSource.PlayOneShot(tictac);
        StartCoroutine(WaitAndDoSomething(1f, "BackQuarto4"));
    }
    public void FadeToFim()
    {
        animator.SetTrigger("FadeOutNoEvent");

        audioSource.PlayOneShot(tictac);
        StartCoroutine(WaitAndDoSomething(1f, "FIM"));
    }

    /// <summary>
    /// Waits waitTime seconds (1 in every caller here), then loads the named scene, which must be
    /// in the build settings.
    /// </summary>
    IEnumerator WaitAndDoSomething(float waitTime, string NomeCena)//função auxiliar de passagem de scene com coroutine
    {
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene(NomeCena);
    }
}
