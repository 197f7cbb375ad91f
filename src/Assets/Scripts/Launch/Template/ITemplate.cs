namespace Assets.Scripts.Launch.Template
{
    /// <summary>
    /// A table row: GetKey gives its lookup key and Init runs once the table is built. Code outside
    /// this namespace sees it only when the namespace is imported.
    /// </summary>
    public interface ITemplate<T>
    {
        T GetKey();

        void Init();
    }
}
