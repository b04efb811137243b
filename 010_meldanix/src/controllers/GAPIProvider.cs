/*
 * Publishes the application's UI elements and executed actions to `Provider`, and runs action
 * strings that `Provider` sends back. When `Provider.HasClient()` is true, the static constructor
 * does four things: it installs a `Host`, clears the page, subscribes to the action manager's
 * executed event, and queues a self-repeating `TalkToClients` loop on the main controller's
 * asynchronous queue. Callers build `UIElementInfo` records, either directly or through
 * `CreateUIElementInfo` from a `ScriptletElementHolder`, and pass lists of them to
 * `RegisterElements`, `UpdateRegisteredElements` or `RevokeRegisteredElements`. `ActionStrings`
 * turns each action or scriptlet element into a comma-separated string, and `Host.ExecuteAction`
 * parses such strings back into a reflection-created action or a scriptlet call. An element's
 * identity is a path-like Id, built from its object ancestry by `FullIdFromParentAndShortId`.
 */
using meldanix.interfaces;
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;

using PelviMex;
using PelviMex.View;

using meldanix.gapi;
using meldanix.controllers.actions;
using meldanix.helpers.externalinterfaces;
using meldanix.models.scriptlet.actions;
using meldanix.views.helpers;

namespace meldanix.controllers
{
    public class GAPIProvider
    {
        public const uint MinElementPixels = 5;

        /// <summary>
        /// Immutable rectangle whose `ToString` text is what `RegisterElements` sends as an
        /// element's bounds; for example (10, 20, 30, 5) becomes "X=10, Y=20, W=30, H=5".
        /// </summary>
        public class PositionedRectangle
        {
            public readonly int X, Y, Width, Height;

            public PositionedRectangle(int x, int y, int w, int h)
            {
                X = x;
                Y = y;
                Width = w;
                Height = h;
            }

            public override string ToString()
            {
                return "X=" + X.ToString() + ", Y=" + Y.ToString() + ", W=" + Width.ToString() + ", H=" + Height.ToString();
            }
        }
        /// <summary>
        /// A typed piece of text describing an element; `RegisterElements` writes each one as
        /// "Type=Text" on its own line, using the enum member name as the type.
        /// </summary>
        public class Description
        {
            public enum Types
            {
                DisplayedText,
                UIElementType,
                Appearance,
                MELDANIXStringKey
            };

            public readonly Types Type;
            public readonly string Text;

            public Description(Types type, string text)
            {
                Type = type;
                Text = text;
            }
        }
        /// <summary>
        /// Everything registered for one element. The Actions-taking constructor sets `Actions` and
        /// the `IGapiData` one sets `ScriptletElement`; `RegisterElements` uses `Actions` when it
        /// is non-null and otherwise serializes `ScriptletElement`, so one of the two must be set.
        /// </summary>
        public class UIElementInfo
        {
            public readonly string Id;
            public readonly List<IAction> Actions;
            public readonly IGapiData ScriptletElement;

            public readonly PositionedRectangle Bounds;
            public readonly List<Description> Descriptions;
            /// <summary>
            /// Null means nothing has to be done before use, an empty list is sent as
            /// "&gt;WaitForEnable", and otherwise each inner list is one alternative sequence of
            /// actions.
            /// </summary>
            public readonly List<List<IAction>> ActionSequencesToMakeUseable;

            public UIElementInfo(string id,
                                 PositionedRectangle bounds,
                                 List<Description> descriptions,
                                 List<List<IAction>> actionSequencesToEnable,
                                 List<List<IAction>> actionSequencesToBringIntoView)
            {
                Id = id;
                Bounds = bounds;
                Descriptions = descriptions;

                // Copying keeps the `AddRange` below from changing the caller's list.
                List<List<IAction>> actionsToEnable = (actionSequencesToEnable != null) ? new List<List<IAction>>(actionSequencesToEnable) : null;

                // A bounds of zero width and zero height means the element is not on screen, so
                // the bring-into-view sequences are added after the enable sequences. For example,
                // enable [A] and bring-into-view [B] give [A, B] at 0x0 but only [A] at 10x0.
                // Bounds must be non-null, and `actionSequencesToBringIntoView` must be non-null
                // whenever the bounds are zero, or the `List` constructor or `AddRange` throws
                // `ArgumentNullException`.
                if (Bounds.Height == 0 && Bounds.Width == 0)
                {
                    if (actionsToEnable == null)
                    {
                        actionsToEnable = new List<List<IAction>>(actionSequencesToBringIntoView);
                    }
                    else
                    {
                        actionsToEnable.AddRange(actionSequencesToBringIntoView);
                    }
                }

                // Stays null when no enable sequences were given and the bounds are non-zero.
                ActionSequencesToMakeUseable = actionsToEnable;
            }
            public UIElementInfo(string id,
                                 List<IAction> actions,
                                 PositionedRectangle bounds,
                                 List<Description> descriptions,
                                 List<List<IAction>> actionSequencesToEnable,
                                 List<List<IAction>> actionSequencesToBringIntoView)
                : this(id, bounds, descriptions, actionSequencesToEnable, actionSequencesToBringIntoView)
            {
                Actions = actions;
            }

