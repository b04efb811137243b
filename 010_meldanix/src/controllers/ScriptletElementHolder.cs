/*
 * Wraps a scriptlet element together with its parent and a full identifier, and gives it value
 * equality on that identifier. The short id is "<Type>:<Id>", or "UnknownTypeFromScriptlet:<Id>"
 * when Type is null or empty, and it is then combined with the parent through
 * GAPIProvider.FullIdFromParentAndShortId.
 */
using meldanix.interfaces;

namespace meldanix.controllers
{
    public class ScriptletElementHolder
    {
        public readonly IGapiData ScriptletElement;
        public readonly object Parent;
        public readonly string Id;
        public readonly bool HasValidType;

        public ScriptletElementHolder(IGapiData scriptletElement, object parent)
        {
            this.ScriptletElement = scriptletElement;
            this.Parent = parent;
            string elementId;
            if (!string.IsNullOrEmpty(scriptletElement.Type))
            {
                elementId = scriptletElement.Type.ToString() + ":" + scriptletElement.Id;
                HasValidType = true;
            }
            else
            {
                elementId = "UnknownTypeFromScriptlet:" + scriptletElement.Id;
                HasValidType = false;
            }

            this.Id = GAPIProvider.FullIdFromParentAndShortId(parent, elementId);
        }

        /// <summary>
        /// Holders compare equal when their full Id strings match, even if they wrap different
        /// element objects; two nulls are equal, and one null is not.
        /// </summary>
        public static bool operator ==(ScriptletElementHolder lhs, ScriptletElementHolder rhs)
        {
            if (object.ReferenceEquals(lhs, rhs))
                return true;
            if (object.ReferenceEquals(lhs, null) || object.ReferenceEquals(rhs, null))
                return false;
            return (lhs.Id == rhs.Id);
        }

        public static bool operator !=(ScriptletElementHolder lhs, ScriptletElementHolder rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Hashes the same Id that equality uses, so equal holders land in the same dictionary
        /// bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return (obj is ScriptletElementHolder) && ((ScriptletElementHolder)obj).Id == this.Id;
        }
    }
}
