/*
 * Holds options in memory as sections of key/value pairs, loaded by the constructor. Each write
 * changes memory and then rewrites the whole file from it; reads and writes share one lock on the
 * sections.
 */
using System.Collections.Generic;
using System.IO;

namespace CPC
{
    /// <summary>
    /// Options in an ini file ("[section]" lines, then "key=value" lines). The file is read once and
    /// written again on every change.
    /// </summary>
    public class IniFile
    {
        private readonly string _FileName;
        private readonly Dictionary<string, Dictionary<string, string>> _Sections = new Dictionary<string, Dictionary<string, string>>();

        public IniFile(string fileName)
        {
            _FileName = fileName;
            // With no file there are no sections, so every read returns its default until the
            // first write creates the file.
            if (!File.Exists(fileName))
                return;
            Dictionary<string, string> section = null;
            foreach (string line in File.ReadAllLines(fileName))
            {
                string l = line.Trim();
                int eq = l.IndexOf('=');
                // A bracketed line opens or reopens a section; lines before the first header,
                // lines without '=' and lines starting with it are dropped, and a repeated key
                // keeps the last value.
                if (l.StartsWith("[") && l.EndsWith("]"))
                    section = GetSection(l.Substring(1, l.Length - 2));
                else if (section != null && eq > 0)
                    section[l.Substring(0, eq).Trim()] = l.Substring(eq + 1).Trim();
            }
        }

        private Dictionary<string, string> GetSection(string name)
        {
            if (!_Sections.TryGetValue(name, out var s))
                _Sections[name] = s = new Dictionary<string, string>();
            return s;
        }

        public string ReadString(string section, string key, string def)
        {
            lock (_Sections)
                return _Sections.TryGetValue(section, out var s) && s.TryGetValue(key, out var v) ? v : def;
        }

        public void WriteString(string section, string key, string value)
        {
            lock (_Sections)
            {
                GetSection(section)[key] = value;
                var lines = new List<string>();
                foreach (var s in _Sections)
                {
                    lines.Add("[" + s.Key + "]");
                    foreach (var kv in s.Value)
                        lines.Add(kv.Key + "=" + kv.Value);
                }
                // The folder is created first so that writing works when it does not exist yet.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_FileName)));
                File.WriteAllLines(_FileName, lines);
            }
        }

        public bool ReadBool(string section, string key, bool def)
        {
            // A missing key, or text other than true or false in any letter case, yields def.
            return bool.TryParse(ReadString(section, key, ""), out bool v) ? v : def;
        }

        public void WriteBool(string section, string key, bool value)
        {
            WriteString(section, key, value.ToString());
        }
    }
}
