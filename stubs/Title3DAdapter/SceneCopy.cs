// Stand-in for the native Title3DAdapter engine: a copy of the scene kept for undo and redo. It
// keeps the fields of every object that the scene reaches and writes them back into the same
// objects, so that whoever holds an object sees it as it was. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Title3DAdapter
{
    internal class SceneCopy
    {
        private readonly Dictionary<object, object[]> _values = new Dictionary<object, object[]>(ReferenceEqualityComparer.Instance);

        public SceneCopy(int selectIndex, params object[] roots)
        {
            SelectIndex = selectIndex;
            Keep(roots);
        }

        public int SelectIndex { get; private set; }

        /// <summary>
        /// Writes the kept values back: each array its elements, each object its fields.
        /// </summary>
        public void Restore()
        {
            foreach (KeyValuePair<object, object[]> kept in _values)
            {
                if (kept.Key is Array array)
                {
                    Array.Copy(kept.Value, array, kept.Value.Length);
                    continue;
                }
                FieldInfo[] fields = Fields(kept.Key.GetType());
                for (int i = 0; i < fields.Length; i++)
                {
                    fields[i].SetValue(kept.Key, kept.Value[i]);
                }
            }
        }

        /// <summary>
        /// Keeps the elements or fields of an object once, then those of what they hold; a struct
        /// is kept whole in its holder and only looked through.
        /// </summary>
        private void Keep(object value)
        {
            Type type = value?.GetType();
            if (type == null || type.IsPrimitive || type.IsEnum || value is string || (!type.IsValueType && _values.ContainsKey(value)))
            {
                return;
            }
            object[] values = value is Array array ? array.Cast<object>().ToArray() : Fields(type).Select(f => f.GetValue(value)).ToArray();
            if (!type.IsValueType)
            {
                _values.Add(value, values);
            }
            foreach (object held in values)
            {
                Keep(held);
            }
        }

        private static FieldInfo[] Fields(Type type)
        {
            var fields = new List<FieldInfo>();
            for (; type != null; type = type.BaseType)
            {
                fields.AddRange(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            }
            return fields.ToArray();
        }
    }
}
