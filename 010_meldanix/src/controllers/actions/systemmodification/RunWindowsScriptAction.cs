using System;
using System.IO;
using meldanix.controllers.actions.utility;

namespace meldanix.controllers.actions.systemmodification
{
	/// <summary>
    /// Encapsulates the behavior of launching a windows script (specifically WScript) with a 
	/// given script -- by storing
	/// value like the command and arguments needed to 
	/// locate the value.
	/// </summary>
	public class RunWindowsScriptAction : RunExternalToolAction
	{
		#region Public Methods
        /// <summary>
        /// The script code is written to a temporary file when the action is constructed, not when
        /// it executes.
        /// </summary>
        public RunWindowsScriptAction(String scriptCode, String type, bool debugMode)
            : base(CScriptLocation(debugMode), GetPath(scriptCode, type),
                Environment.CurrentDirectory, false)
		{ }

        private static string CScriptLocation(bool debugMode)
        {
            // Debug mode uses wscript.exe, the windowed host. Otherwise the console host
            // cscript.exe is used.
            if (debugMode)
            {
                return Environment.SystemDirectory + @"\wscript.exe";
            }
            else
            {
                return Environment.SystemDirectory + @"\cscript.exe";
            }            
        }

        private static string GetPath(string scriptCode, string type)
        {
            // GetTempFileName creates an empty .tmp file. Appending an extension writes a second
            // file and leaves that .tmp file behind. Neither file is deleted here.
            string origFile = Path.GetTempFileName();
            if (type == "JScript")
            {
                origFile += ".js";
            }
            else if (type == "VBScript")
            {
                origFile += ".vbs";
            }
            File.WriteAllText(origFile, scriptCode);
            // The path is quoted because the temp folder may contain spaces.
            return '"' + origFile + '"';
        }

        #endregion
    }
}
