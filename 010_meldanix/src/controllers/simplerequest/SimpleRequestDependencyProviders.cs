/*
 * Two internal interfaces gather the side effects that simple-request handling calls: proxy
 * decryption, running a process that returns a string, applying a config XML file, scheduled task
 * setup, key creation and install-config extraction.
 */
using System.Diagnostics;
using appupdatercommon.utilities.encryption;

namespace meldanix.controllers.simplerequest
{
    internal interface ISimpleConfigureSettingRequestDependencyProvider
    {
        string DecryptProxy(string proxyString);

        string RunProcess(ProcessStartInfo startInfo);

        string ConfigureAppFromConfigXml(string configXmlFile);

        void ConfigureScheduledTasks(bool exitOnCompletion, bool overwriteTasks);
    }

    internal interface ISimpleRequestHandlerDependencyProvider
    {
        IEncryptionKeyProvider CreateKey(int keySize);

        bool EncryptionInitialized { get; set; }

        string ExtractInstallConfigXml();
    }
}
