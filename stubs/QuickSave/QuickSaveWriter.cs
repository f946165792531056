// Stand-in for the QuickSave package: collects key/value pairs for one root and writes them on
// Commit. A writer made on an existing root starts from the keys already saved there.
using System.Collections.Generic;
using System.Text.Json;

namespace CI.QuickSave
{
    public class QuickSaveWriter
    {
        private readonly string root;
        private readonly QuickSaveSettings settings;
        private readonly Dictionary<string, JsonElement> values;

        private QuickSaveWriter(string root, QuickSaveSettings settings, Dictionary<string, JsonElement> values)
        {
            this.root = root;
            this.settings = settings;
            this.values = values;
        }

        // Throws QuickSaveException when the root exists but cannot be read with these settings.
        public static QuickSaveWriter Create(string root, QuickSaveSettings settings)
        {
            var values = QuickSaveRoot.Exists(root)
                ? QuickSaveStore.Load(root, settings)
                : new Dictionary<string, JsonElement>();
            return new QuickSaveWriter(root, settings, values);
        }

        // Sets (or replaces) the value of key; returns this writer for chaining.
        public QuickSaveWriter Write<T>(string key, T value)
        {
            values[key] = JsonSerializer.SerializeToElement(value, QuickSaveStore.Options);
            return this;
        }

        // Writes every key to the root's file (creating the folder when needed).
        public void Commit()
        {
            QuickSaveStore.Save(root, settings, values);
        }
    }
}
