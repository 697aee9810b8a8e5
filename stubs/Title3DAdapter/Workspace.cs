// Stand-in for the native Title3DAdapter engine: the workspace keeps its objects, lights, camera,
// selection, render settings and its undo history, a copy of the scene for each step, in memory.
// It renders nothing: a render only records the surface size, and a pick measures the distance to
// each object's position. Not the engine.
using System;
using System.Collections.Generic;

namespace Title3DAdapter
{
    public class Title3DWorkspace
    {
        private const int LightCount = 4;
        private const double PixelsPerUnit = 100;
        private const double PickRange = 2;
        private readonly List<Title3DRenderTarget> _objects = new List<Title3DRenderTarget>();
        private readonly Title3DLight[] _lights = new Title3DLight[LightCount];
        private readonly Title3DLight _ambientLight = new Title3DLight();
        private readonly Title3DCamera _camera = new Title3DCamera();
        private readonly List<uint> _undoList = new List<uint>();
        private readonly List<uint> _redoList = new List<uint>();
        private readonly Dictionary<uint, SceneCopy> _copies = new Dictionary<uint, SceneCopy>();
        private uint _lastActionId;
        private int _selectIndex = -1;
        private int _outputQuality, _surfaceWidth, _surfaceHeight;
        private bool _wireframe, _show = true;
        private double _zoom = 1;

        public Title3DWorkspace()
        {
            for (int i = 0; i < LightCount; i++)
            {
                _lights[i] = new Title3DLight();
            }
            _lights[0].SetState(true);
            _ambientLight.GetColor().SetDouble3(0.5, 0.5, 0.5);
        }

        public uint GetObjectCount() { return (uint)_objects.Count; }

        public T GetObject<T>(uint index) where T : Title3DRenderTarget
        {
            return _objects[(int)index] as T;
        }

        public T CreateObject<T>() where T : Title3DRenderTarget, new()
        {
            var renderTarget = new T();
            _objects.Add(renderTarget);
            return renderTarget;
        }

        public int GetSelectIndex() { return _selectIndex; }

        public void SetSelectIndex(int index) { _selectIndex = index; }

        public uint GetLightCount() { return LightCount; }

        public Title3DLight GetLight(uint index) { return _lights[index]; }

        public Title3DLight GetAmbientLight() { return _ambientLight; }

        public Title3DCamera GetCamera() { return _camera; }

        /// <summary>
        /// Keeps a copy of the scene as it is before an action, for its undo.
        /// </summary>
        public void PrepareDoAction()
        {
            _undoList.Add(++_lastActionId);
            _copies[_lastActionId] = CopyScene();
            _redoList.ForEach(id => _copies.Remove(id));
            _redoList.Clear();
        }

        public bool Undo() { return MoveLast(_undoList, _redoList); }

        public bool Redo() { return MoveLast(_redoList, _undoList); }

        public IList<uint> GetUndoList() { return _undoList.AsReadOnly(); }

        public IList<uint> GetRedoList() { return _redoList.AsReadOnly(); }

        public void SetWireframe(bool wireframe) { _wireframe = wireframe; }

        public void SetShow(bool show) { _show = show; }

        public void SetZoom(double zoom) { _zoom = zoom; }

        public int GetOutputQuality() { return _outputQuality; }

        public void SetOutputQuality(int quality) { _outputQuality = quality; }

        /// <summary>
        /// Renders the scene at a normalised time to the surface; this stand-in draws nothing and
        /// only keeps the surface size.
        /// </summary>
        public void Render(IntPtr surface, int width, int height, double time)
        {
            _surfaceWidth = width;
            _surfaceHeight = height;
        }

        /// <summary>
        /// The index of the object whose position at the normalised time lies nearest the surface
        /// point, within the pick range, else -1. The surface centre is the origin, y points up.
        /// </summary>
        public int Pick(double x, double y, double time)
        {
            int picked = -1;
            double nearest = PickRange;
            for (int i = 0; i < _objects.Count; i++)
            {
                double px = 0, py = 0, pz = 0;
                _objects[i].GetPosition().Interpolate(time).GetDouble3(ref px, ref py, ref pz);
                double dx = (x - _surfaceWidth / 2.0) / PixelsPerUnit - px;
                double dy = (_surfaceHeight / 2.0 - y) / PixelsPerUnit - py;
                double distance = Math.Sqrt(dx * dx + dy * dy);
                if (distance <= nearest)
                {
                    nearest = distance;
                    picked = i;
                }
            }
            return picked;
        }

        /// <summary>
        /// Brings back the scene kept for the last step of one list and keeps the present scene
        /// in its place, as the step moves to the other list.
        /// </summary>
        private bool MoveLast(List<uint> from, List<uint> to)
        {
            if (from.Count == 0)
            {
                return false;
            }
            uint id = from[from.Count - 1];
            SceneCopy kept = _copies[id];
            _copies[id] = CopyScene();
            kept.Restore();
            _selectIndex = kept.SelectIndex;
            to.Add(id);
            from.RemoveAt(from.Count - 1);
            return true;
        }

        private SceneCopy CopyScene()
        {
            return new SceneCopy(_selectIndex, _objects, _lights, _ambientLight, _camera);
        }
    }

    public class Title3DLight
    {
        private bool _state;
        private LightSourceType _sourceType = LightSourceType.Direction;
        private float _range = 10, _spotAngle = 30;
        private readonly Double3Value _color = new Double3Value();
        private readonly Double3Value _direction = new Double3Value();
        private readonly Double3Value _position = new Double3Value();

        public Title3DLight()
        {
            _color.SetDouble3(1, 1, 1);
            _direction.SetDouble3(0, 0, 1);
        }

        public bool GetState() { return _state; }

        public void SetState(bool state) { _state = state; }

        public LightSourceType GetSourceType() { return _sourceType; }

        public void SetSourceType(LightSourceType sourceType) { _sourceType = sourceType; }

        public float GetRange() { return _range; }

        public void SetRange(float range) { _range = range; }

        public float GetSpotAngle() { return _spotAngle; }

        public void SetSpotAngle(float spotAngle) { _spotAngle = spotAngle; }

        public Double3Value GetColor() { return _color; }

        public Double3Value GetDirection() { return _direction; }

        public Double3Value GetPosition() { return _position; }
    }

    public class Title3DCamera
    {
        private float _distance = 10, _fovy = 45;
        private readonly float[] _direction = { 0, 0, -1 };

        public float GetDistance() { return _distance; }

        public void SetDistance(float distance) { _distance = distance; }

        public float GetFovy() { return _fovy; }

        public void SetFovy(float fovy) { _fovy = fovy; }

        public void SetDirection(float x, float y, float z)
        {
            _direction[0] = x;
            _direction[1] = y;
            _direction[2] = z;
        }
    }
}
