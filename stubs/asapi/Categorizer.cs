// Stand-in for the native engine's categorizer and help tree (not this program's code): the
// categorizer named N is read from Configuration\N.xml when that file exists, else from the
// &lt;categorizer name="N"&gt; entry of the machine description; the help tree from its &lt;help&gt; entry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace asapi
{
    public class ICategoryHandler
    {
        public virtual bool handleCategory(CategoryNode c) { return true; }
        public virtual bool handleCategoryExit(CategoryNode c) { return true; }
        public virtual bool handleDevice(DeviceNode d) { return true; }
        public virtual bool handleTool(ToolNode t) { return true; }
        public virtual bool handleUIElement(UIElementNode u) { return true; }
    }

    public class ICategoryNode
    {
        internal readonly XElement E;

        internal ICategoryNode(XElement e)
        {
            E = e;
        }

        internal static ICategoryNode Create(XElement e)
        {
            switch (e.Name.LocalName)
            {
                case "category": return new CategoryNode(e);
                case "device": return new DeviceNode(e);
                case "tool": return new ToolNode(e);
                default: return new UIElementNode(e);
            }
        }

        private string Attr(string name)
        {
            return (string)E.Attribute(name) ?? string.Empty;
        }

        public string key() { return Attr("key"); }
        public string name() { return (string)E.Attribute("name") ?? Attr("title"); }
        public string title() { return (string)E.Attribute("title") ?? Attr("name"); }
        public string description() { return Attr("description"); }
        public string icon() { return Attr("icon"); }
        public bool hasExplicitScript() { return E.Attribute("script") != null; }

        /// <summary>The node's script file, loaded against the enumerated devices; an empty script without one.</summary>
        public Script script()
        {
            Script s = new Script();
            if (hasExplicitScript())
            {
                s.loadFromFile(Attr("script"));
            }
            return s;
        }
    }

    public class CategoryNode : ICategoryNode
    {
        internal CategoryNode(XElement e) : base(e) {}

        private IEnumerable<ICategoryNode> Children
        {
            get { return E.Elements().Where(c => c.Name.LocalName != "module").Select(Create); }
        }

        /// <summary>Hands each child to the handler, descending into subcategories; false stops.</summary>
        public bool iterate(ICategoryHandler handler)
        {
            foreach (ICategoryNode child in Children)
            {
                bool go;
                if (child is CategoryNode)
                {
                    go = handler.handleCategory((CategoryNode)child) && ((CategoryNode)child).iterate(handler) && handler.handleCategoryExit((CategoryNode)child);
                }
                else if (child is DeviceNode)
                {
                    go = handler.handleDevice((DeviceNode)child);
                }
                else if (child is ToolNode)
                {
                    go = handler.handleTool((ToolNode)child);
                }
                else
                {
                    go = handler.handleUIElement((UIElementNode)child);
                }
                if (!go)
                {
                    return false;
                }
            }
            return true;
        }

        public uint childrenCount() { return (uint)Children.Count(); }
        public ICategoryNode childAt(uint i) { return Children.ElementAt((int)i); }
        public uint ModuleCount() { return (uint)E.Elements("module").Count(); }
        public Module ModuleAtIndex(uint i) { return new Module(E.Elements("module").ElementAt((int)i)); }
    }

    public class DeviceNode : ICategoryNode
    {
        internal DeviceNode(XElement e) : base(e) {}

        public Device device() { return Machine.ByGuid((string)E.Attribute("guid")); }
    }

    public class ToolNode : ICategoryNode
    {
        internal ToolNode(XElement e) : base(e) {}

        public string execCommand() { return (string)E.Attribute("command") ?? string.Empty; }
        public string execArguments() { return (string)E.Attribute("arguments") ?? string.Empty; }
    }

    public class UIElementNode : ICategoryNode
    {
        internal UIElementNode(XElement e) : base(e) {}

        public string elementType() { return (string)E.Attribute("type") ?? string.Empty; }
        public string elementData() { return (string)E.Attribute("data") ?? E.Value; }
    }

    public class Module
    {
        private readonly XElement e;

        internal Module(XElement e)
        {
            this.e = e;
        }

        public string guid() { return (string)e.Attribute("guid") ?? string.Empty; }
        public string localizedName() { return (string)e.Attribute("name") ?? guid(); }
        public Version version() { return new Version((string)e.Attribute("version") ?? string.Empty); }
        public string helpConcept() { return (string)e.Attribute("help") ?? string.Empty; }
        public DeviceCapability supportedCapabilities() { return new DeviceCapability((string)e.Attribute("capabilities") ?? "ALL"); }

        public Test_Vector tests()
        {
            lock (Machine.Sync)
            {
                return new Test_Vector(Machine.Devices.SelectMany(d => d.Tests).Where(t => t.keyInModule().StartsWith(guid(), StringComparison.Ordinal)));
            }
        }
    }

    public class Categorizer
    {
        private readonly XElement top;

        public Categorizer(string name, string module, AsapiLocale locale, string directory)
        {
            string file = meldanix.SwigHandles.LocalPath(Path.Combine(directory, name + ".xml"));
            if (File.Exists(file))
            {
                top = XElement.Load(file);
            }
            else
            {
                XElement description = Machine.Description ?? XElement.Load(Machine.DescriptionPath());
                top = description.Elements("categorizer").FirstOrDefault(c => (string)c.Attribute("name") == name) ?? new XElement("categorizer");
            }
        }

        public CategoryNode root()
        {
            return new CategoryNode(top);
        }

        public void Dispose() {}
    }

    public class HelpNode
    {
        internal readonly XElement E;

        internal HelpNode(XElement e)
        {
            E = e;
        }

        public string key() { return (string)E.Attribute("key") ?? string.Empty; }
        public string name() { return (string)E.Attribute("name") ?? key(); }
        public string content() { return E.Elements("content").Select(c => c.Value).FirstOrDefault() ?? string.Empty; }
        public uint numChildren() { return (uint)E.Elements("help").Count(); }
        public HelpNode childAt(uint i) { return new HelpNode(E.Elements("help").ElementAt((int)i)); }
    }

    public class HelpProvider : HelpNode
    {
        internal HelpProvider(XElement e) : base(e) {}
    }
}
