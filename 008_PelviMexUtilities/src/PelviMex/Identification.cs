using System;

namespace PelviMex
{
    /// <summary>
    /// Gives the object behind it as one of the interfaces it implements, or null when it has none.
    /// </summary>
    public interface ITypeProvider
    {
        T ProvideType<T>();
    }

    /// <summary>
    /// An id that is unique within this process; for add-ons, goals and categories it is the full type name.
    /// </summary>
    public interface IProcessUniqueIdentification
    {
        string Id { get; }
    }

    /// <summary>
    /// A name that is unique within its context (an add-on's links, a page's messages).
    /// </summary>
    public interface IContextUniqueIdentification
    {
        string Name { get; }
    }

    /// <summary>
    /// Turns an id string into an IProcessUniqueIdentification for the FindById look-ups.
    /// </summary>
    public class StringToIProcessUniqueIdentification : IProcessUniqueIdentification, IContextUniqueIdentification
    {
        public StringToIProcessUniqueIdentification(string id)
        {
            this.Id = id;
        }

        public string Id { get; private set; }

        public string Name
        {
            get { return this.Id; }
        }

        public override string ToString()
        {
            return this.Id;
        }
    }

    /// <summary>
    /// An id with a separate context name, as the FindById look-ups and the tracking take them.
    /// </summary>
    public class StringsToIContextUniqueIdentification : IProcessUniqueIdentification, IContextUniqueIdentification
    {
        public StringsToIContextUniqueIdentification(string id, string name)
        {
            this.Id = id;
            this.Name = name;
        }

        public string Id { get; private set; }

        public string Name { get; private set; }
    }

    /// <summary>
    /// Wraps an instance so that it is handed out through another interface.
    /// </summary>
    public interface IInstanceWrapper<TInstance, TWrapped>
    {
        TWrapped WrapInstance(TInstance instance);
    }

    /// <summary>
    /// Reaches the framework interfaces of an object that may not implement them itself.
    /// </summary>
    public static class MissingInterfaceHandler
    {
        public static T Get<T>(object o) where T : class
        {
            if (o is T)
            {
                return (T)o;
            }
            if (typeof(T) == typeof(IProcessUniqueIdentification) && o != null)
            {
                return (T)(object)new StringToIProcessUniqueIdentification(GetProcessUniqueId(o));
            }
            ITypeProvider provider = o as ITypeProvider;
            return provider != null ? provider.ProvideType<T>() : null;
        }

        /// <summary>
        /// The object's own id, else the id of what it provides, else its full type name.
        /// </summary>
        public static string GetProcessUniqueId(this object o)
        {
            IProcessUniqueIdentification puid = o as IProcessUniqueIdentification;
            if (puid == null && o is ITypeProvider)
            {
                puid = ((ITypeProvider)o).ProvideType<IProcessUniqueIdentification>();
            }
            return puid != null ? puid.Id : o.GetType().FullName;
        }
    }

    /// <summary>
    /// The logger the add-ons and the services write to (log4net style).
    /// </summary>
    public interface ILog
    {
        bool IsDebugEnabled { get; }
        void Debug(object message);
        void Debug(object message, Exception exception);
        void Info(object message);
        void Info(object message, Exception exception);
        void Warn(object message);
        void Warn(object message, Exception exception);
        void Error(object message);
        void Error(object message, Exception exception);
        void Fatal(object message);
        void Fatal(object message, Exception exception);
    }
}
