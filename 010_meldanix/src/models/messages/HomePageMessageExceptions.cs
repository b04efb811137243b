/*
 * Two exceptions that stop a message from loading when its cultures or form factor do not match
 * the current machine; each builds its Message text from the values it was given.
 */
using System;
using meldanix.models.scriptlet;

namespace meldanix.models.messages
{
    public class CultureNotSupportedException : Exception
    {
        public string RequestedCulture { get; private set; }
        public string SupportedCultures { get; private set; }

        public CultureNotSupportedException(string requestedCulture, string supportedCultures)
        {
            RequestedCulture = requestedCulture;
            SupportedCultures = supportedCultures;
        }

        /// <summary>
        /// SupportedCultures stays null here, which makes Message use the exclusion wording.
        /// </summary>
        public CultureNotSupportedException(string requestedCulture)
        {
            RequestedCulture = requestedCulture;
        }

        public override string Message
        {
            get
            {
                if( string.IsNullOrEmpty(SupportedCultures) )
                    return "The culture " + RequestedCulture + " is not supported because it is excluded.";
                else
                    return "The culture " + RequestedCulture + " is not supported. These are the supported cultures: " + SupportedCultures;
            }
        }
    }

    public class FormFactorNotSupportedException : Exception
    {
        public int FormFactor { get; private set; }


        /// <summary>
        /// Holds the current machine's form factor, not the one the message asked for.
        /// </summary>
        public FormFactorNotSupportedException(int formFactor)
        {
            FormFactor = formFactor;
        }

        public override string Message
        {
            get
            {
                return "The current form factor (" + FormFactor.ToString() + ") is not supported.";
            }
        }
    }

}
