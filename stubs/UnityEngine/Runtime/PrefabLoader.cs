// Stand-in for the engine's prefab assets (engine host, not rebuilt): reads a prefab text file into a template
// GameObject, which is not in the scene and gets no lifecycle calls; Object.Instantiate clones it.
//
// The prefab file format, one statement a line:
//   # comment                  blank lines and lines starting with '#' are skipped
//   [Path/To/Child]            the object the next lines are about: a child of the root (made if missing, '/'
//                              between levels); [] or the lines before any header: the root, named after the file
//   key = value                before the object's first component line: its settings active, tag, layer
//   + TypeName                 adds a component to the object (+ Transform picks the object's Transform); the type
//                              is found by its name, or full name, across the loaded assemblies
//   field = value              after a component line: sets that component's field (or settable property)
// Values, read as the field's type:
//   @Path  or  @               the object at that path from the root (made if missing; @ alone is the root): the
//                              GameObject, its Transform, or its component of the field's type (added if missing)
//   "text"  or  bare text      a string (escapes \" \\ \n \t), number, bool, enum member (A|B for flags), null
//   (1, 0.5, 0)                a struct made by its constructor taking that many numbers (Vector3, Color, Rect...)
//   [v1, v2, ...]              an array or List of such values
//   {a = v, b = v}             a new instance of a [Serializable] class with those fields
//   "Path/art.png"             for a texture, sprite, font, sound or material field: Resources.Load of that path
//   "Path/Other.prefab"        for a GameObject or component field: that prefab (its root, or the root's component)
// Then, as the engine gives a prefab's unset serialized fields their defaults, every serialized field of the
// project's scripts (not of the other stand-ins) that the file left unset (one it set to null stays null) gets one: a component or GameObject
// reference a blank child named after the field (with a component of the field's type, itself filled the same way
// down to three levels), an art reference a blank asset, a string "", a list or array an empty one, a
// [Serializable] class a new instance.
//
// Example (GUI/Prefabs/Example.prefab):
//   + ExampleDialog
//   _title = @Header/Title
//   _colors = [(1, 0, 0, 1), (0, 1, 0, 1)]
//   [Header/Title]
//   + UILabel
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        const int FillDepth = 3;
        const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        // The fields the file sets (null included), which keep their value rather than get a default.
        [ThreadStatic] static HashSet<KeyValuePair<object, string>> given;

        internal static GameObject Load(string file, string name)
        {
            GameObject root = new GameObject(name, true);
            given = new HashSet<KeyValuePair<object, string>>();
            GameObject current = root;
            Object target = null;
            List<Action> assignments = new List<Action>();
            string[] lines = File.ReadAllLines(file, Encoding.UTF8);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                string where = file + ":" + (i + 1);
                if (line.Length == 0 || line[0] == '#') continue;
                if (line[0] == '[' && line[line.Length - 1] == ']' && !line.Contains('='))
                {
                    current = Ensure(root, line.Substring(1, line.Length - 2).Trim());
                    target = null;
                }
                else if (line[0] == '+')
                {
                    Type type = FindType(line.Substring(1).Trim());
                    if (type == null) throw new FormatException(where + ": no component type " + line.Substring(1).Trim());
                    target = type == typeof(Transform) ? current.transform : Host.AddComponent(current, type);
                    if (target == null) throw new FormatException(where + ": cannot add a " + type.FullName);
                }
                else if (line.Contains('='))
                {
                    int eq = line.IndexOf('=');
                    string key = line.Substring(0, eq).Trim(), value = line.Substring(eq + 1).Trim();
                    if (target == null) SetObject(current, key, value, where);
                    else
                    {
                        Object t = target;
                        assignments.Add(() => Assign(t, key, value, root, where));
                    }
                }
                else throw new FormatException(where + ": cannot read '" + line + "'");
            }
            foreach (Action assign in assignments) assign();
            foreach (Transform t in root.transform.SelfAndDescendants().ToArray())
                foreach (Component c in t.gameObject.components.ToArray())
                    Fill(c, t.gameObject, 0, new HashSet<Type> { c.GetType() });
            return root;
        }

        static void SetObject(GameObject go, string key, string value, string where)
        {
            switch (key)
            {
                case "active": go.activeSelfValue = bool.Parse(value); break;
                case "tag": go.tag = Unquote(value); break;
                case "layer": go.layer = int.Parse(value, CultureInfo.InvariantCulture); break;
                default: throw new FormatException(where + ": an object has no setting " + key);
            }
        }

        static string Unquote(string s) { return s.Length >= 2 && s[0] == '"' ? new ValueReader(s, null).ReadString() : s; }

        internal static GameObject Ensure(GameObject root, string path)
        {
            GameObject current = root;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform child = current.transform.Find(part);
                if (child == null)
                {
                    GameObject go = new GameObject(part, current.isTemplate);
                    go.transform.SetParent(current.transform, false);
                    child = go.transform;
                }
                current = child.gameObject;
            }
            return current;
        }

        static Type FindType(string name)
        {
            lock (typeCache)
            {
                if (typeCache.TryGetValue(name, out Type found) && found != null) return found;
                List<Type> matches = new List<Type>();
                foreach (Assembly a in Assemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    matches.AddRange(types.Where(t => typeof(Component).IsAssignableFrom(t) && (TypeName(t) == name || t.Name == name)));
                }
                found = matches.FirstOrDefault(t => TypeName(t) == name) ?? (matches.Count == 1 ? matches[0] : null);
                if (found == null && matches.Count > 1)
                    throw new FormatException("component type " + name + " is ambiguous: " + string.Join(", ", matches.Select(t => t.FullName)));
                return typeCache[name] = found;
            }
        }

        static string TypeName(Type t) { return t.FullName.Replace('+', '.'); }

        // The loaded assemblies and, as the engine loads every script assembly at start, those they reference.
        static IEnumerable<Assembly> Assemblies()
        {
            Dictionary<string, Assembly> seen = new Dictionary<string, Assembly>();
            Queue<Assembly> queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            if (Assembly.GetEntryAssembly() != null) queue.Enqueue(Assembly.GetEntryAssembly());
            while (queue.Count > 0)
            {
                Assembly a = queue.Dequeue();
                string name = a.GetName().Name;
                if (seen.ContainsKey(name) || name.StartsWith("System") || name.StartsWith("Microsoft")) continue;
                seen[name] = a;
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                {
                    if (seen.ContainsKey(r.Name)) continue;
                    try { queue.Enqueue(Assembly.Load(r)); }
                    catch (Exception) { }
                }
            }
            return seen.Values;
        }

        static void Assign(Object target, string member, string value, GameObject root, string where)
        {
            try
            {
                for (Type t = target.GetType(); t != null; t = t.BaseType)
                {
                    FieldInfo f = t.GetField(member, MemberFlags | BindingFlags.DeclaredOnly);
                    if (f != null) { f.SetValue(target, new ValueReader(value, root).ReadTop(f.FieldType)); given.Add(new KeyValuePair<object, string>(target, f.Name)); return; }
                    PropertyInfo p = t.GetProperty(member, MemberFlags | BindingFlags.DeclaredOnly);
                    if (p != null && p.CanWrite) { p.SetValue(target, new ValueReader(value, root).ReadTop(p.PropertyType)); return; }
                }
            }
            catch (Exception e) when (!(e is FormatException))
            {
                throw new FormatException(where + ": " + member + " = " + value + ": " + e.Message, e);
            }
            throw new FormatException(where + ": " + target.GetType().Name + " has no field " + member);
        }

        // Unity's defaults for the serialized fields of the project's scripts that the file left unset.
        static void Fill(object target, GameObject owner, int depth, HashSet<Type> path)
        {
            if (target is Component && Serialization.IsStandIn(target.GetType())) return;
            foreach (FieldInfo f in Serialization.Fields(target.GetType()))
            {
                if (Serialization.IsStandIn(f.DeclaringType) || given.Contains(new KeyValuePair<object, string>(target, f.Name))) continue;
                object value = f.GetValue(target);
                Type ft = f.FieldType;
                if (typeof(Object).IsAssignableFrom(ft))
                {
                    if (!(value is Object o && o)) f.SetValue(target, Blank(owner, f.Name, ft, depth, path));
                }
                else if (value != null)
                {
                    if (Serialization.IsSerializableClass(ft) && depth < FillDepth) Fill(value, owner, depth + 1, path);
                    Type element = Serialization.ElementType(ft);
                    if (element != null && Serialization.IsSerializableClass(element) && depth < FillDepth)
                        foreach (object item in (IList)value)
                            if (item != null) Fill(item, owner, depth + 1, path);
                }
                else if (ft == typeof(string)) f.SetValue(target, "");
                else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                else if (Serialization.ElementType(ft) != null) f.SetValue(target, Activator.CreateInstance(ft));
                else if (Serialization.IsSerializableClass(ft) && depth < FillDepth)
                {
                    object instance = Serialization.New(ft);
                    Fill(instance, owner, depth + 1, path);
                    f.SetValue(target, instance);
                }
            }
        }

        static Object Blank(GameObject owner, string name, Type type, int depth, HashSet<Type> path)
        {
            if (type == typeof(Object)) return null;
            if (type == typeof(GameObject)) return Ensure(owner, name);
            if (type == typeof(Transform)) return Ensure(owner, name).transform;
            if (!typeof(Component).IsAssignableFrom(type)) return type.IsAbstract ? null : Resources.Blank(type, name);
            if (type.IsAbstract) return null;
            GameObject child = Ensure(owner, name);
            Component c = child.GetComponent(type) ?? Host.AddComponent(child, type);
            if (c != null && depth < FillDepth && !path.Contains(type))
                Fill(c, child, depth + 1, new HashSet<Type>(path) { type });
            return c;
        }

        // Reads one value of the prefab format for a field of the given type.
        sealed class ValueReader
        {
            readonly string s;
            readonly GameObject root;
            int pos;

            public ValueReader(string s, GameObject root) { this.s = s; this.root = root; }

            void SkipSpace() { while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++; }

            char Peek() { SkipSpace(); return pos < s.Length ? s[pos] : '\0'; }

            void Expect(char c)
            {
                if (Peek() != c) throw new FormatException("expected '" + c + "' at " + pos + " in " + s);
                pos++;
            }

            public object ReadTop(Type type)
            {
                object value = Read(type, true);
                if (Peek() != '\0') throw new FormatException("unexpected text after the value: " + s.Substring(pos));
                return value;
            }

            object Read(Type type, bool top)
            {
                char c = Peek();
                if (c == '@') { pos++; return Reference(Token(top).Trim(), type); }
                if (c == '[') return List(type);
                if (c == '(') return Struct(type);
                if (c == '{') return Instance(type);
                if (c == '"') return Scalar(ReadString(), type, true);
                return Scalar(Token(top).Trim(), type, false);
            }

            string Token(bool top)
            {
                int start = pos;
                while (pos < s.Length && (top || ",)]}".IndexOf(s[pos]) < 0)) pos++;
                return s.Substring(start, pos - start);
            }

            public string ReadString()
            {
                Expect('"');
                StringBuilder sb = new StringBuilder();
                while (pos < s.Length && s[pos] != '"')
                {
                    char c = s[pos++];
                    if (c == '\\' && pos < s.Length)
                    {
                        char e = s[pos++];
                        sb.Append(e == 'n' ? '\n' : e == 't' ? '\t' : e);
                    }
                    else sb.Append(c);
                }
                Expect('"');
                return sb.ToString();
            }

            object Reference(string path, Type type)
            {
                GameObject go = Ensure(root, path);
                if (type == typeof(GameObject) || type == typeof(Object) || type == typeof(object)) return go;
                if (type == typeof(Transform)) return go.transform;
                if (!typeof(Component).IsAssignableFrom(type)) throw new FormatException("@" + path + " cannot be a " + type.Name);
                return go.GetComponent(type) ?? Host.AddComponent(go, type);
            }

            object List(Type type)
            {
                Type element = Serialization.ElementType(type) ?? typeof(object);
                List<object> items = new List<object>();
                Expect('[');
                while (Peek() != ']')
                {
                    items.Add(Read(element, false));
                    if (Peek() == ',') pos++;
                    else if (Peek() != ']') throw new FormatException("expected ',' or ']' in " + s);
                }
                pos++;
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in items) list.Add(item);
                return list;
            }

            object Struct(Type type)
            {
                List<string> parts = new List<string>();
                Expect('(');
                while (Peek() != ')')
                {
                    parts.Add(Token(false).Trim());
                    if (Peek() == ',') pos++;
                }
                pos++;
                ConstructorInfo ctor = type.GetConstructors().FirstOrDefault(k => k.GetParameters().Length == parts.Count
                    && k.GetParameters().All(p => p.ParameterType.IsPrimitive));
                if (ctor == null) throw new FormatException(type.Name + " has no constructor of " + parts.Count + " numbers");
                object[] args = ctor.GetParameters().Select((p, i) => Scalar(parts[i], p.ParameterType, false)).ToArray();
                return ctor.Invoke(args);
            }

            object Instance(Type type)
            {
                object instance = Serialization.New(type);
                Expect('{');
                while (Peek() != '}')
                {
                    int eq = s.IndexOf('=', pos);
                    if (eq < 0) throw new FormatException("expected 'name = value' in " + s);
                    string name = s.Substring(pos, eq - pos).Trim();
                    pos = eq + 1;
                    FieldInfo f = null;
                    for (Type t = type; t != null && f == null; t = t.BaseType)
                        f = t.GetField(name, MemberFlags | BindingFlags.DeclaredOnly);
                    if (f == null) throw new FormatException(type.Name + " has no field " + name);
                    f.SetValue(instance, Read(f.FieldType, false));
                    if (Peek() == ',') pos++;
                }
                pos++;
                return instance;
            }

            object Scalar(string text, Type type, bool quoted)
            {
                Type plain = Nullable.GetUnderlyingType(type) ?? type;
                if (!quoted && text == "null" && !plain.IsValueType) return null;
                if (plain == typeof(string) || plain == typeof(object)) return text;
                if (plain == typeof(bool)) return bool.Parse(text);
                if (plain.IsEnum)
                {
                    long bits = 0;
                    foreach (string part in text.Split('|')) bits |= Convert.ToInt64(Enum.Parse(plain, part.Trim(), true));
                    return Enum.ToObject(plain, bits);
                }
                if (plain.IsPrimitive || plain == typeof(decimal)) return Convert.ChangeType(text, plain, CultureInfo.InvariantCulture);
                if (typeof(Object).IsAssignableFrom(plain) && (quoted || !typeof(Component).IsAssignableFrom(plain) && plain != typeof(GameObject)))
                    return Resources.Load(text, plain);
                throw new FormatException("cannot read '" + text + "' as " + type.Name);
            }
        }
    }
}
