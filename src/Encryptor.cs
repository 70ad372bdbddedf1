/*
 * Encrypts values by turning them into XML bytes with Serializer<TSource>, then running those
 * bytes through Rijndael in CBC mode with PKCS7 padding; Decrypt undoes the two steps in reverse.
 * One provider, built from the given key and IV, serves every call. Any exception makes Encrypt
 * return null and Decrypt return default(TSource).
 */
using System.Security.Cryptography;
using System.IO;

public class Encryptor 
{
    private RijndaelManaged CryptoProvider;
    public Encryptor(byte[] key, byte[] iv)
    {
        RijndaelManaged cryptoProvider = new RijndaelManaged();
		// Block and key sizes come from the array lengths in bits, so a 16-byte IV gives a 128-bit
		// block.
		cryptoProvider.BlockSize = iv.Length * 8;
		cryptoProvider.KeySize = key.Length * 8;
        cryptoProvider.Key = key;
        cryptoProvider.IV = iv;
        cryptoProvider.Mode = CipherMode.CBC;
        cryptoProvider.Padding = PaddingMode.PKCS7;
        this.CryptoProvider = cryptoProvider;
    }	
    
    public byte[] Encrypt<TSource>(TSource encryptThis)
    {
		try
		{
	        using(MemoryStream msEncrypt = new MemoryStream())
	        {
	        	using(CryptoStream csEncrypt = new CryptoStream(msEncrypt, CryptoProvider.CreateEncryptor(), CryptoStreamMode.Write))
	            {
	         		byte[] plainBytes = Serializer<TSource>.Serialize(encryptThis);
	                csEncrypt.Write(plainBytes, 0, plainBytes.Length);
	                // This writes the padded final block; without it the returned array would lack
	                // its last block.
	                csEncrypt.FlushFinalBlock();
	                return msEncrypt.ToArray();       
	            }
	        }
		}
		catch { return null;	}
}
    
    public TSource Decrypt<TSource>(byte[] decryptThis)
    {
		try 
		{
	        using (MemoryStream msDecrypt = new MemoryStream(decryptThis))
	        {
	            using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, CryptoProvider.CreateDecryptor(), CryptoStreamMode.Read))
	            {
					MemoryStream plain = new MemoryStream();
					csDecrypt.CopyTo(plain);

					return Serializer<TSource>.Deserialize(plain.ToArray());
	            }
	        }
		}
		catch {	return default(TSource); }
    }
	
}
