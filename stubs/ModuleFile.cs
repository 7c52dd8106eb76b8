// Stand-in for the utility's reader of a module file: one key=value pair a line, '#' starts a
// comment. The README lists the keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Utility
{
    public class ModuleFile
    {
        Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ModuleFile(string path)
        {
            foreach (string line in File.ReadAllLines(path))
            {
                string text = line.Trim();
                int eq = text.IndexOf('=');
                if (text.StartsWith("#") || eq < 0)
                    continue;
                values[text.Substring(0, eq).Trim()] = text.Substring(eq + 1).Trim();
            }
        }

        public string Text(string key, string def)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : def;
        }

        public int Int(string key, int def)
        {
            return int.Parse(Text(key, def.ToString()), CultureInfo.InvariantCulture);
        }

        public byte Hex(string key)
        {
            return byte.Parse(Text(key, "00"), NumberStyles.HexNumber);
        }

        public bool Bool(string key)
        {
            return Int(key, 0) != 0;
        }

        public float Float(string key, float def)
        {
            return float.Parse(Text(key, def.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        }

        // A list of numbers separated by commas; an empty list when the key is missing.
        public float[] Floats(string key)
        {
            string text = Text(key, "");
            if (text == "")
                return new float[0];
            return Array.ConvertAll(text.Split(','), s => float.Parse(s.Trim(), CultureInfo.InvariantCulture));
        }
    }
}
