using System;

namespace PelviMex.Utilities.Ui
{
    /// <summary>
    /// Finds a type by its full name in the assemblies loaded in the process.
    /// </summary>
    public static class TypeUtility
    {
        public static bool TryFindType(string typeName, out Type type)
        {
            type = Type.GetType(typeName);
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (type != null)
                {
                    break;
                }
                type = assembly.GetType(typeName);
            }
            return type != null;
        }
    }
}
