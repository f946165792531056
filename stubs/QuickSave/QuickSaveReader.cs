// Stand-in for the QuickSave package: reads typed values of one root, as saved at Create time.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace CI.QuickSave
{
    public class QuickSaveReader
    {
        private readonly string root;
        private readonly Dictionary<string, JsonElement> values;

        private QuickSaveReader(string root, Dictionary<string, JsonElement> values)
        {
            this.root = root;
            this.values = values;
        }

        // Throws QuickSaveException when the root is missing or cannot be decrypted.
        public static QuickSaveReader Create(string root, QuickSaveSettings settings)
        {
            return new QuickSaveReader(root, QuickSaveStore.Load(root, settings));
        }

        // Throws QuickSaveException when key is missing or its value is not a T.
        public T Read<T>(string key)
        {
            JsonElement element;
            if (!values.TryGetValue(key, out element))
            {
                throw new QuickSaveException("Key \"" + key + "\" does not exist in root " + root);
            }
            try
            {
                return element.Deserialize<T>(QuickSaveStore.Options);
            }
            catch (Exception e) when (e is JsonException || e is NotSupportedException || e is InvalidOperationException)
            {
                throw new QuickSaveException("Key \"" + key + "\" in root " + root + " is not a " + typeof(T).Name, e);
            }
        }
    }
}
