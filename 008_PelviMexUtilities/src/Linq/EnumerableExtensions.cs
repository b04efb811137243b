using System.Collections.Generic;
using System.Text;

namespace PelviMex.Utilities.Linq
{
    /// <summary>
    /// Sequence helpers: a separator between the items, and the items joined into one string.
    /// </summary>
    public static class EnumerableExtensions
    {
        public static IEnumerable<T> Intersperse<T>(this IEnumerable<T> items, T separator)
        {
            bool first = true;
            foreach (T item in items)
            {
                if (!first)
                {
                    yield return separator;
                }
                first = false;
                yield return item;
            }
        }

        public static string Concat(this IEnumerable<string> items)
        {
            StringBuilder builder = new StringBuilder();
            foreach (string item in items)
            {
                builder.Append(item);
            }
            return builder.ToString();
        }
    }
}