            public UIElementInfo(string id,
                                 IGapiData scriptletElement,
                                 PositionedRectangle bounds,
                                 List<Description> descriptions,
                                 List<List<IAction>> actionSequencesToEnable,
                                 List<List<IAction>> actionSequencesToBringIntoView) :
                this(id, bounds, descriptions, actionSequencesToEnable, actionSequencesToBringIntoView)
            {
                ScriptletElement = scriptletElement;
            }

            /// <summary>
            /// Equality is by Id alone, and both operands are dereferenced, so both must be
            /// non-null.
            /// </summary>
            public static bool operator == (UIElementInfo lhs, UIElementInfo rhs)
            {
                return lhs.Id == rhs.Id;
            }

            public static bool operator != (UIElementInfo lhs, UIElementInfo rhs)
            {
                return lhs.Id != rhs.Id;
            }

            /// <summary>
            /// Hashing by Id matches `Equals`, so two infos with the same Id count as one key in
            /// sets and dictionaries.
            /// </summary>
            public override int GetHashCode()
            {
                return Id.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                return (obj is UIElementInfo) && (((UIElementInfo)obj).Id == Id);
            }
        }

        /// <summary>
        /// Pairs scriptlet data with the UI object that owns it and derives the element's full Id
        /// from that owner's ancestry.
        /// </summary>
        public class ScriptletElementHolder
        {
            public readonly IGapiData ScriptletElement;

            public readonly object Parent;
            public readonly string Id;

            /// <summary>
            /// True only when the scriptlet type is non-empty; `CreateUIElementInfo` adds a
            /// `UIElementType` description just in that case.
            /// </summary>
            public readonly bool HasValidType;

            public ScriptletElementHolder(IGapiData scriptletElement, object parent)
            {
                ScriptletElement = scriptletElement;
                Parent = parent;

                string shortId;
                // For example, Type "Button" with Id "ok" gives the short Id "Button:ok", while a
                // null or empty Type gives "UnknownTypeFromScriptlet:ok".
                if (scriptletElement.Type != null && scriptletElement.Type != "")
                {
                    shortId = scriptletElement.Type.ToString() + ":" + scriptletElement.Id;
                    HasValidType = true;
                }
                else
                {
                    shortId = "UnknownTypeFromScriptlet:" + scriptletElement.Id;
                    HasValidType = false;
                }

                // Prefixes the short Id with the path of `parent` and each of its ancestors.
                Id = FullIdFromParentAndShortId(Parent, shortId);
            }

            public static bool operator == (ScriptletElementHolder lhs, ScriptletElementHolder rhs)
            {
                return lhs.Id == rhs.Id;
            }

            public static bool operator != (ScriptletElementHolder lhs, ScriptletElementHolder rhs)
            {
                return lhs.Id != rhs.Id;
            }

            public override int GetHashCode()
            {
                return Id.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                return (obj is ScriptletElementHolder) && (((ScriptletElementHolder)obj).Id == Id);
            }
        }

