using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace SevenSecurityUtil
{
	/// <summary>
	/// Encrypts the local saves: AES-CBC with the key below, a random IV in front of the cipher
	/// text, all as Base64.
	/// </summary>
	public static class CommonUtils
	{
		static readonly byte[] key = Encoding.UTF8.GetBytes("q7Rw2Lx9Tz4Kp1Vn8Hs3Jd6Gf5Bm0Ce!");

		public static string Encrypt(string plainText)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				byte[] iv = aes.IV;
				byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), iv);
				byte[] output = new byte[iv.Length + cipher.Length];
				iv.CopyTo(output, 0);
				cipher.CopyTo(output, iv.Length);
				return Convert.ToBase64String(output);
			}
		}

		public static string Decrypt(string cipherText)
		{
			byte[] input = Convert.FromBase64String(cipherText);
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				byte[] iv = new byte[16];
				Array.Copy(input, iv, 16);
				return Encoding.UTF8.GetString(aes.DecryptCbc(new ReadOnlySpan<byte>(input, 16, input.Length - 16), iv));
			}
		}

		/// <summary>
		/// Writes the file QuestProgressManager.LoadQuestProgress reads: the container's XML with
		/// the root element's content replaced by its encrypted text. The reader keeps one file for
		/// all slots, so saveSlot does not change the path.
		/// </summary>
		public static void SaveQuestProgress(QuestProgressContainer container, string folder, int saveSlot)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(container.SaveToText());
			XmlElement root = doc.DocumentElement;
			root.InnerText = Encrypt(root.InnerXml);
			doc.Save(Path.Combine(folder, "_qpp11alskdjfSA39_2.dat"));
		}
	}
}
