// Stand-in for Unity's UI namespace, not the engine: the scripts import it and use nothing from it.
namespace UnityEngine.UI
{
    internal static class Namespace
    {
    }
}
