// Stand-in for the native Title3DAdapter engine: the scene objects, their tracks, textures and
// plugins kept in memory; nothing is built or drawn. Not the engine.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Title3DAdapter
{
    public class Title3DRenderTarget
    {
        private const int FaceCount = 6;
        private readonly AnimateDouble3Value _position = new AnimateDouble3Value(0, 0, 0);
        private readonly AnimateDouble3Value _rotate = new AnimateDouble3Value(0, 0, 0);
        private readonly AnimateDouble3Value _scale = new AnimateDouble3Value(1, 1, 1);
        private readonly AnimateDoubleValue _transparency = new AnimateDoubleValue(1);
        private readonly AnimateDouble3Value[] _colors = new AnimateDouble3Value[FaceCount];
        private readonly AnimateDouble3Value[] _specularColors = new AnimateDouble3Value[FaceCount];
        private readonly AnimateDoubleValue[] _lusters = new AnimateDoubleValue[FaceCount];
        private readonly Title3DTexture[] _textures = new Title3DTexture[FaceCount];
        private readonly List<Title3DPlugin> _plugins = new List<Title3DPlugin>();

        public Title3DRenderTarget()
        {
            for (int i = 0; i < FaceCount; i++)
            {
                _colors[i] = new AnimateDouble3Value(1, 1, 1);
                _specularColors[i] = new AnimateDouble3Value(1, 1, 1);
                _lusters[i] = new AnimateDoubleValue(0);
                _textures[i] = new Title3DTexture();
            }
        }

        public AnimateDouble3Value GetPosition() { return _position; }

        public AnimateDouble3Value GetRotate() { return _rotate; }

        public AnimateDouble3Value GetScale() { return _scale; }

        public AnimateDoubleValue GetTransparency() { return _transparency; }

        public int GetFaceCount() { return FaceCount; }

        public AnimateDouble3Value GetColor(int face) { return _colors[face]; }

        public AnimateDouble3Value GetSpecularColor(int face) { return _specularColors[face]; }

        public AnimateDoubleValue GetLuster(int face) { return _lusters[face]; }

        public Title3DTexture GetTexture(int face) { return _textures[face]; }

        public int GetPluginCount() { return _plugins.Count; }

        public Title3DPlugin GetPlugin(int index) { return _plugins[index]; }

        public void AddPlugin(Title3DPlugin plugin) { _plugins.Add(plugin); }

        public void RemovePlugin(Title3DPlugin plugin) { _plugins.Remove(plugin); }
    }

    public class Title3DTitle : Title3DRenderTarget
    {
        private string _text = string.Empty;
        private string _font = "Arial";
        private int _bold, _italic;
        private readonly AnimateDoubleValue _charSpace = new AnimateDoubleValue(0);
        private readonly AnimateDoubleValue _lineSpace = new AnimateDoubleValue(0);
        private BevelMode _bevelMode;
        private int _bevelDepth, _bevelExpand, _bevelSize, _extrudeSize, _precision;

        public string GetText() { return _text; }

        public void SetText(string text) { _text = text; }

        public string GetFont() { return _font; }

        public int GetBold() { return _bold; }

        public int GetItalic() { return _italic; }

        public AnimateDoubleValue GetCharSpace() { return _charSpace; }

        public AnimateDoubleValue GetLineSpace() { return _lineSpace; }

        public BevelMode GetBevelMode() { return _bevelMode; }

        public void SetBevelMode(BevelMode mode) { _bevelMode = mode; }

        public int GetBevelDepth() { return _bevelDepth; }

        public void SetBevelDepth(int depth) { _bevelDepth = depth; }

        public int GetBevelExpand() { return _bevelExpand; }

        public void SetBevelExpand(int expand) { _bevelExpand = expand; }

        public int GetBevelSize() { return _bevelSize; }

        public void SetBevelSize(int size) { _bevelSize = size; }

        public int GetExtrudeSize() { return _extrudeSize; }

        public void SetExtrudeSize(int size) { _extrudeSize = size; }

        public int GetPrecision() { return _precision; }

        public void SetPrecision(int precision) { _precision = precision; }
    }

    /// <summary>
    /// An object built from Bezier paths: flat graphics, or a lathe object turned about an axis.
    /// </summary>
    public abstract class Title3DPathObject : Title3DRenderTarget
    {
        private readonly List<Title3DBezierPath> _paths = new List<Title3DBezierPath>();

        public uint GetPathCount() { return (uint)_paths.Count; }

        public Title3DBezierPath GetPath(int index) { return _paths[index]; }

        public Title3DBezierPath CreatePath()
        {
            var path = new Title3DBezierPath();
            _paths.Add(path);
            return path;
        }

        public void RemovePath(Title3DBezierPath path) { _paths.Remove(path); }
    }

    public class Title3DGraphics : Title3DPathObject
    {
    }

    public class Title3DLatheObject : Title3DPathObject
    {
    }

    public class Title3DGeometric : Title3DRenderTarget
    {
    }

    public class Title3DBezierPath
    {
        private readonly List<Title3DBezierNode> _nodes = new List<Title3DBezierNode>();
        private bool _closed;

        public uint GetNodeCount() { return (uint)_nodes.Count; }

        public Title3DBezierNode GetNode(int index) { return _nodes[index]; }

        public Title3DBezierNode CreateNode()
        {
            var node = new Title3DBezierNode();
            _nodes.Add(node);
            return node;
        }

        public void SetClosed(bool closed) { _closed = closed; }
    }

    public class Title3DBezierNode
    {
        private readonly Double2Value _position = new Double2Value();
        private readonly Double2Value _preControl = new Double2Value();
        private readonly Double2Value _nextControl = new Double2Value();
        private bool _hasPreControl, _hasNextControl;

        public Double2Value GetPosition() { return _position; }

        public Double2Value GetPreControl() { return _preControl; }

        public Double2Value GetNextControl() { return _nextControl; }

        public bool GetHasPreControl() { return _hasPreControl; }

        public void SetHasPreControl(bool has) { _hasPreControl = has; }

        public bool GetHasNextControl() { return _hasNextControl; }

        public void SetHasNextControl(bool has) { _hasNextControl = has; }
    }

    public class Title3DTexture
    {
        private TextureType _mode;
        private bool _useColor = true, _used;
        private byte[] _pixels;
        private readonly Double3Value _position = new Double3Value();
        private readonly Double3Value _rotation = new Double3Value();
        private readonly Double3Value _scaling = new Double3Value();

        public Title3DTexture() { _scaling.SetDouble3(1, 1, 1); }

        public TextureType GetMode() { return _mode; }

        public void SetMode(TextureType mode) { _mode = mode; }

        /// <summary>
        /// Copies the pixels at once: the caller may free its buffer on return.
        /// </summary>
        public void SetImage(IntPtr data, int width, int height, int pitch)
        {
            _pixels = new byte[height * pitch];
            Marshal.Copy(data, _pixels, 0, _pixels.Length);
        }

        public bool GetUseColor() { return _useColor; }

        public void SetUseColor(bool useColor) { _useColor = useColor; }

        public void SetUsed(bool used) { _used = used; }

        public Double3Value GetPosition() { return _position; }

        public Double3Value GetRotation() { return _rotation; }

        public Double3Value GetScaling() { return _scaling; }
    }
}
