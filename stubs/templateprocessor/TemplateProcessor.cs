// Stand-in for the native HTML template processor behind the templateprocessorcsharp SWIG proxy
// (not this program's code): a context tree of strings, booleans, lists and dictionaries, and
// buildOutput, which fills a template's {{ name }} / {{ item.name }} variables and its
// {% if name %}...{% else %}...{% endif %} and {% for item in list %}...{% endfor %} blocks.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Meldanix.TemplateProcessor
{
    public class ContextBase
    {
        private readonly Dictionary<string, ContextBase> values = new Dictionary<string, ContextBase>();

        public void insert(string key, ContextBase value)
        {
            values[key] = value;
        }

        /// <summary>
        /// Null when the key was never inserted.
        /// </summary>
        public ContextBase find(string key)
        {
            ContextBase value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        internal virtual bool IsTrue
        {
            get { return true; }
        }
    }

    public class ContextString : ContextBase
    {
        internal readonly string Value;

        internal ContextString(string value)
        {
            Value = value ?? "";
        }

        internal override bool IsTrue
        {
            get { return Value.Length > 0; }
        }

        public override string ToString()
        {
            return Value;
        }
    }

    public class ContextBoolean : ContextBase
    {
        private readonly bool value;

        internal ContextBoolean(bool value)
        {
            this.value = value;
        }

        internal override bool IsTrue
        {
            get { return value; }
        }

        public override string ToString()
        {
            return value ? "true" : "false";
        }
    }

    public class ContextDictionary : ContextBase
    {
    }

    public class ContextIterable : ContextBase
    {
        internal readonly List<ContextBase> Items = new List<ContextBase>();

        public void add(ContextBase item)
        {
            Items.Add(item);
        }

        public int size()
        {
            return Items.Count;
        }

        internal override bool IsTrue
        {
            get { return Items.Count > 0; }
        }

        /// <summary>
        /// The value as a list, or null when it is no list.
        /// </summary>
        public static ContextIterable getIterable(ContextBase value)
        {
            return value as ContextIterable;
        }
    }

    public static class ContextFactory
    {
        public static ContextBase buildString(string value)
        {
            return new ContextString(value);
        }

        public static ContextBoolean buildBoolean(bool value)
        {
            return new ContextBoolean(value);
        }

        public static ContextIterable buildIterable()
        {
            return new ContextIterable();
        }

        public static ContextDictionary buildDictionary()
        {
            return new ContextDictionary();
        }
    }

    public static class templateprocessorcsharp
    {
        private static readonly Regex Tag = new Regex(@"\{\{\s*([\w.]+)\s*\}\}|\{%\s*(.+?)\s*%\}");

        public static string buildOutput(string template, ContextBase context)
        {
            var scopes = new List<ContextBase> { context };
            var output = new StringBuilder();
            int pos = 0;
            Render(template, ref pos, scopes, output, true);
            return output.ToString();
        }

        /// <summary>
        /// Renders from pos up to the block end ({% else %}, {% endif %}, {% endfor %}) or the end
        /// of the text, and returns that end tag's word (null at the end of the text).
        /// </summary>
        private static string Render(string template, ref int pos, List<ContextBase> scopes, StringBuilder output, bool emit)
        {
            while (true)
            {
                Match m = Tag.Match(template, pos);
                if (!m.Success)
                {
                    if (emit) output.Append(template, pos, template.Length - pos);
                    pos = template.Length;
                    return null;
                }
                if (emit) output.Append(template, pos, m.Index - pos);
                pos = m.Index + m.Length;
                if (m.Groups[1].Success)
                {
                    ContextBase value = Lookup(scopes, m.Groups[1].Value);
                    if (emit && value != null) output.Append(value.ToString());
                    continue;
                }
                string[] words = m.Groups[2].Value.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                switch (words[0])
                {
                    case "else":
                    case "endif":
                    case "endfor":
                        return words[0];
                    case "if":
                        bool negate = words[1] == "not";
                        ContextBase condition = Lookup(scopes, words[negate ? 2 : 1]);
                        bool isTrue = (condition != null && condition.IsTrue) != negate;
                        if (Render(template, ref pos, scopes, output, emit && isTrue) == "else")
                        {
                            Render(template, ref pos, scopes, output, emit && !isTrue);
                        }
                        break;
                    case "for":
                        ContextIterable list = ContextIterable.getIterable(Lookup(scopes, words[3]));
                        int start = pos;
                        if (!emit || list == null || list.size() == 0)
                        {
                            Render(template, ref pos, scopes, output, false);
                            break;
                        }
                        foreach (ContextBase item in list.Items)
                        {
                            var itemScope = new ContextDictionary();
                            itemScope.insert(words[1], item);
                            scopes.Add(itemScope);
                            pos = start;
                            Render(template, ref pos, scopes, output, true);
                            scopes.RemoveAt(scopes.Count - 1);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Finds "a" or "a.b" in the innermost scope that holds "a".
        /// </summary>
        private static ContextBase Lookup(List<ContextBase> scopes, string name)
        {
            string[] parts = name.Split('.');
            for (int i = scopes.Count - 1; i >= 0; i--)
            {
                ContextBase value = scopes[i].find(parts[0]);
                if (value == null) continue;
                for (int p = 1; p < parts.Length && value != null; p++)
                {
                    value = value.find(parts[p]);
                }
                return value;
            }
            return null;
        }
    }
}
