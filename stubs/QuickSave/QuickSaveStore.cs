// Stand-in for the QuickSave package: the shared file format. Root R is the file "R.sd" in
// Application.persistentDataPath/QuickSave; it holds one JSON object (key -> value). With
// SecurityMode.Aes the JSON text is AES-encrypted (key = SHA-256 of the password, random IV
// stored in front of the cipher text).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace CI.QuickSave
{
    /// <summary>
    /// Load reads a root's file, decrypts it when Secured, and parses it into a key-to-element map.
    /// Failures from JSON, the cipher or a bad argument come back as QuickSaveException. Save
    /// serialises the map, encrypts it when Secured, creates the folder and overwrites the file.
    /// Decrypt refuses data shorter than one IV.
    /// </summary>
    internal static class QuickSaveStore
    {
        public const string Extension = ".sd";

        // Public fields only (as Unity serializes), so helper properties such as a vector's
        // "normalized" are neither written nor followed.
        public static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers = { KeepFieldsOnly }
            }
        };

        public static string Folder
        {
            get { return Path.Combine(UnityEngine.Application.persistentDataPath, "QuickSave"); }
        }

        public static string PathOf(string fileName)
        {
            return Path.Combine(Folder, fileName);
        }

        public static string RootPath(string root)
        {
            return PathOf(root + Extension);
        }

        public static Dictionary<string, JsonElement> Load(string root, QuickSaveSettings settings)
        {
            string path = RootPath(root);
            if (!File.Exists(path))
            {
                throw new QuickSaveException("Root does not exist: " + root);
            }
            try
            {
                byte[] data = File.ReadAllBytes(path);
                if (Secured(settings))
                {
                    data = Decrypt(data, settings.Password);
                }
                var values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(data);
                if (values == null)
                {
                    throw new QuickSaveException("Root is empty: " + root);
                }
                return values;
            }
            catch (Exception e) when (e is JsonException || e is CryptographicException || e is ArgumentException)
            {
                throw new QuickSaveException("Cannot read root " + root + " (wrong settings or password?)", e);
            }
        }

        public static void Save(string root, QuickSaveSettings settings, Dictionary<string, JsonElement> values)
        {
            byte[] data = JsonSerializer.SerializeToUtf8Bytes(values);
            if (Secured(settings))
            {
                data = Encrypt(data, settings.Password);
            }
            Directory.CreateDirectory(Folder);
            File.WriteAllBytes(RootPath(root), data);
        }

        private static bool Secured(QuickSaveSettings settings)
        {
            return settings != null && settings.SecurityMode == SecurityMode.Aes;
        }

        private static byte[] KeyOf(string password)
        {
            return SHA256.HashData(Encoding.UTF8.GetBytes(password ?? ""));
        }

        private static byte[] Encrypt(byte[] plain, string password)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = KeyOf(password);
                byte[] iv = RandomNumberGenerator.GetBytes(aes.BlockSize / 8);
                byte[] cipher = aes.EncryptCbc(plain, iv);
                byte[] result = new byte[iv.Length + cipher.Length];
                iv.CopyTo(result, 0);
                cipher.CopyTo(result, iv.Length);
                return result;
            }
        }

        private static byte[] Decrypt(byte[] data, string password)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = KeyOf(password);
                int ivLength = aes.BlockSize / 8;
                if (data.Length < ivLength)
                {
                    throw new CryptographicException("File too short.");
                }
                return aes.DecryptCbc(data.AsSpan(ivLength), data.AsSpan(0, ivLength));
            }
        }

        private static void KeepFieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                if (!(info.Properties[i].AttributeProvider is FieldInfo))
                {
                    info.Properties.RemoveAt(i);
                }
            }
        }
    }
}
