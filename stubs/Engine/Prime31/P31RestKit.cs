// Stand-in for Prime31's P31RestKit namespace: GameManager.cs imports it and uses nothing from it.
namespace P31RestKit
{
    // A namespace reaches another assembly only through a type, so it holds this one, which nothing uses.
    internal static class Namespace
    {
    }
}
