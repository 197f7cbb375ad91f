namespace Assets.Scripts.Launch.Template
{
    /// <summary>
    /// Declares no members. Code outside this namespace sees it only when the namespace is
    /// imported.
    /// </summary>
    class ITemplate<T>
    {

    }
}
