using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Does the player's part for one path through the game: the menu's Play button, the waking
/// dialogue after the spiral, and the circle fade into the next scene.
/// </summary>
public static class Program
{
    public static int Main(string[] sentences)
    {
        if (sentences.Length == 0)
        {
            Console.WriteLine("usage: dotnet run --project example -- \"Ada: Bom dia.\" \"Pessoa: Oi.\" ...");
            return 1;
        }

        Engine.BuildScenes("Menu", "AcordandoFuturo", "BackQuarto2");

        // Scene "Menu": the music player, the pause menu with its pause UI, and the main menu.
        GameObject musica = new GameObject("Musica");
        AudioSource player = musica.AddComponent<AudioSource>();
        player.volume = 0.25f;
        MusicaManager musicaManager = musica.AddComponent<MusicaManager>();
        PauseMenu pauseMenu = new GameObject("PauseMenu").AddComponent<PauseMenu>();
        pauseMenu.pauseUI = new GameObject("PauseUI");
        pauseMenu.pauseUI.SetActive(false);
        // The pause UI is a child of the pause menu in the scene, so it is kept with it.
        Object.DontDestroyOnLoad(pauseMenu.pauseUI);
        MainMenu mainMenu = new GameObject("MainMenu").AddComponent<MainMenu>();
        Engine.Frame(0.02f);
        Console.WriteLine("Menu: Play");
        mainMenu.PlayGame();
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);

        // Scene "AcordandoFuturo": the spiral, then the dialogue between Ada and the other person.
        TextMeshProUGUI dialogueText = new GameObject("DialogueText").AddComponent<TextMeshProUGUI>();
        GameObject caixaDialogo = new GameObject("CaixaDialogo");
        caixaDialogo.SetActive(false);
        GameObject botaoContinue = new GameObject("BotaoContinue");
        botaoContinue.SetActive(false);
        GameObject fade = new GameObject("CircleFade");
        CircleFade circle = fade.AddComponent<CircleFade>();
        circle.animator = fade.AddComponent<Animator>();
        Engine.Set(circle, "tictac", new AudioClip { name = "tictac" });
        Animator ada = new GameObject("Ada").AddComponent<Animator>();

        DialogueManager0 dialogue = new GameObject("DialogueManager0").AddComponent<DialogueManager0>();
        dialogue.dialogueText = dialogueText;
        dialogue.caixaDialogo = caixaDialogo;
        dialogue.botaoDialogo = new GameObject("BotaoDialogo");
        dialogue.botaoContinue = botaoContinue;
        dialogue.circle = circle;
        dialogue.animatorJogador = ada;
        dialogue.animatorPessoa1 = new GameObject("Pessoa1").AddComponent<Animator>();
        dialogue.sentences = sentences;
        Engine.Set(dialogue, "teclaSound", new AudioClip { name = "tecla" });

        Espiral espiral = new GameObject("Espiral").AddComponent<Espiral>();
        espiral.espiral = new GameObject("EspiralSprite");
        espiral.dialogueManager0 = dialogue;
        Engine.Frame(0.02f);
        espiral.gameObject.SendMessage("OnEspiralCompleteded");

        int line = 0;
        bool pausedOnce = false;
        while (!circle.animator.GetBool("FadeOut"))
        {
            Engine.Frame(0.02f);
            if (line == 1 && !pausedOnce)
            {
                pausedOnce = true;
                Engine.Press(KeyCode.Escape);
                Engine.Frame(0.02f);
                Console.WriteLine("Escape: pause shown " + pauseMenu.pauseUI.activeSelf);
                Engine.Press(KeyCode.Escape);
                Engine.Frame(0.02f);
                Console.WriteLine("Escape: pause shown " + pauseMenu.pauseUI.activeSelf);
            }
            if (botaoContinue.activeSelf)
            {
                string speaker = ada.GetBool("falando") ? "Ada" : "Pessoa";
                Console.WriteLine("[" + speaker + "] " + dialogueText.text + " (music " + player.volume + ")");
                dialogue.DisplayNextSentence();
                line++;
            }
        }

        // The end of the fade animation fires its event, which loads the next scene.
        fade.SendMessage("OnFadeCompleted");
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        Console.WriteLine("Music: volume " + player.volume + ", same player " + (Object.FindObjectOfType<MusicaManager>() == musicaManager));
        return 0;
    }
}