        /// <summary>
        /// Builds an info through the scriptlet constructor, so `Actions` stays null and
        /// `RegisterElements` serializes the element through `ActionStrings(IGapiData)`. The
        /// displayed text is always described, and the type is described only when the holder's
        /// type was non-empty.
        /// </summary>
        public static UIElementInfo CreateUIElementInfo(ScriptletElementHolder scriptletElementHolder,
                                                        PositionedRectangle bounds,
                                                        List<List<IAction>> actionSequencesToEnable,
                                                        List<List<IAction>> actionSequencesToBringIntoView)
        {
            IGapiData data = scriptletElementHolder.ScriptletElement;
            List<Description> descriptions = new List<Description> { new Description(Description.Types.DisplayedText, data.Text) };

            if (scriptletElementHolder.HasValidType)
            {
                descriptions.Add(new Description(Description.Types.UIElementType, data.Type));
            }

            return new UIElementInfo(scriptletElementHolder.Id, data, bounds, descriptions, actionSequencesToEnable, actionSequencesToBringIntoView);
        }

        /// <summary>
        /// Revokes by Id only, one call per element, and unlike `UpdateRegisteredElements` it does
        /// not open a registration transaction.
        /// </summary>
        public static void RevokeRegisteredElements(List<UIElementInfo> elements)
        {
            DumpElementsToConsole(elements);
            foreach (UIElementInfo element in elements)
            {
                Provider.RevokeRegisteredElement(element.Id);
            }
        }

        /// <summary>
        /// Brackets the batch with begin and end calls carrying the same description text, so
        /// `Provider` receives the whole list as one transaction.
        /// </summary>
        public static void UpdateRegisteredElements(List<UIElementInfo> elements)
        {
            Provider.BeginRegistrationTransaction("GAPIProvider.UpdateRegisteredElements");
            RegisterElements(elements);
            Provider.EndRegistrationTransaction("GAPIProvider.UpdateRegisteredElements");
        }

        /// <summary>
        /// `BeginRegistrationTransaction` and `EndRegistrationTransaction` both build their text
        /// with `TransactionDescrtiption`, so a matched pair from the same instance and description
        /// produces identical strings.
        /// </summary>
        public static void BeginRegistrationTransaction(object instance, string methodOrEventDesc)
        {
            Provider.BeginRegistrationTransaction(TransactionDescrtiption(instance, methodOrEventDesc));
        }

        public static void EndRegistrationTransaction(object instance, string methodOrEventDesc)
        {
            string transDescr = TransactionDescrtiption(instance, methodOrEventDesc);
            Provider.EndRegistrationTransaction(transDescr);
        }

        /// <summary>
        /// This initializer runs before the static constructor body, so the client check happens
        /// once, on first use of the class. When it is false, no hooks are installed and
        /// `ModulePath` stays null.
        /// </summary>
        public static readonly bool IsEnabled = Provider.HasClient();

        /// <summary>
        /// The directory of the executing assembly, with its trailing separator kept;
        /// `ActionFromReflectionStrings` puts it in front of the module name to locate assemblies.
        /// </summary>
        private static readonly string ModulePath;
        private static Host host;

        /// <summary>
        /// Page changes and subpage updates are reported through the main controller's asynchronous
        /// queue, and any other action is reported at once as its serialized string. Building
        /// `ActionStrings` throws for an action that is both a page and a subpage action.
        /// </summary>
        public static void OnActionExecuted(object sender, ActionExecutedEvtArgs e)
        {
            IAction a = e.Action;

            ActionStrings action = new ActionStrings(a);

            if (action.changedThePage)
            {
                MainController.Instance.QueueAsynchronousProcess(delegate { Provider.OnPageChanged(action.actionHeaderString); });
            }
            else if (action.subpageUpdate != null)
            {
                MainController.Instance.QueueAsynchronousProcess(delegate { Provider.OnSubpageUpdate(action.subpageUpdate, action.actionHeaderString); });
            }
            else
            {
                Provider.OnActionExecuted(action.ToString());
            }
        }

        static GAPIProvider()
        {
            if (IsEnabled)
            {
                host = new Host();
                Provider.SetHost(host);

                // The page is cleared before the executed-action handler is attached.
                Provider.OnPageCleared();
                MainController.Instance.ActionManager.OnActionExecuted +=
                    new EventHandler<ActionExecutedEvtArgs>(OnActionExecuted);

                string modFile = Assembly.GetExecutingAssembly().Location;
                // For example, "/opt/app/bin/meldanix.dll" keeps "/opt/app/bin/". A path with
                // neither separator gives -1 here, so `Remove(0)` yields an empty string.
                int lastDelim = modFile.LastIndexOfAny(new char[] { '\\', '/' });
                ModulePath = modFile.Remove(lastDelim + 1);

                // Starts the client loop; each run of `ProcessOnMainThread` queues the next one.
                MainController.Instance.QueueAsynchronousProcess(delegate
                                                                 {
                                                                     ProcessOnMainThread();
                                                                 });
            }
        }

