using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using meldanix.models.scriptlet.external;

namespace meldanix.helpers.externalinterfaces
{
    /// <summary>
    /// Checks downloaded content: signed XML (manifests and messages) must carry an XML signature
    /// made with the Tonopah signing key (the current or the previous one); without a key nothing
    /// passes. Downloaded files must match their hash.
    /// </summary>
    public class CodeSigningHelper
    {
        private static readonly CodeSigningHelper instance_ = new CodeSigningHelper();

        public static CodeSigningHelper Get
        {
            get { return instance_; }
        }

        public bool ValidateSignatureFromManifest(string uuid, string xml)
        {
            return ValidateSignedXml(xml);
        }

        public bool ValidateSignatureFromMasterManifest(string uuid, string xml)
        {
            return ValidateSignedXml(xml);
        }

        public bool ValidateSignatureFromMessage(string name, string xml)
        {
            return ValidateSignedXml(xml);
        }

        public bool ValidateSignature(string uuid, string xml, string root)
        {
            return ValidateSignedXml(xml);
        }

        /// <summary>
        /// The hash is the hex SHA-256 (64 digits) or SHA-1 (40 digits) of the bytes; any other
        /// or a missing hash fails.
        /// </summary>
        public bool ValidateFileHash(byte[] bytes, string hash)
        {
            if (String.IsNullOrEmpty(hash) || (hash.Length != 64 && hash.Length != 40))
            {
                return false;
            }
            using (HashAlgorithm algorithm = hash.Length == 64 ? (HashAlgorithm)SHA256.Create() : SHA1.Create())
            {
                return String.Equals(BitConverter.ToString(algorithm.ComputeHash(bytes)).Replace("-", ""), hash, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Turns a PEM public key ("-----BEGIN PUBLIC KEY-----", an X.509 SubjectPublicKeyInfo)
        /// into the XML form of an RSA key.
        /// </summary>
        public string OpenSslKeyToXml(string pem)
        {
            string base64 = pem.Replace("-----BEGIN PUBLIC KEY-----", "").Replace("-----END PUBLIC KEY-----", "");
            using (BinaryReader reader = new BinaryReader(new MemoryStream(Convert.FromBase64String(base64.Trim()))))
            {
                ReadHeader(reader, 0x30);                        // SubjectPublicKeyInfo
                reader.ReadBytes(ReadHeader(reader, 0x30));      // AlgorithmIdentifier
                ReadHeader(reader, 0x03);                        // BIT STRING
                reader.ReadByte();                               // unused bits
                ReadHeader(reader, 0x30);                        // RSAPublicKey
                RSAParameters key = new RSAParameters();
                key.Modulus = ReadInteger(reader);
                key.Exponent = ReadInteger(reader);
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.ImportParameters(key);
                    return rsa.ToXmlString(false);
                }
            }
        }

        private static bool ValidateSignedXml(string xml)
        {
            TonopahConstantsInterface constants = TonopahConstantsStorage.Get;
            if (constants == null)
            {
                return false;
            }
            try
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.PreserveWhitespace = true;
                document.LoadXml(xml);
                XmlNodeList signatures = document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
                if (signatures.Count != 1)
                {
                    return false;
                }
                foreach (string key in new string[] { constants.RSAPublicKey, constants.PreviousRSAPublicKey })
                {
                    if (String.IsNullOrEmpty(key))
                    {
                        continue;
                    }
                    using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                    {
                        rsa.FromXmlString(key);
                        SignedXml signedXml = new SignedXml(document);
                        signedXml.LoadXml((XmlElement)signatures[0]);
                        if (signedXml.CheckSignature(rsa))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Content that is no XML, or a signature that cannot be read, does not pass.
            }
            return false;
        }

        private static int ReadHeader(BinaryReader reader, byte tag)
        {
            if (reader.ReadByte() != tag)
            {
                throw new FormatException("Not an RSA public key.");
            }
            int length = reader.ReadByte();
            if (length > 0x80)
            {
                int count = length - 0x80;
                length = 0;
                for (int i = 0; i < count; i++)
                {
                    length = (length << 8) | reader.ReadByte();
                }
            }
            return length;
        }

        private static byte[] ReadInteger(BinaryReader reader)
        {
            byte[] value = reader.ReadBytes(ReadHeader(reader, 0x02));
            return value.Length > 1 && value[0] == 0 ? value.Skip(1).ToArray() : value;
        }
    }
}
