/*
 * Contract for a runnable action that exposes a header string, an executability check and a
 * caching flag.
 */
namespace PelviMex.Actions
{
    public interface IAction
    {
        void Execute();

        bool CacheAction();

        string HeaderString
        {
            get;
        }

        bool CanExecute();
    }
}
