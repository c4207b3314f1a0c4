/*
 * Tests the game's scripts outside the dialogues: menus, intro panels, walking, walk animation,
 * collisions, fades, pause, music and score. Each test wires the script's fields by hand on fresh
 * GameObjects and usually runs one Engine.Frame so Start has run. It then calls the script and
 * checks panels, velocities, animator flags or the active scene name. Static state such as
 * PauseMenu.GameIsPaused and ScoreManager.score is reset inside the tests that use it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class JogoTests
{
    /// <summary>
    /// "Menu" is the starting scene, so any load that moves one place lands on "AdaSozinhaQuarto",
    /// which several tests expect.
    /// </summary>
    public JogoTests()
    {
        Engine.BuildScenes("Menu", "AdaSozinhaQuarto", "BackQuarto", "FestaPrivada", "FestaAberta", "BackQuarto4", "FIM");
    }

    /// <summary>
    /// Creates a named GameObject with a chosen starting active flag, for the panel fields the
    /// scripts switch.
    /// </summary>
    private static GameObject Painel(string name, bool active)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(active);
        return panel;
    }

    [Fact]
    public void MainMenuPlaysAndQuits()
    {
        MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        // QuitGame only sets Engine.QuitAsked here, so PlayGame can still be called afterwards in
        // the same test.
        menu.QuitGame();
        Assert.True(Engine.QuitAsked);

        menu.PlayGame();
        Assert.Equal("AdaSozinhaQuarto", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void IntroPanelsMoveOnToTheControls()
    {
        GameController intro = new GameObject("GameController").AddComponent<GameController>();
        intro.texto = Painel("texto", true);
        intro.texto2 = Painel("texto2", false);
        intro.controles = Painel("controles", false);
        intro.continuar = Painel("continuar", true);
        intro.continuar2 = Painel("continuar2", false);
        intro.avancarr = Painel("avancarr", false);

        intro.continuar1();
        Cena.Paineis(intro, "texto-", "texto2+", "continuar-", "continuar2+", "controles-");
        intro.avancar();
        Cena.Paineis(intro, "texto2-", "continuar2-", "controles+", "avancarr+");
    }

    [Fact]
    public void PrintsOpenOneAfterTheOther()
    {
        AbrirPrints prints = new GameObject("AbrirPrints").AddComponent<AbrirPrints>();
        prints.prints = Painel("prints", false);
        prints.prints2 = Painel("prints2", false);
        prints.botaoAvancar = Painel("botaoAvancar", true);
        prints.botaoAvancar2 = Painel("botaoAvancar2", false);
        prints.botaoAvancar3 = Painel("botaoAvancar3", false);

        prints.ChamarPrints();
        Cena.Paineis(prints, "prints+", "botaoAvancar-", "botaoAvancar2+");
        prints.ChamarPrints2();
        Cena.Paineis(prints, "prints-", "prints2+", "botaoAvancar2-", "botaoAvancar3+");
        prints.NextScene();
        Assert.Equal("AdaSozinhaQuarto", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WalkingIsNormalizedTimesSpeed()
    {
        GameObject ada = new GameObject("Ada");
        Rigidbody2D body = ada.AddComponent<Rigidbody2D>();
        Jogador jogador = ada.AddComponent<Jogador>();
        Engine.Set(jogador, "rigidbody", body);
        jogador.velocidade = 4f;

        // The axes (1, -1) normalized are about (0.7071, -0.7071). Multiplied by velocidade 4 this
        // gives ±2.828, checked to three decimals.
        Engine.Axis("Horizontal", 1f);
        Engine.Axis("Vertical", -1f);
        Engine.Frame(0.02f);
        Assert.Equal(2.828f, body.velocity.x, 3);
        Assert.Equal(-2.828f, body.velocity.y, 3);

        // With both axes at 0 the length is under 1e-5, so normalized returns (0, 0) and the
        // velocity is exactly zero.
        Engine.Axis("Horizontal", 0f);
        Engine.Axis("Vertical", 0f);
        Engine.Frame(0.02f);
        Assert.Equal(new Vector2(0f, 0f), body.velocity);
    }

    [Theory]
    [InlineData(typeof(AnimacaoJogador), true)]
    [InlineData(typeof(AnimacaoJogadorMaisNova), false)]
    public void WalkAnimationFollowsMovement(System.Type type, bool flippedMovingRight)
    {
        GameObject ada = new GameObject("Ada");
        Rigidbody2D body = ada.AddComponent<Rigidbody2D>();
        SpriteRenderer sprite = ada.AddComponent<SpriteRenderer>();
        Animator animator = ada.AddComponent<Animator>();
        MonoBehaviour animacao = Cena.Componente(ada, type);
        Engine.Set(animacao, "rigidbody", body);
        Engine.Set(animacao, "spriteRenderer", sprite);
        Engine.Set(animacao, "animator", animator);

        body.velocity = new Vector2(3f, 0f);
        Engine.Frame(0.02f);
        Assert.True(animator.GetBool("andando"));
        Assert.Equal(flippedMovingRight, sprite.flipX);

        body.velocity = new Vector2(0f, 0f);
        Engine.Frame(0.02f);
        Assert.False(animator.GetBool("andando"));
        Assert.Equal(flippedMovingRight, sprite.flipX);

        body.velocity = new Vector2(0f, 2f);
        Engine.Frame(0.02f);
        Assert.True(animator.GetBool("andando"));
        Assert.Equal(flippedMovingRight, sprite.flipX);

        body.velocity = new Vector2(-3f, 0f);
        Engine.Frame(0.02f);
        Assert.Equal(!flippedMovingRight, sprite.flipX);
    }

    /// <summary>
    /// Builds a CollisionManager for the given scene with "Depois" next in the list, a Jogador at
    /// speed 5 and one dialogue per scene. It then runs one frame so every Start has run.
    /// </summary>
    private static CollisionManager Quarto(string scene)
    {
        Engine.BuildScenes(scene, "Depois");
        Cena.Musica();
        CollisionManager collisions = new GameObject("Ada").AddComponent<CollisionManager>();
        collisions.mensagemAndeParaEspelho = Painel("mensagem", true);
        collisions.botaoIniciarCena = Painel("botaoIniciarCena", false);
        collisions.circleFade = Cena.Fade();
        collisions.jogador = collisions.gameObject.AddComponent<Jogador>();
        collisions.jogador.velocidade = 5f;
        Engine.Set(collisions.jogador, "rigidbody", collisions.gameObject.AddComponent<Rigidbody2D>());
        collisions.dialogueQuarto2 = Cena.Dialogo<DialogueManagerQuarto2>("Ada: Computador.");
        collisions.dialogueQuarto3 = Cena.Dialogo<DialogueManagerQuarto3>("Ada: Computador.");
        collisions.dialogueFestaPrivada = Cena.Dialogo<DialogueManagerFestaPrivada>("Ada: Festa.");
        collisions.dialogueFestaAberta = Cena.Dialogo<DialogueManagerFestaAberta>("Ada: Festa.");
        Engine.Frame(0.02f);
        return collisions;
    }

    private static GameObject Objeto(string tag)
    {
        // Name and tag are the same, and the tag is what CompareTag in the collision scripts
        // checks.
        return new GameObject(tag) { tag = tag };
    }

    [Theory]
    [InlineData("AdaSozinhaQuarto", "Computador", true)]
    [InlineData("BackQuarto2", "Cama", true)]
    [InlineData("BackQuarto2", "Parede", false)]
    public void RoomCollisionShowsTheStartButton(string scene, string tag, bool shown)
    {
        CollisionManager collisions = Quarto(scene);
        collisions.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(Objeto(tag)));
        Assert.Equal(shown, collisions.botaoIniciarCena.activeSelf);
        Assert.Equal(!shown, collisions.mensagemAndeParaEspelho.activeSelf);
    }

    [Fact]
    public void DoorStartsTheCircleFade()
    {
        CollisionManager collisions = Quarto("AdaSozinhaQuarto");
        collisions.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(Objeto("Porta")));
        Assert.True(collisions.circleFade.animator.GetBool("FadeOut"));
    }

    [Theory]
    [InlineData("BackQuarto2", "OnCollisionEnter2D", "Computador", "dialogueQuarto2")]
    [InlineData("BackQuarto2", "OnTriggerEnter2D", "Computador", "dialogueQuarto2")]
    [InlineData("BackQuarto3", "OnTriggerEnter2D", "Computador", "dialogueQuarto3")]
    [InlineData("FestaPrivada", "OnTriggerEnter2D", "Colega", "dialogueFestaPrivada")]
    [InlineData("FestaAberta", "OnTriggerEnter2D", "Colega", "dialogueFestaAberta")]
    public void ContactStopsThePlayerAndOpensTheSceneDialogue(string scene, string message, string tag, string dialogue)
    {
        CollisionManager collisions = Quarto(scene);
        GameObject other = Objeto(tag);
        // OnCollisionEnter2D takes a Collision2D and OnTriggerEnter2D a Collider2D. SendMessage
        // matches handlers by argument count only, so the argument passed must be of the type the
        // handler declares.
        collisions.gameObject.SendMessage(message, message == "OnCollisionEnter2D" ? new Collision2D(other) : other.AddComponent<Collider2D>());
        Assert.Equal(0f, collisions.jogador.velocidade);
        foreach (string field in new[] { "dialogueQuarto2", "dialogueQuarto3", "dialogueFestaPrivada", "dialogueFestaAberta" })
        {
            // Each dialogue field is read as object and its caixaDialogo checked. Only the
            // dialogue for this scene may open, and the player's speed must drop to 0.
            Assert.Equal(field == dialogue, Cena.Campo<GameObject>(Cena.Campo<object>(collisions, field), "caixaDialogo").activeSelf);
        }
    }

    [Fact]
    public void ContactOutsideItsSceneOpensNothing()
    {
        // The same tags in AdaSozinhaQuarto must leave the speed at 5 and open nothing, so the
        // response depends on the scene name.
        CollisionManager collisions = Quarto("AdaSozinhaQuarto");
        collisions.gameObject.SendMessage("OnTriggerEnter2D", Objeto("Colega").AddComponent<Collider2D>());
        collisions.gameObject.SendMessage("OnTriggerEnter2D", Objeto("Computador").AddComponent<Collider2D>());
        Assert.Equal(5f, collisions.jogador.velocidade);
        Assert.False(collisions.dialogueFestaPrivada.caixaDialogo.activeSelf);
        Assert.False(collisions.dialogueQuarto2.caixaDialogo.activeSelf);
    }

    [Fact]
    public void CollisionManagerNextScene()
    {
        Quarto("AdaSozinhaQuarto").NextScene();
        Assert.Equal("Depois", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ColleaguesOpenTheirDialogue()
    {
        Cena.Musica();
        Jogador jogador = new GameObject("Ada").AddComponent<Jogador>();
        CollisionManagerEmily emily = jogador.gameObject.AddComponent<CollisionManagerEmily>();
        emily.jogador = jogador;
        emily.dialogue = Cena.Dialogo<DialogueManagerEmily>("Ada: Oi, Emily.");
        CollisionManagerEscola escola = new GameObject("AdaEscola").AddComponent<CollisionManagerEscola>();
        escola.jogador = jogador;
        escola.dialogueM = Cena.Dialogo<DialogueManagerEscola>("Ada: Oi.");
        Engine.Frame(0.02f);

        jogador.velocidade = 5f;
        // A "Parede" trigger is ignored. Only a "Colega" trigger stops the player and opens the
        // dialogue.
        emily.gameObject.SendMessage("OnTriggerEnter2D", Objeto("Parede").AddComponent<Collider2D>());
        Assert.Equal(5f, jogador.velocidade);
        Assert.False(emily.dialogue.caixaDialogo.activeSelf);

        emily.gameObject.SendMessage("OnTriggerEnter2D", Objeto("Colega").AddComponent<Collider2D>());
        Assert.Equal(0f, jogador.velocidade);
        Assert.True(emily.dialogue.caixaDialogo.activeSelf);

        jogador.velocidade = 5f;
        escola.gameObject.SendMessage("OnTriggerEnter2D", Objeto("Colega").AddComponent<Collider2D>());
        Assert.Equal(0f, jogador.velocidade);
        Assert.True(escola.dialogueM.caixaDialogo.activeSelf);
    }

    [Fact]
    public void FadeToLevelTicksAndItsEventLoadsTheNextScene()
    {
        CircleFade circle = Cena.Fade();
        Engine.Frame(0.02f);
        circle.FadeToLevel();
        Assert.True(circle.animator.GetBool("FadeOut"));
        // FadeToLevel must play the Tictac clip once and set FadeOut, and the load waits for
        // OnFadeCompleted.
        Assert.Equal(new[] { Cena.Tictac }, circle.GetComponent<AudioSource>().played);

        circle.gameObject.SendMessage("OnFadeCompleted");
        Assert.Equal("AdaSozinhaQuarto", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("FadeToSchool", "BackQuarto")]
    [InlineData("FadeToFestaPrivada", "FestaPrivada")]
    [InlineData("FadeToFestaAberta", "FestaAberta")]
    [InlineData("FadeToQuarto4", "BackQuarto4")]
    [InlineData("FadeToFim", "FIM")]
    public void NamedFadeLoadsItsSceneOneSecondLater(string fade, string scene)
    {
        CircleFade circle = Cena.Fade();
        Engine.Frame(0.02f);
        Cena.Chamar(circle, fade);
        Assert.True(circle.animator.GetBool("FadeOutNoEvent"));
        Assert.False(circle.animator.GetBool("FadeOut"));
        Assert.Equal(new[] { Cena.Tictac }, circle.GetComponent<AudioSource>().played);
        // botaoCena is expected active after every named fade except FadeToSchool.
        Assert.Equal(fade != "FadeToSchool", circle.botaoCena.activeSelf);

        // After 0.9 s the scene is still "Menu". The next 0.1 s reaches one second and the named
        // scene loads.
        Engine.Frame(0.9f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Engine.Frame(0.1f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LevelChangerHidesTheSleepButtonAndLoadsTheNextScene()
    {
        LevelChanger changer = new GameObject("LevelChanger").AddComponent<LevelChanger>();
        changer.animator = changer.gameObject.AddComponent<Animator>();
        changer.botaoDormir = Painel("botaoDormir", true);
        changer.FadeToLevel();
        Assert.True(changer.animator.GetBool("FadeOut"));
        Assert.False(changer.botaoDormir.activeSelf);

        // LevelChanger is sent "OnFadeComplete", a different message name from CircleFade's
        // "OnFadeCompleted".
        changer.gameObject.SendMessage("OnFadeComplete");
        Assert.Equal("AdaSozinhaQuarto", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EscapePausesAndResumesAcrossScenes()
    {
        // GameIsPaused is static and would carry over from another test, so it is cleared first.
        PauseMenu.GameIsPaused = false;
        PauseMenu pause = new GameObject("PauseMenu").AddComponent<PauseMenu>();
        pause.pauseUI = Painel("PauseUI", false);
        Engine.Frame(0.02f);
        new GameObject("MainMenu").AddComponent<MainMenu>().PlayGame();
        // The same PauseMenu instance must still be found after PlayGame loads another scene.
        Assert.Same(pause, Object.FindObjectOfType<PauseMenu>());

        Engine.Press(KeyCode.Escape);
        Engine.Frame(0.02f);
        Assert.True(pause.pauseUI.activeSelf);
        Assert.True(PauseMenu.GameIsPaused);
        // A frame with no new Escape press leaves the game paused, so toggling needs a fresh
        // press.
        Engine.Frame(0.02f);
        Assert.True(PauseMenu.GameIsPaused);

        Engine.Press(KeyCode.Escape);
        Engine.Frame(0.02f);
        Assert.False(pause.pauseUI.activeSelf);
        Assert.False(PauseMenu.GameIsPaused);

        pause.Quit();
        Assert.True(Engine.QuitAsked);
    }

    [Fact]
    public void MusicCarriesIntoTheNextSceneDialogue()
    {
        MusicaManager musica = Cena.Musica();
        Engine.Frame(0.02f);
        new GameObject("MainMenu").AddComponent<MainMenu>().PlayGame();
        DialogueManager1 dialogue = Cena.Dialogo<DialogueManager1>("Ada: Bom dia.");
        // music is cleared, so StartDialogue has to find the MusicaManager that came across the
        // load and lower its volume to 0.15.
        dialogue.music = null;
        Engine.Frame(0.02f);
        dialogue.StartDialogue();
        Assert.Same(musica, dialogue.music);
        Assert.Equal(0.15f, musica.audioSources.volume);
    }

    [Theory]
    [InlineData(13, "CenaPositivaMax")]
    [InlineData(12, "CenaPositiva2")]
    [InlineData(9, "CenaPositiva2")]
    [InlineData(8, "CenaPositiva1")]
    [InlineData(5, "CenaPositiva1")]
    [InlineData(4, "CenaNegativa")]
    public void ScorePicksTheEnding(int score, string ending)
    {
        Engine.BuildScenes("Pontos", "CenaPositivaMax", "CenaPositiva2", "CenaPositiva1", "CenaNegativa");
        ScoreManager.score = 0;
        ScoreManager manager = new GameObject("ScoreManager").AddComponent<ScoreManager>();
        // score - 1 points are added before the load and 1 after. The text shown must still equal
        // score, so points added before the scene change are kept.
        ScoreManager.AddPoints(score - 1);
        Engine.Frame(0.02f);
        new GameObject("MainMenu").AddComponent<MainMenu>().PlayGame();
        ScoreManager.AddPoints(1);

        ScoreShow show = new GameObject("ScoreShow").AddComponent<ScoreShow>();
        show.Score = new GameObject("Score").AddComponent<TextMeshProUGUI>();
        show.scoreManager = manager;
        Engine.Frame(0.02f);
        Assert.Equal(score.ToString(), show.Score.text);

        show.avancarCena();
        Assert.Equal(ending, SceneManager.GetActiveScene().name);
        // score is static and shared with other tests, so it is reset again at the end.
        ScoreManager.score = 0;
    }
}
