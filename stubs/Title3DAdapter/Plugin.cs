// Stand-in for the native Title3DAdapter engine: a plugin keeps its preset path and the UI values
// set at each keyframe in memory. Not the engine.
using System.Collections.Generic;
using System.Linq;

namespace Title3DAdapter
{
    /// <summary>
    /// Data that can be attached to a title, such as a plugin.
    /// </summary>
    public interface ITitleData
    {
    }

    public class Title3DPlugin : ITitleData
    {
        private readonly string _name;
        private string _presetPath;
        private readonly SortedDictionary<double, Dictionary<string, string>> _uiData =
            new SortedDictionary<double, Dictionary<string, string>>();

        public Title3DPlugin(string name) { _name = name; }

        public string GetName() { return _name; }

        public void LoadPreset(string path) { _presetPath = path; }

        public void SetPluginDataByUIDescription(string key, string value, double keyframe)
        {
            if (!_uiData.TryGetValue(keyframe, out Dictionary<string, string> values))
            {
                values = new Dictionary<string, string>();
                _uiData.Add(keyframe, values);
            }
            values[key] = value;
        }

        /// <summary>
        /// The values in force at a keyframe: for each key, the one set at the latest keyframe not
        /// after it, else at the earliest after it.
        /// </summary>
        public Title3DPluginUIDataDescription GetUIDataDescription(double keyframe)
        {
            var description = new Title3DPluginUIDataDescription();
            foreach (var pair in _uiData.Where(k => k.Key > keyframe).Reverse().Concat(_uiData.Where(k => k.Key <= keyframe)))
            {
                foreach (var value in pair.Value)
                {
                    description.Values[value.Key] = value.Value;
                }
            }
            return description;
        }
    }

    public class Title3DPluginUIDataDescription
    {
        internal Dictionary<string, string> Values { get; } = new Dictionary<string, string>();

        /// <summary>
        /// The value set for the key, or null.
        /// </summary>
        public string GetUIDataDescription(string key)
        {
            Values.TryGetValue(key, out string value);
            return value;
        }
    }
}
