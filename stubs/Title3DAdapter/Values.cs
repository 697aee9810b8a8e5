// Stand-in for the native Title3DAdapter engine: plain values kept in memory. Not the engine.
namespace Title3DAdapter
{
    public class DoubleValue
    {
        private double _value;

        public double GetDouble() { return _value; }

        public void SetDouble(double value) { _value = value; }
    }

    public class Double2Value
    {
        private double _x, _y;

        public void GetDouble2(ref double x, ref double y) { x = _x; y = _y; }

        public void SetDouble2(double x, double y) { _x = x; _y = y; }
    }

    public class Double3Value
    {
        private double _x, _y, _z;

        public void GetDouble3(ref double x, ref double y, ref double z) { x = _x; y = _y; z = _z; }

        public void SetDouble3(double x, double y, double z) { _x = x; _y = y; _z = z; }
    }

    /// <summary>
    /// Data handed to an attribute model with the keyframe it belongs to.
    /// </summary>
    public class AttributeData
    {
        private readonly double _keyframe;

        public AttributeData(double keyframe) { _keyframe = keyframe; }

        public double GetAttributeKeyframe() { return _keyframe; }
    }
}