        /// <summary>
        /// Talks to clients once per queued run and then re-queues itself, so client traffic is
        /// handled on the main controller's queue between its other work for as long as that queue
        /// keeps running.
        /// </summary>
        private static void ProcessOnMainThread()
        {
            Provider.TalkToClients();
            MainController.Instance.QueueAsynchronousProcess(delegate
                                                             {
                                                                 ProcessOnMainThread();
                                                             });
        }

        private static void DumpElementsToConsole(List<UIElementInfo> elements)
        {
        }

        /// <summary>
        /// Registers each element with four newline-separated strings: actions, bounds,
        /// descriptions and appear strategy. Each element is a separate `Provider` call, and
        /// `UpdateRegisteredElements` wraps the call in a transaction.
        /// </summary>
        public static void RegisterElements(List<UIElementInfo> elements)
        {
            DumpElementsToConsole(elements);

            StringBuilder builder;

            foreach (UIElementInfo element in elements)
            {
                builder = new StringBuilder();

                // An action list gives one line per action; with no list, the single scriptlet
                // element gives one line, and it must be non-null.
                if (element.Actions != null)
                {
                    foreach (IAction action in element.Actions)
                    {
                        ActionStrings s = new ActionStrings(action);
                        builder.Append(s.ToString());
                        builder.Append("\n");
                    }
                }
                else
                {
                    ActionStrings s = new ActionStrings(element.ScriptletElement);
                    builder.Append(s.ToString());
                    builder.Append("\n");
                }

                string actionString = builder.ToString();
                builder = new StringBuilder();

                foreach (Description desc in element.Descriptions)
                {
                    builder.Append(desc.Type.ToString());
                    builder.Append("=");
                    builder.Append(desc.Text);
                    builder.Append("\n");
                }

                string descriptionString = builder.ToString();
                builder = new StringBuilder();

                // The appear-strategy text follows three cases. A null list gives an empty string,
                // and an empty list gives ">WaitForEnable\n". Otherwise sequences are split by a
                // blank line: [A] then [B, C] gives "A\n\nB\nC\n".
                if (element.ActionSequencesToMakeUseable != null)
                {
                    if (element.ActionSequencesToMakeUseable.Count == 0)
                    {
                        builder.Append(">WaitForEnable\n");
                    }
                    else
                    {
                        bool first = true;
                        foreach (List<IAction> actionSeq in element.ActionSequencesToMakeUseable)
                        {
                            if (!first)
                            {
                                builder.Append("\n");
                            }
                            first = false;
                            foreach (IAction action in actionSeq)
                            {
                                ActionStrings s = new ActionStrings(action);
                                builder.Append(s.ToString());
                                builder.Append("\n");
                            }
                        }
                    }
                }

                string appearStrategyString = builder.ToString();

                Provider.RegisterElement(element.Id, actionString, element.Bounds.ToString(), descriptionString, appearStrategyString);
            }
        }

        /// <summary>
        /// Looks for one action, first on the instance itself and then on an `ElementTagHelper`
        /// found in its `Tag` property. It returns a one-item list or throws. When a `Tag` property
        /// exists its value must be non-null, and only an exact `ElementTagHelper` type is matched,
        /// not a subclass.
        /// </summary>
        public static List<IAction> ActionListFromInstance(object instance)
        {
            List<IAction> ret = new List<IAction>();

            if (instance is ISingleActionContainer)
            {
                IAction action = ((ISingleActionContainer)instance).Action;
                ret.Add(action);
            }

            if (ret.Count == 0)
            {
                PropertyInfo tagProp = instance.GetType().GetProperty("Tag");
                if (tagProp != null)
                {
                    object tag = tagProp.GetValue(instance, null);
                    if (tag.GetType() == typeof(ElementTagHelper))
                    {
                        ElementTagHelper helper = tag as ElementTagHelper;
                        ISingleActionContainer container = helper.FindElementTag<ISingleActionContainer>();
                        if (container != null)
                        {
                            IAction action = container.Action;
                            ret.Add(action);
                        }
                    }
                }
            }

            if (ret.Count == 0)
            {
                throw new Exception("Instance does not implement known action container interface.");
            }

            return ret;
        }

