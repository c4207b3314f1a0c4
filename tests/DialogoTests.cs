/*
 * Tests the game's dialogue managers by running them on the Engine host. Each test builds a
 * dialogue with the Cena helpers and, where timing matters, steps Engine.Frame. It then checks the
 * typed text, colours, "falando" animator flags, music volume, panel visibility and the active
 * scene name. Panel checks use entries such as "caixaDialogo+" or "botaoDialogo-", meaning that
 * field's GameObject must be active or inactive. Static switches such as
 * DialogueManagerQuarto32.privar are cleared inside the tests that use them, so each case starts
 * the same.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DialogoTests
{
    /// <summary>
    /// xUnit makes a new instance for every test case, so this runs before each one. "Cena" is the
    /// scene the dialogues start in, so a load that moves one place goes to "Proxima".
    /// </summary>
    public DialogoTests()
    {
        Engine.BuildScenes("Cena", "Proxima", "BackQuarto", "FestaPrivada", "FestaAberta", "BackQuarto4", "FIM");
    }

    /// <summary>
    /// lowersMusic picks the volume the music must drop to while the box is open: 0.15 when true,
    /// 0.25 when false, and back to initialVolume 0.4 after the last line.
    /// </summary>
    [Theory]
    [InlineData(typeof(DialogueManager0), true)]
    [InlineData(typeof(DialogueManager1), true)]
    [InlineData(typeof(DialogueManager2), true)]
    [InlineData(typeof(DialogueManager3), true)]
    [InlineData(typeof(DialogueManagerCompart), true)]
    [InlineData(typeof(DialogueManagerEmily), true)]
    [InlineData(typeof(DialogueManagerEmilyComprou), true)]
    [InlineData(typeof(DialogueManagerEmilyNaoComprou), true)]
    [InlineData(typeof(DialogueManagerEscola), true)]
    [InlineData(typeof(DialogueManagerEscola2), true)]
    [InlineData(typeof(DialogueManagerFestaAberta), true)]
    [InlineData(typeof(DialogueManagerFestaAberta2), true)]
    [InlineData(typeof(DialogueManagerFestaPrivada), true)]
    [InlineData(typeof(DialogueManagerFestaPrivada2), true)]
    [InlineData(typeof(DialogueManagerFinal), false)]
    [InlineData(typeof(DialogueManagerLicao1), true)]
    [InlineData(typeof(DialogueManagerLicao1pt2), true)]
    [InlineData(typeof(DialogueManagerLicao2), true)]
    [InlineData(typeof(DialogueManagerNada), true)]
    [InlineData(typeof(DialogueManagerNaoCompart), true)]
    [InlineData(typeof(DialogueManagerPositivo), false)]
    [InlineData(typeof(DialogueManagerQuarto2), true)]
    [InlineData(typeof(DialogueManagerQuarto22), true)]
    [InlineData(typeof(DialogueManagerQuarto23), true)]
    [InlineData(typeof(DialogueManagerQuarto3), true)]
    [InlineData(typeof(DialogueManagerQuarto32), true)]
    public void TypedDialogue(Type type, bool lowersMusic)
    {
        MusicaManager musica = Cena.Musica();
        musica.initialVolume = 0.4f;
        MonoBehaviour manager = Cena.Dialogo(type, "Ada: Oi!", "Emily: Oi, tudo bem?");
        // A typingSpeed of 0.04 with frames of 0.02 s gives one new letter every second frame: the
        // first frame still shows "A" and the second shows "Ad".
        Engine.Set(manager, "typingSpeed", 0.04f);
        TextMeshProUGUI text = Cena.Campo<TextMeshProUGUI>(manager, "dialogueText");
        GameObject botaoContinue = Cena.Campo<GameObject>(manager, "botaoContinue");
        Animator ada = Cena.Campo<Animator>(manager, "animatorJogador");
        Animator pessoa = Cena.Campo<Animator>(manager, "animatorPessoa1");
        // Only some managers declare animatorPessoa2. GetField gives null for the others, and the
        // last assertion then holds without it.
        Animator pessoa2 = type.GetField("animatorPessoa2")?.GetValue(manager) as Animator;
        AudioSource source = musica.GetComponent<AudioSource>();

        Cena.Iniciar(manager);
        Assert.True(Cena.Campo<GameObject>(manager, "caixaDialogo").activeSelf);
        Assert.Equal(lowersMusic ? 0.15f : 0.25f, source.volume);
        Assert.Equal("A", text.text);
        // Color32(0, 255, 205, 255) converts to about (0, 1, 0.804, 1), the colour expected for a
        // line starting "Ada:".
        Assert.Equal((Color)new Color32(0, 255, 205, 255), text.color);
        Assert.True(ada.GetBool("falando"));
        Assert.False(pessoa.GetBool("falando"));

        Engine.Frame(0.02f);
        Assert.Equal("A", text.text);
        Engine.Frame(0.02f);
        Assert.Equal("Ad", text.text);
        // The loop runs until the whole first line is typed, and the continue button must stay
        // hidden the whole time. One more frame is needed before the button shows.
        while (text.text != "Ada: Oi!")
        {
            Assert.False(botaoContinue.activeSelf);
            Engine.Frame(0.02f);
        }
        Engine.Frame(0.02f);
        Assert.True(botaoContinue.activeSelf);
        AudioSource teclado = manager.GetComponent<AudioSource>();
        // Exactly two key clips are expected for the first line, and Continuar below must add
        // none.
        Assert.Equal(new[] { Cena.Tecla, Cena.Tecla }, teclado.played);

        // This moves to the "Emily:" line. The button hides, typing restarts from "E", and the
        // speaking flag passes from Ada to animatorPessoa1.
        Cena.Continuar(manager);
        Assert.False(botaoContinue.activeSelf);
        Assert.Equal("E", text.text);
        Assert.False(ada.GetBool("falando"));
        Assert.True(pessoa.GetBool("falando"));
        Assert.Equal(2, teclado.played.Count);

        // After the last sentence the box closes, every speaking flag is cleared and the music
        // returns to initialVolume.
        Cena.Continuar(manager);
        Assert.False(Cena.Campo<GameObject>(manager, "caixaDialogo").activeSelf);
        Assert.False(ada.GetBool("falando"));
        Assert.False(pessoa.GetBool("falando"));
        Assert.False(pessoa2 != null && pessoa2.GetBool("falando"));
        Assert.Equal(0.4f, source.volume);
    }

    [Fact]
    public void SchoolDialogueColoursEachSpeaker()
    {
        Cena.Musica();
        DialogueManagerEscola escola = Cena.Dialogo<DialogueManagerEscola>("Emily: Oi.", "Joana: Oi.");
        Cena.Iniciar(escola);
        // In the school dialogue "Emily:" is expected in Color32(255, 92, 119) and on
        // animatorPessoa1, while "Joana:" speaks on animatorPessoa2.
        Assert.Equal((Color)new Color32(255, 92, 119, 255), escola.dialogueText.color);
        Assert.True(escola.animatorPessoa1.GetBool("falando"));
        Assert.False(escola.animatorPessoa2.GetBool("falando"));

        Cena.Continuar(escola);
        Assert.Equal(new Color(255f, 255f, 255f), escola.dialogueText.color);
        Assert.False(escola.animatorPessoa1.GetBool("falando"));
        Assert.True(escola.animatorPessoa2.GetBool("falando"));
    }

    /// <summary>
    /// Ending these managers sets FadeOut and waits for the fade's OnFadeCompleted message. That
    /// message loads the scene after "Cena" in the constructor's list.
    /// </summary>
    [Theory]
    [InlineData(typeof(DialogueManager0))]
    [InlineData(typeof(DialogueManagerCompart))]
    [InlineData(typeof(DialogueManagerNaoCompart))]
    [InlineData(typeof(DialogueManagerNada))]
    [InlineData(typeof(DialogueManagerLicao1))]
    [InlineData(typeof(DialogueManagerLicao2))]
    public void EndFadesToTheNextLevel(Type type)
    {
        Cena.Musica();
        MonoBehaviour manager = Cena.Dialogo(type, "Ada: Tchau.");
        Cena.Terminar(manager);
        CircleFade circle = Cena.Campo<CircleFade>(manager, "circle");
        Assert.True(circle.animator.GetBool("FadeOut"));

        // The animation event is sent by hand with SendMessage, and the scene changes once it
        // arrives.
        circle.gameObject.SendMessage("OnFadeCompleted");
        Assert.Equal("Proxima", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("CenaPositivaMax")]
    [InlineData("CenaPositiva2")]
    [InlineData("CenaPositiva1")]
    [InlineData("CenaNegativa")]
    public void EndingScenesFadeToFim(string ending)
    {
        // The list is rebuilt with the ending scene first and "FIM" after it. From such a scene
        // DialogueManager0 is expected to set FadeOutNoEvent instead of FadeOut, and one second of
        // frames then loads "FIM".
        Engine.BuildScenes(ending, "FIM");
        Cena.Musica();
        DialogueManager0 dialogue = Cena.Dialogo<DialogueManager0>("Ada: Fim.");
        Cena.Terminar(dialogue);
        Assert.True(dialogue.circle.animator.GetBool("FadeOutNoEvent"));
        Assert.False(dialogue.circle.animator.GetBool("FadeOut"));

        Engine.Frame(1f);
        Assert.Equal("FIM", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(typeof(DialogueManagerFinal), "FIM")]
    [InlineData(typeof(DialogueManagerFestaPrivada2), "BackQuarto4")]
    [InlineData(typeof(DialogueManagerFestaAberta2), "BackQuarto4")]
    public void EndFadesToNamedScene(Type type, string scene)
    {
        Cena.Musica();
        MonoBehaviour manager = Cena.Dialogo(type, "Ada: Vamos.");
        Cena.Terminar(manager);
        Assert.True(Cena.Campo<CircleFade>(manager, "circle").animator.GetBool("FadeOutNoEvent"));
        // Before any time passes the active scene is still "Cena". The load follows a one-second
        // wait, which Frame(1f) covers.
        Assert.Equal("Cena", SceneManager.GetActiveScene().name);

        Engine.Frame(1f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(true, "FestaPrivada")]
    [InlineData(false, "FestaAberta")]
    public void PrivateChoicePicksTheParty(bool privar, string scene)
    {
        // privar is static and outlives a test, so it is cleared before and after. Set true it
        // sends the end to "FestaPrivada", and left false it sends it to "FestaAberta".
        DialogueManagerQuarto32.privar = false;
        Cena.Musica();
        DialogueManagerQuarto32 quarto = Cena.Dialogo<DialogueManagerQuarto32>("Ada: E agora?");
        if (privar)
        {
            quarto.privarTrue();
        }
        Cena.Terminar(quarto);
        Engine.Frame(1f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        DialogueManagerQuarto32.privar = false;
    }

    /// <summary>
    /// Each entry names a panel field, with "+" for active or "-" for inactive once the dialogue
    /// has ended.
    /// </summary>
    [Theory]
    [InlineData(typeof(DialogueManager0), "botaoDialogo-")]
    [InlineData(typeof(DialogueManager1), "botaoDialogo-", "botaoCena+")]
    [InlineData(typeof(DialogueManager2), "avancarCena+")]
    [InlineData(typeof(DialogueManager3), "botaoDialogo-", "botaoCena+")]
    [InlineData(typeof(DialogueManagerCompart), "foto-", "escolhas-")]
    [InlineData(typeof(DialogueManagerEmily), "exclamacao-", "escolhas+")]
    [InlineData(typeof(DialogueManagerEmilyComprou), "escolhas-", "site-", "botao+")]
    [InlineData(typeof(DialogueManagerEmilyNaoComprou), "escolhas-", "site-", "botao+")]
    [InlineData(typeof(DialogueManagerEscola), "exclamacao-", "botoesEscolha+")]
    [InlineData(typeof(DialogueManagerEscola2), "botaoEscolha-", "celular-", "botaoVolta+")]
    [InlineData(typeof(DialogueManagerFestaPrivada2), "foto-", "botoes-")]
    [InlineData(typeof(DialogueManagerLicao1pt2), "fake-", "avancarCena+")]
    [InlineData(typeof(DialogueManagerQuarto2), "exclamacao-", "botao+")]
    [InlineData(typeof(DialogueManagerQuarto22), "criar-", "escolhas+")]
    [InlineData(typeof(DialogueManagerQuarto23), "escolhas-", "tobias-", "caixaDeMensagem+", "escolhasFoto+")]
    [InlineData(typeof(DialogueManagerQuarto3), "exclamacao-", "rede+", "botoes+")]
    [InlineData(typeof(DialogueManagerQuarto32), "pessoal-", "rede-")]
    public void PanelsShownAndHidden(Type type, params string[] panels)
    {
        Cena.Musica();
        MonoBehaviour manager = Cena.Dialogo(type, "Ada: Pronto.");
        foreach (string panel in panels)
        {
            // Each panel starts in the opposite of its expected state ("-" entries active, "+"
            // entries inactive), so the later check proves the manager itself switched it.
            Cena.Campo<GameObject>(manager, panel.TrimEnd('+', '-')).SetActive(panel.EndsWith("-"));
        }
        Cena.Terminar(manager);
        Cena.Paineis(manager, panels);
    }

    [Theory]
    [InlineData(typeof(DialogueManagerFestaPrivada))]
    [InlineData(typeof(DialogueManagerFestaAberta))]
    public void PartyEndsWithFlashPhotoAndChoices(Type type)
    {
        Cena.Musica();
        MonoBehaviour manager = Cena.Dialogo(type, "Ada: Foto!");
        Cena.Campo<GameObject>(manager, "exclamacao").SetActive(true);
        Cena.Terminar(manager);
        Assert.True(Cena.Campo<Animator>(manager, "animatorFesta").GetBool("Flash"));
        Cena.Paineis(manager, "exclamacao-", "foto+", "botoes+");
    }

    [Fact]
    public void TriggerOpensTheFirstDialogue()
    {
        Cena.Musica();
        DialogueManager1 dialogue = Cena.Dialogo<DialogueManager1>("Ada: Oi.");
        dialogue.botaoDialogo.SetActive(true);
        // This frame lets the manager's Start run, since AddComponent leaves Start for the next
        // frame, before the trigger calls in.
        Engine.Frame(0.02f);
        new GameObject("Trigger").AddComponent<DialogueTrigger1>().TriggerDialogue();
        Cena.Paineis(dialogue, "caixaDialogo+", "botaoDialogo-");
    }

    /// <summary>
    /// Walks a dialogue line by line; each entry "index:panel+" or "index:panel-" is checked once
    /// the dialogue is on that line.
    /// </summary>
    [Theory]
    [InlineData(typeof(DialogueManagerLicao1), "8:escritaSenha-", "9:escritaSenha+", "19:escritaSenha-", "19:senha1+", "20:senha1-", "20:senha2+", "21:senha2-", "21:escritaSenha+", "25:escritaSenha-", "25:escritaSites+", "27:escritaSites-", "27:virus+", "29:virus-", "29:antivirus+", "31:antivirus-", "31:escritaSites+", "38:escritaSites-", "38:cadeado+")]
    [InlineData(typeof(DialogueManagerLicao2), "1:pegada+", "5:pegada-", "5:redes+", "8:redes-", "8:platform+", "12:platform-", "14:platform2+", "16:platform2-", "16:privacidade+", "22:privacidade-", "29:peg-")]
    [InlineData(typeof(DialogueManagerLicao1pt2), "1:etica+", "6:etica-", "6:cyberb+", "10:cyberb-", "10:sad+", "20:sad-", "21:fake+")]
    [InlineData(typeof(DialogueManagerEmily), "1:site-", "2:site+")]
    [InlineData(typeof(DialogueManagerEscola), "5:celular-", "6:celular+")]
    [InlineData(typeof(DialogueManagerQuarto2), "1:site-", "2:site+")]
    [InlineData(typeof(DialogueManagerQuarto22), "0:tobias-", "1:tobias+")]
    [InlineData(typeof(DialogueManagerQuarto23), "2:fotoJoana-", "3:caixaDeMensagem-", "3:fotoJoana+")]
    public void PanelsFollowTheLineNumber(Type type, params string[] steps)
    {
        Cena.Musica();
        // Forty null sentences are filled with "x", so every line index these steps reach (up to
        // 38) exists.
        MonoBehaviour manager = Cena.Dialogo(type, new string[40]);
        Array.Fill(Cena.Campo<string[]>(manager, "sentences"), "x");
        (type.GetField("peg")?.GetValue(manager) as GameObject)?.SetActive(true);
        Cena.Iniciar(manager);
        Engine.Frame(0.02f);
        int line = 0;
        foreach (string step in steps)
        {
            int index = int.Parse(step.Split(':')[0]);
            for (; line < index; line++)
            {
                Cena.Continuar(manager);
            }
            Cena.Paineis(manager, step.Split(':')[1]);
        }
    }

    [Fact]
    public void PasswordPanelReplacesTheSiteOnItsLine()
    {
        Cena.Musica();
        // After the three sentences end, CriarSenha plus one frame must swap the site panel for
        // the password panel.
        DialogueManagerQuarto2 quarto = Cena.Dialogo<DialogueManagerQuarto2>("x", "x", "x");
        Cena.Terminar(quarto);
        quarto.CriarSenha();
        Engine.Frame(0.02f);
        Cena.Paineis(quarto, "site-", "criar+");
    }

    [Theory]
    [InlineData(typeof(DialogueManagerQuarto2), "CriarSenha", "site+", "criar-", "site-", "criar+")]
    [InlineData(typeof(DialogueManagerQuarto2), "DesativarBotao", "botao+", "botao-")]
    [InlineData(typeof(DialogueManagerQuarto23), "AtivarPeg", "peg-", "peg+")]
    [InlineData(typeof(DialogueManagerQuarto3), "EscolheuSim", "rede+", "postagem-", "rede-", "postagem+")]
    [InlineData(typeof(DialogueManagerQuarto3), "EscolheuNao", "rede+", "pessoal-", "rede-", "pessoal+")]
    [InlineData(typeof(DialogueManagerQuarto3), "EscolhaPrivar", "postagem+", "pessoal-", "postagem-", "pessoal+")]
    [InlineData(typeof(DialogueManagerQuarto3), "DesativarBotoes", "botoes+", "botoes-")]
    public void ChoiceButtons(Type type, string button, params string[] panels)
    {
        MonoBehaviour manager = Cena.Dialogo(type, "Ada: Escolha.");
        // The first half of panels sets the starting state and the second half is checked after
        // the button. For "rede+", "postagem-", "rede-", "postagem+" half is 2, so rede starts
        // active and postagem hidden, and the button must reverse both.
        int half = panels.Length / 2;
        foreach (string panel in panels[..half])
        {
            Cena.Campo<GameObject>(manager, panel.TrimEnd('+', '-')).SetActive(panel.EndsWith("+"));
        }
        Cena.Chamar(manager, button);
        Cena.Paineis(manager, panels[half..]);
    }

    [Fact]
    public void SceneButtonsLoadTheNextScene()
    {
        // Each call loads one place further in the constructor's list: from "Cena" to "Proxima",
        // then from "Proxima" to "BackQuarto".
        Cena.Dialogo<DialogueManager2>("Ada: Oi.").DisplayNextScenes();
        Assert.Equal("Proxima", SceneManager.GetActiveScene().name);
        Cena.Dialogo<DialogueManager1>("Ada: Oi.").DisplayNextScene();
        Assert.Equal("BackQuarto", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("Acordando", true, false)]
    [InlineData("AcordandoFuturo", false, true)]
    [InlineData("Quarto", false, false)]
    public void SpiralOpensTheSceneDialogue(string scene, bool opensDialogue2, bool opensDialogue0)
    {
        // Only the scene name differs between cases. "Acordando" opens dialogueManager,
        // "AcordandoFuturo" opens dialogueManager0, and any other name opens neither.
        Engine.BuildScenes(scene);
        Cena.Musica();
        Espiral espiral = new GameObject("Espiral").AddComponent<Espiral>();
        espiral.espiral = new GameObject("Sprite");
        espiral.dialogueManager = Cena.Dialogo<DialogueManager2>("Ada: Acordei.");
        espiral.dialogueManager0 = Cena.Dialogo<DialogueManager0>("Ada: Acordei.");
        Engine.Frame(0.02f);

        espiral.gameObject.SendMessage("OnEspiralCompleteded");
        // The spiral sprite is expected hidden exactly when one of the two dialogues opened, and
        // left active otherwise.
        Assert.Equal(opensDialogue2 || opensDialogue0, !espiral.espiral.activeSelf);
        Assert.Equal(opensDialogue2, espiral.dialogueManager.caixaDialogo.activeSelf);
        Assert.Equal(opensDialogue0, espiral.dialogueManager0.caixaDialogo.activeSelf);
    }

    [Fact]
    public void PositiveEndingHandsOverOnceAllJobsAreOpen()
    {
        Cena.Musica();
        DialogueManagerPositivo positivo = Cena.Dialogo<DialogueManagerPositivo>("Ada: Qual emprego?");
        positivo.dialogo2 = Cena.Dialogo<DialogueManagerFinal>("Ada: Escolhi.");
        Cena.Terminar(positivo);
        Cena.Paineis(positivo, "botao1+", "botao2+", "botao3+");

        // Two of the three jobs are not enough, so dialogo2 must still be closed a frame later.
        positivo.Emprego1();
        positivo.Emprego2();
        Engine.Frame(0.02f);
        Assert.False(positivo.dialogo2.caixaDialogo.activeSelf);

        positivo.Emprego3();
        // Thirty frames of 0.02 s give 0.6 s of game time for the hand-over. After that the job
        // buttons are hidden, the three scenes shown, and dialogo2 open with its whole sentence
        // typed.
        for (int i = 0; i < 30; i++)
        {
            Engine.Frame(0.02f);
        }
        Cena.Paineis(positivo, "botao1-", "botao2-", "botao3-", "cena1+", "cena2+", "cena3+");
        Assert.True(positivo.dialogo2.caixaDialogo.activeSelf);
        Assert.Equal("Ada: Escolhi.", positivo.dialogo2.dialogueText.text);
    }
}
