// Stand-in for the native library "tonopahclient"'s CryptographicValidationUtility (not this
// program's code). The protected public key is an XML document holding an <RSAKeyValue>, signed
// (XML-DSig, enveloped) by a certificate that must be in the named certificate store; once loaded,
// VerifyXmlSignature checks signed XML documents against that key.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using meldanix;

namespace tonopahclient
{
    public class CryptographicValidationUtility
    {
        private RSA key;
        private string errors = "";

        public string getErrors()
        {
            return errors;
        }

        private static SignedXml Signed(XmlDocument doc)
        {
            XmlNodeList signatures = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            if (signatures.Count == 0)
            {
                return null;
            }
            SignedXml signed = new SignedXml(doc);
            signed.LoadXml((XmlElement)signatures[0]);
            return signed;
        }

        private static XmlDocument Load(string xml)
        {
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
            doc.LoadXml(xml);
            return doc;
        }

        public bool LoadProtectedPublicKey(string certStoreName, string protectedPublicKey, MeldanixStringReference subject)
        {
            errors = "";
            try
            {
                XmlDocument doc = Load(protectedPublicKey);
                SignedXml signed = Signed(doc);
                X509Certificate2 certificate = signed == null ? null : signed.KeyInfo.OfType<KeyInfoX509Data>()
                    .SelectMany(d => d.Certificates.Cast<X509Certificate2>()).FirstOrDefault();
                if (certificate == null || !signed.CheckSignature(certificate, true))
                {
                    errors = "The key is not signed by a certificate.";
                    return false;
                }
                X509Store store = new X509Store(certStoreName, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);
                bool known = store.Certificates.Find(X509FindType.FindByThumbprint, certificate.Thumbprint, false).Count > 0;
                store.Close();
                if (!known)
                {
                    errors = "The signing certificate is not in the store " + certStoreName + ".";
                    return false;
                }
                XmlNode keyValue = doc.GetElementsByTagName("RSAKeyValue")[0];
                if (keyValue == null)
                {
                    errors = "The document holds no RSAKeyValue.";
                    return false;
                }
                RSA loaded = RSA.Create();
                loaded.FromXmlString(keyValue.OuterXml);
                key = loaded;
                subject.setString(certificate.Subject);
                return true;
            }
            catch (Exception e) when (e is XmlException || e is CryptographicException)
            {
                errors = e.Message;
                return false;
            }
        }

        public bool VerifyXmlSignature(string xml)
        {
            errors = "";
            try
            {
                SignedXml signed = Signed(Load(xml));
                if (key == null || signed == null || !signed.CheckSignature(key))
                {
                    errors = key == null ? "No public key is loaded." : "The signature does not verify.";
                    return false;
                }
                return true;
            }
            catch (Exception e) when (e is XmlException || e is CryptographicException)
            {
                errors = e.Message;
                return false;
            }
        }
    }
}
