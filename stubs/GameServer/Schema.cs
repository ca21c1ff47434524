// Stands in for the game servers' knowledge of their protocol: which routes there are, what each request
// carries and what each reply holds. It is read from the game's own assembly (Assembly-CSharp): every net
// entity class of the three stacks (account CM*, KOF CC*, PRIVORA) names its route in its constructor, and its
// members marked [*AsyncRequest] / [*AsyncResponse] are what the client sends and reads, under their C# names.
// Shape turns a stored JSON value into what a member's type parses as: whole numbers, bools as 0/1, dates as
// "yyyy-MM-dd HH:mm:ss", enums as numbers, nested entities as objects, [] for arrays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SimpleJson;

namespace GameServer
{
    public enum Stack { Account, Kof, Privora }

    public sealed class Member
    {
        public string Name;
        public Type Type;
    }

    public sealed class Schema
    {
        // Nested entities that no stored value fills are sent down to this depth (an entity's own members are
        // one level deeper than the entity).
        const int MaxDepth = 3;

        sealed class StackInfo
        {
            public Type Entity, Request, Response, Club;
            public readonly Dictionary<string, List<Type>> Routes = new Dictionary<string, List<Type>>();
            public HashSet<string> Delta;
        }

        static Schema game_;
        static readonly object gameLock_ = new object();
        readonly Dictionary<Stack, StackInfo> stacks_ = new Dictionary<Stack, StackInfo>();
        readonly Dictionary<(Type, Type), Member[]> members_ = new Dictionary<(Type, Type), Member[]>();

        // The game's schema, read once (the first call constructs every net entity class of the game).
        public static Schema Game
        {
            get
            {
                lock (gameLock_) return game_ ?? (game_ = new Schema(typeof(CCAsyncNetEntity).Assembly));
            }
        }

