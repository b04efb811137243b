using System.Collections.Generic;

namespace appupdatercommon.CoreLanguage.Collections.Generic
{
    /// <summary>
    /// A tree node: its value and its child nodes; enumerating it gives the values of the whole tree.
    /// </summary>
    public interface ITree<T> : IEnumerable<T>
    {
        T Value { get; }

        IEnumerable<ITree<T>> Nodes { get; }
    }
}