        /// <summary>
        /// Walks up the ancestry, adding "FullTypeName:Name/" or, for an empty name,
        /// "FullTypeName/" in front of the result. For example, shortId "Button:ok" under a Panel
        /// named "main", whose own parent is an unnamed Form, gives "Form/Panel:main/Button:ok",
        /// written with full type names. Every ancestor must expose `Name`, `Parent` and `Tag`
        /// properties, or the null `PropertyInfo` throws.
        /// </summary>
        public static string FullIdFromParentAndShortId<AncestorCommonType>(AncestorCommonType parent, string shortId) where AncestorCommonType : class
        {
            string ret = shortId;

            object next;
            for (object curr = parent; curr != null; curr = next)
            {
                Type currType = curr.GetType();
                string currTypeName = currType.ToString();

                PropertyInfo nameProp = currType.GetProperty("Name");
                string name = nameProp.GetValue(curr, null) as string;

                PropertyInfo parentProp = currType.GetProperty("Parent");
                next = parentProp.GetValue(curr, null);

                // When `Parent` is null and a tag is set, the tag helper supplies the logical
                // parent instead. The walk ends only when both give null.
                if (next == null)
                {
                    PropertyInfo tagProp = currType.GetProperty("Tag");
                    if (tagProp.GetValue(curr, null) != null)
                    {
                        next = ElementTagHelper.GetParentOfTaggedElement(curr);
                    }
                }

                // A null or non-string name does not equal "", so it produces "FullTypeName:/".
                if (name == "")
                {
                    ret = currTypeName + "/" + ret;
                }
                else
                {
                    ret = currTypeName + ":" + name + "/" + ret;
                }
            }

            return ret;
        }

        /// <summary>
        /// The displayed text always comes first, followed by the string key when the instance
        /// carries one.
        /// </summary>
        public static List<Description> DescriptionListFromInstanceAndDisplayedText(object instance, string displayedText)
        {
            List<Description> ret = new List<Description>();

            ret.Add(new Description(Description.Types.DisplayedText, displayedText));

            if (instance is ISingleMELDANIXStringKeyContainer)
            {
                ret.Add(new Description(Description.Types.MELDANIXStringKey, ((ISingleMELDANIXStringKeyContainer) instance).MELDANIXStringKey));
            }

            return ret;
        }

        /// <summary>
        /// For example, this gives "Instance Type: X Method or event description: Load Instance
        /// Name: main". The name part is dropped when there is no `Name` property or its value is
        /// not a string.
        /// </summary>
        private static string TransactionDescrtiption(object instance, string methodOrEventDesc)
        {
            PropertyInfo nameProp = instance.GetType().GetProperty("Name");
            string name = null;

            if (nameProp != null)
            {
                name = nameProp.GetValue(instance, null) as string;
            }

            string ret = "Instance Type: " + instance.GetType().ToString() +
                         " Method or event description: " + methodOrEventDesc +
                         (name != null ? (" Instance Name: " + name) : "");
            return ret;
        }

        /// <summary>
        /// Serializes actions as "ChangeType,ExecutionType,..." and parses them back. Reflection
        /// actions become "ChangeType,Reflection,Module.dll,Namespace.Class(args)", or "(???)" in
        /// place of the arguments when they are unknown. Scriptlet elements become
        /// "Unknown,ScriptletSpecified,scriptlet,action" or "Unknown,ScriptletUnspecified,action".
        /// </summary>
        private class ActionStrings
        {
            private enum ActionExecutionTypes
            {
                Reflection,
                ScriptletSpecified,
                ScriptletUnspecified
            }

            public readonly bool changedThePage;
            public readonly string subpageUpdate;
            private readonly ActionChangeTypes actionChangeType;
            private readonly ActionExecutionTypes actionExecutionType;
            private readonly string actionClassFullName;
            private readonly string actionAssemblyName;

            public readonly string actionHeaderString;