        Schema(Assembly game)
        {
            stacks_[Stack.Account] = new StackInfo { Entity = typeof(CMAsyncNetEntity), Request = typeof(CMAsyncRequestAttribute), Response = typeof(CMAsyncResponseAttribute) };
            stacks_[Stack.Kof] = new StackInfo { Entity = typeof(CCAsyncNetEntity), Request = typeof(CCAsyncRequestAttribute), Response = typeof(CCAsyncResponseAttribute), Club = typeof(PlayerClubData) };
            stacks_[Stack.Privora] = new StackInfo { Entity = typeof(PRIVORAAsyncNetEntity), Request = typeof(PRIVORAAsyncRequestAttribute), Response = typeof(PRIVORAAsyncResponseAttribute), Club = typeof(PRIVORAPlayerClubData) };
            stacks_[Stack.Kof].Delta = new HashSet<string>(Declared(typeof(SyncToMemoryObject), typeof(CCAsyncResponseAttribute)));
            stacks_[Stack.Privora].Delta = new HashSet<string>(Declared(typeof(PRIVORASyncToMemoryObject), typeof(PRIVORAAsyncResponseAttribute)));
            stacks_[Stack.Account].Delta = new HashSet<string>();
            Type[] types;
            try { types = game.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            foreach (Type t in types)
            {
                if (t.IsAbstract || t.ContainsGenericParameters || t.GetConstructor(Type.EmptyTypes) == null) continue;
                foreach (StackInfo s in stacks_.Values)
                {
                    if (!t.IsSubclassOf(s.Entity)) continue;
                    string route;
                    try { route = (string)t.GetField("route").GetValue(Activator.CreateInstance(t)); }
                    catch (Exception) { continue; }   // a constructor that needs the running game
                    if (string.IsNullOrEmpty(route)) continue;
                    if (!s.Routes.TryGetValue(route, out List<Type> list)) s.Routes[route] = list = new List<Type>();
                    list.Add(t);
                }
            }
        }

        static IEnumerable<string> Declared(Type t, Type attribute)
        {
            return t.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(m => m.GetCustomAttributes(attribute, false).Length > 0).Select(m => m.Name);
        }

        public IReadOnlyList<Type> Classes(Stack stack, string route)
        {
            return stacks_[stack].Routes.TryGetValue(route, out List<Type> list) ? list : (IReadOnlyList<Type>)Array.Empty<Type>();
        }

        public Type Club(Stack stack) { return stacks_[stack].Club; }

        public Type Named(string name) { return typeof(CCAsyncNetEntity).Assembly.GetType(name); }

        // The club-delta members (those of SyncToMemoryObject / PRIVORASyncToMemoryObject), which a route read
        // with such classes carries only when they changed.
        public bool IsDelta(Stack stack, string name) { return stacks_[stack].Delta.Contains(name); }

        public bool HasDeltas(Stack stack, string route)
        {
            Type delta = stack == Stack.Kof ? typeof(SyncToMemoryObject) : typeof(PRIVORASyncToMemoryObject);
            return stack != Stack.Account && Classes(stack, route).Count > 0 && Classes(stack, route).All(t => t.IsSubclassOf(delta));
        }

        // The members of an entity class that the client reads from a reply (response) or sends (request).
        public Member[] Response(Type t) { return Members(t, Attribute(t, true)); }
        public Member[] Request(Type t) { return Members(t, Attribute(t, false)); }

        Type Attribute(Type t, bool response)
        {
            foreach (StackInfo s in stacks_.Values)
                if (t.IsSubclassOf(s.Entity)) return response ? s.Response : s.Request;
            return null;
        }

        Member[] Members(Type t, Type attribute)
        {
            if (attribute == null) return Array.Empty<Member>();
            lock (members_)
            {
                if (members_.TryGetValue((t, attribute), out Member[] found)) return found;
                var list = new List<Member>();
                foreach (MemberInfo m in t.GetMembers())
                {
                    if (m.GetCustomAttributes(attribute, false).Length == 0 || list.Any(x => x.Name == m.Name)) continue;
                    if (m is FieldInfo f) list.Add(new Member { Name = m.Name, Type = f.FieldType });
                    else if (m is PropertyInfo p) list.Add(new Member { Name = m.Name, Type = p.PropertyType });
                }
                return members_[(t, attribute)] = list.ToArray();
            }
        }

        // The reply members of a route: those of every class the client reads it with (a few routes have
        // several), by name.
        public Dictionary<string, Type> ReplyMembers(Stack stack, string route)
        {
            var members = new Dictionary<string, Type>();
            foreach (Type t in Classes(stack, route))
                foreach (Member m in Response(t))
                    if (!members.ContainsKey(m.Name)) members[m.Name] = m.Type;
            return members;
        }

        // A route's default reply: every member the client reads, as its type's default, but the club deltas,
        // errorCode and the entity's own id.
        public JsonObject DefaultReply(Stack stack, string route)
        {
            var reply = new JsonObject();
            bool deltas = HasDeltas(stack, route);
            foreach (var m in ReplyMembers(stack, route))
            {
                if (m.Key == "errorCode" || m.Key == "id" || deltas && IsDelta(stack, m.Key)) continue;
                object v = Shape(null, m.Value, 1);
                if (v != null) reply[m.Key] = v;
            }
            return reply;
        }

        // An entity of the given class: the stored object's members shaped to their types, the others defaults.
        public JsonObject Entity(Type t, JsonObject stored, params string[] leaveOut)
        {
            var o = (JsonObject)Shape(stored ?? new JsonObject(), t, 0);
            foreach (string name in leaveOut) o.Remove(name);
            return o;
        }

        public static bool IsEntity(Type t)
        {
            return t.IsClass && (t.IsSubclassOf(typeof(CCAsyncNetEntity)) || t.IsSubclassOf(typeof(PRIVORAAsyncNetEntity)) || t.IsSubclassOf(typeof(CMAsyncNetEntity)));
        }

        public static string Date(DateTime d) { return d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }

        // The value a member of type t is sent as, from a stored JSON value (null: the type's default); null
        // when nothing is to be sent (an entity deeper than MaxDepth with nothing stored, or a type the client
        // cannot read).
        public object Shape(object v, Type t, int depth)
        {
            if (t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte) || t == typeof(uint) || t == typeof(ushort))
                return Long(v) ?? 0L;
            if (t == typeof(float) || t == typeof(double))
                return v is long || v is double ? Convert.ToDouble(v, CultureInfo.InvariantCulture) : 0.0;
            if (t == typeof(bool))
                return (v is bool b ? b : (Long(v) ?? 0) > 0) ? 1L : 0L;
            if (t == typeof(string))
                return v is string s ? s : v is long || v is double ? Convert.ToString(v, CultureInfo.InvariantCulture) : v is JsonObject || v is JsonArray ? v.ToString() : "";
            if (t == typeof(DateTime))
                return Date(v is string ds && DateTime.TryParse(ds, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) ? d : DateTime.Now);
            if (t.IsEnum)
            {
                if (v is string name && Enum.TryParse(t, name, out object e)) return Convert.ToInt64(e, CultureInfo.InvariantCulture);
                return Long(v) ?? 0L;
            }
            if (t.IsArray)
            {
                var list = new JsonArray();
                if (v is JsonArray a)
                    foreach (object item in a)
                    {
                        object x = Shape(item, t.GetElementType(), depth + 1);
                        if (x != null) list.Add(x);
                    }
                return list;
            }
            if (IsEntity(t))
            {
                var stored = v as JsonObject;
                if (stored == null && depth > MaxDepth) return null;
                var o = new JsonObject();
                foreach (Member m in Response(t))
                {
                    object x = Shape(stored != null && stored.TryGetValue(m.Name, out object sv) ? sv : null, m.Type, depth + 1);
                    if (x != null) o[m.Name] = x;
                }
                return o;
            }
            return null;
        }

        public static long? Long(object v)
        {
            if (v is long l) return l;
            if (v is int i) return i;
            if (v is double d) return (long)d;
            if (v is bool b) return b ? 1 : 0;
            if (v is string s && long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out long p)) return p;
            return null;
        }
    }
}
