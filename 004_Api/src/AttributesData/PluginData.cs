/*
 * Carries a plugin, its preset path and a time. AddKeyframe fills in the time and may swap the
 * plugin instance.
 */
using Title3DAdapter;

namespace Api.AttributesData
{
    public class PluginData
    {
        public Title3DPlugin title3DPlugin { get; set; }

        public string dataPath { get; set; }

        public double keyframe { get; set; }

    }
}