            /// <summary>
            /// An empty string means the default constructor can rebuild the action, a non-empty
            /// string carries the action's own argument text, and null means there is no known way
            /// to rebuild it.
            /// </summary>
            private readonly string constructorArgs;

            private readonly IGapiData scriptletElement;

            private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ActionStrings));

            public ActionStrings(IAction action)
            {
                changedThePage = action is IPageAction;
                subpageUpdate = (action is ISubpageAction) ? (((ISubpageAction) action).SubpageUpdate.ToString()) : null;

                // `OnActionExecuted` relies on this: an action can report a page change or a
                // subpage update, not both.
                if (changedThePage && subpageUpdate != null)
                {
                    throw new Exception("One action changing both the page and the subpages is currently not supported.");
                }

                // A change type the action states itself takes precedence over the one inferred
                // from the page and subpage interfaces.
                if (action is IActionChangeType)
                {
                    actionChangeType = (action as IActionChangeType).ActionChangeType;
                }
                else
                {
                    actionChangeType = changedThePage ? ActionChangeTypes.PageChange :
                                       subpageUpdate != null ? ActionChangeTypes.SubpageUpdate : 
                                       ActionChangeTypes.NoChange;
                }

                actionExecutionType = ActionExecutionTypes.Reflection;

                Type actionType = action.GetType();
                actionClassFullName = actionType.FullName;
                // The module name is a file name such as "meldanix.dll", which
                // `ActionFromReflectionStrings` appends to `ModulePath`.
                actionAssemblyName = actionType.Module.Name;

                actionHeaderString = action.HeaderString;

                // Without a parameterless constructor and without argument text, `constructorArgs`
                // stays null, and `ToString` then writes "(???)".
                ConstructorInfo defaultConstructor = actionType.GetConstructor(new Type[] { });

                if (defaultConstructor != null)
                {
                    if (action is IActionConstructorParametersAsStrings)
                    {
                        constructorArgs = (action as IActionConstructorParametersAsStrings).Partial;
                    }
                    else
                    {
                        constructorArgs = "";
                    }
                }
                else
                {
                    if (action is IActionConstructorParametersAsStrings)
                    {
                        constructorArgs = (action as IActionConstructorParametersAsStrings).Partial;
                    }
                    else
                    {
                        constructorArgs = null;
                    }
                }
            }

            public ActionStrings(IGapiData scriptletElement)
            {
                actionHeaderString = "Unknown: displayed by a GAPI client is a bug.";

                if (scriptletElement.Scriptlet != null && scriptletElement.Scriptlet != "")
                {
                    actionExecutionType = ActionExecutionTypes.ScriptletSpecified;
                }
                else
                {
                    actionExecutionType = ActionExecutionTypes.ScriptletUnspecified;
                }
                // Scriptlet elements carry no change information, so they serialize as "Unknown",
                // and `ActionFromString` rejects that type.
                actionChangeType = ActionChangeTypes.Unknown;

                this.scriptletElement = scriptletElement;
            }

            public override string ToString()
            {
                StringBuilder ret = new StringBuilder(actionChangeType.ToString());
                ret.Append(",");
                ret.Append(actionExecutionType.ToString());
                ret.Append(",");

                if (actionExecutionType == ActionExecutionTypes.Reflection)
                {
                    ret.Append(actionAssemblyName);
                    ret.Append(",");

                    ret.Append(actionClassFullName);
                    ret.Append(constructorArgs != null ? ("(" + constructorArgs + ")") : "(???)");
                }
                else if (actionExecutionType == ActionExecutionTypes.ScriptletSpecified)
                {
                    ret.Append(scriptletElement.Scriptlet);
                    ret.Append(",");
                    ret.Append(scriptletElement.Action);
                }
                else if (actionExecutionType == ActionExecutionTypes.ScriptletUnspecified)
                {
                    ret.Append(scriptletElement.Action);
                }

                return ret.ToString();
            }

