// Stand-in for the Firebase Unity SDK (Firebase, Firebase.Database, Firebase.Unity.Editor): there is
// no server. The database is a JSON tree in memory, seeded at first use from the file named by
// FirebaseDatabase.DataFile (missing file = empty tree) and dropped on Host.Resetting; writes stay in
// memory. Listeners hear the current value when they subscribe and after each change at, above or
// below their node, on the player loop (Host.Post). Tasks are returned complete.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class AppOptions
    {
        public string DatabaseUrl { get; set; }
    }

    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();
        public AppOptions Options { get; } = new AppOptions();

        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }

    /// <summary>JSON text to the values the SDKs hand out: Dictionary&lt;string, object&gt;, List&lt;object&gt;, long, double, string, bool.</summary>
    internal static class Json
    {
        public static object Parse(string json) =>
            Value(JsonConvert.DeserializeObject<JToken>(json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }));

        static object Value(JToken t)
        {
            if (t is JObject o) return o.Properties().ToDictionary(p => p.Name, p => Value(p.Value));
            if (t is JArray a) return a.Select(Value).ToList();
            return (t as JValue)?.Value;
        }
    }
}

namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        public static void SetEditorDatabaseUrl(this FirebaseApp app, string url) => app.Options.DatabaseUrl = url;
    }
}

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        /// <summary>The JSON file whose tree seeds the database.</summary>
        public static string DataFile = AppContext.BaseDirectory + "/data/firebase.json";

        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();

        public DatabaseReference RootReference => new DatabaseReference("/");

        public DatabaseReference GetReference(string path) => RootReference.Child(path);

        // Nodes are Dictionary<string, object> (never empty) or leaves; a write copies the
        // dictionaries on its path, so snapshots can keep the old ones.
        static object root;
        static bool loaded;
        static readonly List<(Query query, EventHandler<ValueChangedEventArgs> handler)> listeners = new List<(Query, EventHandler<ValueChangedEventArgs>)>();

        static FirebaseDatabase()
        {
            Host.Resetting += () => { root = null; loaded = false; listeners.Clear(); };
        }

        internal static string[] Split(string path) => path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

        internal static object Get(object node, string path)
        {
            foreach (var key in Split(path))
                node = node is Dictionary<string, object> d && d.TryGetValue(key, out var c) ? c : null;
            return node;
        }

        internal static object Get(string path)
        {
            if (!loaded)
            {
                loaded = true;
                root = File.Exists(DataFile) ? Store(Json.Parse(File.ReadAllText(DataFile))) : null;
            }
            return Get(root, path);
        }

        /// <summary>Writes JSON text (null removes) at path and tells the listeners concerned.</summary>
        internal static void Set(string path, string json)
        {
            Get(path);
            root = With(root, Split(path), 0, json == null ? null : Store(Json.Parse(json)));
            foreach (var l in listeners.ToArray())
            {
                if (!l.query.path.StartsWith(path) && !path.StartsWith(l.query.path)) continue;
                var snap = l.query.Snapshot();
                Host.Post(() => l.handler(l.query, new ValueChangedEventArgs(snap)));
            }
        }

        internal static void Listen(Query query, EventHandler<ValueChangedEventArgs> handler)
        {
            listeners.Add((query, handler));
            var snap = query.Snapshot();
            Host.Post(() => handler(query, new ValueChangedEventArgs(snap)));
        }

        internal static void Unlisten(Query query, EventHandler<ValueChangedEventArgs> handler) => listeners.Remove((query, handler));

        static object With(object node, string[] keys, int i, object value)
        {
            if (i == keys.Length) return value;
            var d = node is Dictionary<string, object> old ? new Dictionary<string, object>(old) : new Dictionary<string, object>();
            var v = With(d.TryGetValue(keys[i], out var c) ? c : null, keys, i + 1, value);
            if (v == null) d.Remove(keys[i]); else d[keys[i]] = v;
            return d.Count > 0 ? d : null;
        }

        /// <summary>A parsed value as stored: lists become index-keyed nodes, nulls and empty nodes go.</summary>
        static object Store(object v)
        {
            IEnumerable<KeyValuePair<string, object>> pairs;
            if (v is Dictionary<string, object> d) pairs = d;
            else if (v is List<object> l) pairs = l.Select((x, i) => new KeyValuePair<string, object>(i.ToString(), x));
            else return v;
            var r = new Dictionary<string, object>();
            foreach (var p in pairs) if (Store(p.Value) is object x) r[p.Key] = x;
            return r.Count > 0 ? r : null;
        }

        /// <summary>A stored node as the SDK hands it out; index-keyed nodes at least half full are lists.</summary>
        internal static object Out(object node)
        {
            if (!(node is Dictionary<string, object> d)) return node;
            if (d.Keys.All(k => int.TryParse(k, out var i) && i >= 0 && k == i.ToString()) && d.Keys.Max(int.Parse) + 1 < 2 * d.Count)
            {
                var list = new List<object>(new object[d.Keys.Max(int.Parse) + 1]);
                foreach (var p in d) list[int.Parse(p.Key)] = Out(p.Value);
                return list;
            }
            return d.ToDictionary(p => p.Key, p => Out(p.Value));
        }

        static int Rank(object v) => v == null ? 0 : v is bool b ? (b ? 2 : 1) : v is long || v is double ? 3 : v is string ? 4 : 5;

        /// <summary>Firebase's order: null, false, true, numbers, strings, objects.</summary>
        internal static int CompareValues(object a, object b)
        {
            int r = Rank(a).CompareTo(Rank(b));
            if (r != 0) return r;
            if (a is string s) return string.CompareOrdinal(s, (string)b);
            return Rank(a) == 3 ? Convert.ToDouble(a).CompareTo(Convert.ToDouble(b)) : 0;
        }

        /// <summary>Firebase's key order: integer keys by value, then the others as text.</summary>
        internal static int CompareKeys(string a, string b)
        {
            bool ia = int.TryParse(a, out var x), ib = int.TryParse(b, out var y);
            return ia && ib ? x.CompareTo(y) : ia ? -1 : ib ? 1 : string.CompareOrdinal(a, b);
        }
    }

    public class DatabaseError
    {
        public string Message { get; }
    }

    public class ValueChangedEventArgs : EventArgs
    {
        public DataSnapshot Snapshot { get; }
        public DatabaseError DatabaseError { get; }
        internal ValueChangedEventArgs(DataSnapshot snapshot) { Snapshot = snapshot; }
    }

    public class DataSnapshot
    {
        readonly object node;
        readonly string orderBy;

        internal DataSnapshot(string key, object node, string orderBy = null)
        {
            Key = key;
            this.node = node;
            this.orderBy = orderBy;
        }

        public string Key { get; }

        public object Value => FirebaseDatabase.Out(node);

        public long ChildrenCount => (node as Dictionary<string, object>)?.Count ?? 0;

        /// <summary>By the query's child value when ordered, else by key.</summary>
        public IEnumerable<DataSnapshot> Children
        {
            get
            {
                var list = (node as Dictionary<string, object> ?? new Dictionary<string, object>()).Select(p => new DataSnapshot(p.Key, p.Value)).ToList();
                list.Sort((a, b) =>
                {
                    int r = orderBy == null ? 0 : FirebaseDatabase.CompareValues(a.Child(orderBy).node, b.Child(orderBy).node);
                    return r != 0 ? r : FirebaseDatabase.CompareKeys(a.Key, b.Key);
                });
                return list;
            }
        }

        public DataSnapshot Child(string path) => new DataSnapshot(FirebaseDatabase.Split(path).Last(), FirebaseDatabase.Get(node, path));
    }

    public class Query
    {
        internal readonly string path;
        readonly string orderBy;

        internal Query(string path, string orderBy = null)
        {
            this.path = path;
            this.orderBy = orderBy;
        }

        internal DataSnapshot Snapshot() => new DataSnapshot(FirebaseDatabase.Split(path).LastOrDefault(), FirebaseDatabase.Get(path), orderBy);

        public Query OrderByChild(string path) => new Query(this.path, path);

        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add => FirebaseDatabase.Listen(this, value);
            remove => FirebaseDatabase.Unlisten(this, value);
        }

        public Task<DataSnapshot> GetValueAsync() => Task.FromResult(Snapshot());
    }

    public class DatabaseReference : Query
    {
        internal DatabaseReference(string path) : base(path) { }

        public DatabaseReference Child(string pathString) =>
            new DatabaseReference(path + string.Concat(FirebaseDatabase.Split(pathString).Select(k => k + "/")));

        public Task SetRawJsonValueAsync(string jsonValue)
        {
            FirebaseDatabase.Set(path, jsonValue);
            return Task.CompletedTask;
        }

        /// <summary>Takes what JSON can hold (maps, lists, numbers, text, bools); null removes.</summary>
        public Task SetValueAsync(object value) => SetRawJsonValueAsync(value == null ? null : JsonConvert.SerializeObject(value));

        public Task RemoveValueAsync() => SetRawJsonValueAsync(null);

        /// <summary>Runs the handler once on the current value; Success writes its data, Abort nothing.</summary>
        public Task<DataSnapshot> RunTransaction(Func<MutableData, TransactionResult> transaction)
        {
            var data = new MutableData { Value = FirebaseDatabase.Out(FirebaseDatabase.Get(path)) };
            var result = transaction(data);
            if (result.data != null) SetValueAsync(result.data.Value);
            return Task.FromResult(Snapshot());
        }
    }

    public class MutableData
    {
        public object Value { get; set; }

        public long ChildrenCount => Value is Dictionary<string, object> d ? d.Count : Value is List<object> l ? l.Count : 0;
    }

    public class TransactionResult
    {
        internal MutableData data;

        public static TransactionResult Success(MutableData resultData) => new TransactionResult { data = resultData };

        public static TransactionResult Abort() => new TransactionResult();
    }
}
