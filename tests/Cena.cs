using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

// The engine's state is shared, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds what a scene wires into the class under test, and plays a dialogue as the player does.
/// </summary>
static class Cena
{
    public static readonly AudioClip Tecla = new AudioClip { name = "tecla" };
    public static readonly AudioClip Tictac = new AudioClip { name = "tictac" };

    public static MusicaManager Musica()
    {
        GameObject musica = new GameObject("Musica");
        musica.AddComponent<AudioSource>().volume = 0.25f;
        return musica.AddComponent<MusicaManager>();
    }

    public static CircleFade Fade()
    {
        GameObject fade = new GameObject("CircleFade");
        CircleFade circle = fade.AddComponent<CircleFade>();
        circle.animator = fade.AddComponent<Animator>();
        circle.botaoCena = new GameObject("botaoCena");
        Engine.Set(circle, "tictac", Tictac);
        return circle;
    }

    public static T Dialogo<T>(params string[] sentences) where T : MonoBehaviour
    {
        return (T)Dialogo(typeof(T), sentences);
    }

    /// <summary>
    /// A dialogue manager with its public fields wired: panels start hidden, and the music is the
    /// scene's music player.
    /// </summary>
    public static MonoBehaviour Dialogo(Type type, params string[] sentences)
    {
        MonoBehaviour manager = Componente(new GameObject(type.Name), type);
        foreach (FieldInfo field in type.GetFields())
        {
            if (field.FieldType == typeof(GameObject))
            {
                GameObject panel = new GameObject(field.Name);
                panel.SetActive(false);
                field.SetValue(manager, panel);
            }
            else if (field.FieldType == typeof(TextMeshProUGUI))
            {
                field.SetValue(manager, new GameObject(field.Name).AddComponent<TextMeshProUGUI>());
            }
            else if (field.FieldType == typeof(Animator))
            {
                field.SetValue(manager, new GameObject(field.Name).AddComponent<Animator>());
            }
            else if (field.FieldType == typeof(CircleFade))
            {
                field.SetValue(manager, Fade());
            }
            else if (field.FieldType == typeof(MusicaManager))
            {
                field.SetValue(manager, Object.FindObjectOfType<MusicaManager>());
            }
        }
        Engine.Set(manager, "sentences", sentences);
        Engine.Set(manager, "teclaSound", Tecla);
        return manager;
    }

    public static MonoBehaviour Componente(GameObject gameObject, Type type)
    {
        return (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(gameObject, null);
    }

    public static T Campo<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field).GetValue(target);
    }

    public static void Chamar(object target, string method)
    {
        target.GetType().GetMethod(method).Invoke(target, null);
    }

    /// <summary>
    /// Runs the scene's first frame; a dialogue that does not start by itself is opened.
    /// </summary>
    public static void Iniciar(MonoBehaviour manager)
    {
        Engine.Frame(0.02f);
        if (manager.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic) == null)
        {
            Chamar(manager, "StartDialogue");
        }
    }

    /// <summary>
    /// Clicks Continue once.
    /// </summary>
    public static void Continuar(MonoBehaviour manager)
    {
        Chamar(manager, manager.GetType().GetMethod("DisplayNextSentence") != null ? "DisplayNextSentence" : "DisplayNextSentences");
        Engine.Frame(0.02f);
    }

    public static void Terminar(MonoBehaviour manager)
    {
        Iniciar(manager);
        for (int i = 0; i < Campo<string[]>(manager, "sentences").Length; i++)
        {
            Continuar(manager);
        }
    }

    /// <summary>
    /// Checks a list such as "site+ criar-": each named panel shown (+) or hidden (-).
    /// </summary>
    public static void Paineis(object manager, params string[] expected)
    {
        foreach (string panel in expected)
        {
            Xunit.Assert.True(Campo<GameObject>(manager, panel.TrimEnd('+', '-')).activeSelf == panel.EndsWith("+"), panel);
        }
    }
}
