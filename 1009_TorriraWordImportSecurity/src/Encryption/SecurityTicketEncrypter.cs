/*
 * Lazily built singleton that encrypts client tickets in two layers, with the key provider chosen
 * once by the factory on first access.
 */
namespace Torrira.WordImport.Security.Encryption
{
    public class SecurityTicketEncrypter
    {
        IEncryptionKeyProvider _provider;
        static SecurityTicketEncrypter _instance;

        private SecurityTicketEncrypter(IEncryptionKeyProvider provider)
        {
            _provider = provider;
        }

        public static SecurityTicketEncrypter Instance
        {
            get { return _instance ?? (_instance = new SecurityTicketEncrypter(EncryptionProviderFactory.Create())); }
        }

        public string EncryptClientTicket(string key, string vector,  int clientId, int userId, string apiToken)
        {
            // For example, clientId 7 and userId 12 encrypt "12" under a key derived from "7",
            // then encrypt "7;<that>;token;" under the caller's key. The appended null adds
            // nothing but the trailing separator.
            var encryptionKey = _provider.Get128BytesKey(clientId.ToString());
            var encryptedUserId = Encrypter.Encrypt(userId.ToString(), encryptionKey, vector);
            var encryptedValueToken = Encrypter.Encrypt(clientId + ";" + encryptedUserId + ";" + apiToken + ";" + null , key, vector);
            return encryptedValueToken;
        }
    }
}