            public static IAction ActionFromString(string strAction)
            {
                // Only four comma-separated tokens are accepted, so a comma inside the constructor
                // arguments makes the string malformed.
                string[] toks = strAction.Split(new char[] { ',' });
                if (toks.Length != 4)
                {
                    throw new Exception("ActionFromString: action string constructor is malformed: " + strAction);
                }

                // Only page-changing reflection actions can be rebuilt; any other combination
                // throws.
                if (toks[0] != ActionChangeTypes.PageChange.ToString())
                {
                    throw new Exception("ActionFromString: action string change type " + toks[0] + " not currently supported");
                }
                if (toks[1] != ActionExecutionTypes.Reflection.ToString())
                {
                    throw new Exception("ActionFromString: action string execution type " + toks[1] + " not currently supported");
                }

                return ActionFromReflectionStrings(toks[2], toks[3]);
            }

            private static IAction ActionFromReflectionStrings(string assemblyName, string constructorString)
            {
                // For example, "meldanix.X()" splits into "meldanix.X" and ")"; the closing
                // parenthesis is then removed, leaving "" for the arguments.
                string[] toks = constructorString.Split(new char[] { '(' });
                if (toks.Length != 2)
                {
                    throw new Exception("ActionFromReflectionStrings: action string constructor is malformed: " + constructorString);
                }

                string actionClassName = toks[0];
                string constructorArgsString = toks[1];
                if (constructorArgsString[constructorArgsString.Length - 1] != ')')
                {
                    throw new Exception("ActionFromReflectionStrings: action string constructor args not terminated by ')': " + constructorString);
                }
                constructorArgsString = constructorArgsString.Remove(constructorArgsString.Length - 1);

                Assembly loadedAssembly = null;
                object action = null;

                // The assembly is loaded from the same directory as the executing assembly.
                string assemblyFile = ModulePath + assemblyName;
                try
                {
                    loadedAssembly = Assembly.LoadFile(assemblyFile);
                }
                catch (Exception ex)
                {
                    // The exception is logged and then rethrown, wrapped with the original as its
                    // inner exception.
                    LOG.Info("Swallowed exception: " + ex);
                    throw new Exception("ActionFromReflectionStrings: assembly " + assemblyFile + " could not be loaded.", ex);
                }

                if (constructorArgsString == "")
                {
                    try
                    {
                        // `CreateInstance` returns null when the type is not found, and the
                        // `IAction` check below then rejects it.
                        action = loadedAssembly.CreateInstance(actionClassName);
                    }
                    catch (Exception ex)
                    {
                        LOG.Info("Swallowed exception: " + ex);
                        throw new Exception("ActionFromReflectionStrings: could not create instance of " + actionClassName + ", so either the type does not exist in the assembly " + assemblyFile + " or it does not have a default constructor.", ex);
                    }
                    if (!(action is IAction))
                    {
                        throw new Exception("ActionFromReflectionStrings: new instance of " + actionClassName + " does not provide the IAction interface.");
                    }
                }
                else
                {
                    // Any non-empty arguments, including "???" from an action without a usable
                    // constructor, end here.
                    throw new Exception("ActionFromReflectionStrings: constructor arguments are not currently supported: " + constructorString);
                }

                return action as IAction;
            }

            public static void ExecuteActionString(string strAction)
            {

                // A limit of three tokens leaves the remainder, commas included, in the last
                // token. For example, "Unknown,ScriptletSpecified,s1,do,it" gives "s1,do,it",
                // which is then split once into "s1" and "do,it".
                string[] toks = strAction.Split(new char[] { ',' }, 3);
                if (toks[1] == ActionExecutionTypes.Reflection.ToString())
                {
                    // The whole string is parsed again, so only `PageChange` reflection actions
                    // can be executed.
                    MainController.Instance.ActionManager.Execute(ActionFromString(strAction));
                }
                else if (toks[1] == ActionExecutionTypes.ScriptletSpecified.ToString())
                {
                    toks = toks[2].Split(new char[] { ',' }, 2);
                    ActionExecutor.ExecuteAction(toks[0], toks[1]);
                }
                else if (toks[1] == ActionExecutionTypes.ScriptletUnspecified.ToString())
                {
                    ActionExecutor.ExecuteAction(toks[2]);
                }
                else
                {
                    throw new Exception("ExecuteActionString: action execution type " + toks[1] + " is not recognized for action string " + strAction);
                }
            }
        }

        /// <summary>
        /// The callback `Provider` uses to run an action string received from a client.
        /// </summary>
        private class Host : GAPIProviderHost
        {
            public override void ExecuteAction(string action)
            {
                ActionStrings.ExecuteActionString(action);
            }
        }
    }
}
