// Stand-in for SLua's LuaObject: what generated Lua_* bindings call to build type tables and move values between C# and Lua 5.4 (KeraLua).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;
using LuaInterface;

namespace SLua
{
	[AttributeUsage(AttributeTargets.All)]
	public class CustomLuaClassAttribute : Attribute { }

	public class LuaObject
	{
		const int Reg = (int)LuaRegistry.Index;
		// Unity value types cross as Lua tables whose metatable is named after the type.
		static readonly string[] valueTypes = { "Vector2", "Vector3", "Vector4", "Quaternion", "Color" };
		// The native side holds only function pointers: keep every delegate handed to Lua alive (by method and target:
		// the reflected members' functions share their methods).
		static readonly Dictionary<(MethodInfo, object), KeraLua.LuaFunction> kept = new Dictionary<(MethodInfo, object), KeraLua.LuaFunction>();

		static Lua L(IntPtr l) { return Lua.FromIntPtr(l); }

		internal static void pushFunction(Lua l, LuaCSFunction f)
		{
			KeraLua.LuaFunction k;
			if (!kept.TryGetValue((f.Method, f.Target), out k)) kept[(f.Method, f.Target)] = k = new KeraLua.LuaFunction(f.Invoke);
			l.PushCFunction(k);
		}

		// Pushes helper[name] of the state's Lua side.
		static void pushHelper(Lua l, string name)
		{
			l.RawGetInteger(Reg, LuaState.get(l.Handle).helper);
			l.GetField(-1, name);
			l.Remove(-2);
		}

		// Pushes f wrapped so that (false, message) raises a Lua error and (true, ...) answers the rest.
		static void pushWrapped(Lua l, LuaCSFunction f)
		{
			pushHelper(l, "wrap");
			pushFunction(l, f);
			l.Call(1, 1);
		}

		// Pushes the table at a dotted global path ("BestHTTP.HTTPRequest"), making missing tables.
		static void pushPath(Lua l, string name)
		{
			l.PushGlobalTable();
			foreach (string k in name.Split('.'))
			{
				l.PushString(k);
				if (l.RawGet(-2) != LuaType.Table) { l.Pop(1); l.NewTable(); l.PushString(k); l.PushCopy(-2); l.RawSet(-4); }
				l.Remove(-2);
			}
		}

		// Opens a type: pushes its instance members table, static properties table and static table (the global).
		public static void getTypeTable(IntPtr l, string name)
		{
			Lua s = L(l);
			s.NewTable();
			s.NewTable();
			pushPath(s, name);
		}

		public static void getEnumTable(IntPtr l, string name) { pushPath(L(l), name); }

		// A method: "Name_s" is static (on the type table, no self), any other is called on an instance.
		public static void addMember(IntPtr l, LuaCSFunction f)
		{
			string n = f.Method.Name;
			bool st = n.EndsWith("_s");
			addMethod(l, st ? n.Substring(0, n.Length - 2) : n, st, f);
		}

		static void addMethod(IntPtr l, string name, bool st, LuaCSFunction f)
		{
			Lua s = L(l);
			s.PushString(name);
			pushWrapped(s, f);
			s.RawSet(st ? -3 : -5);
		}

		// A property: a {get, set} pair among the instance members or the static properties.
		public static void addMember(IntPtr l, string name, LuaCSFunction get, LuaCSFunction set, bool instance)
		{
			Lua s = L(l);
			s.PushString(name);
			s.CreateTable(2, 0);
			if (get != null) { pushWrapped(s, get); s.RawSetInteger(-2, 1); }
			if (set != null) { pushWrapped(s, set); s.RawSetInteger(-2, 2); }
			s.RawSet(instance ? -5 : -4);
		}

		// An enum value, as an integer on the enum table.
		public static void addMember(IntPtr l, int v, string name)
		{
			Lua s = L(l);
			s.PushString(name);
			s.PushInteger(v);
			s.RawSet(-3);
		}

		// Closes a type: the constructor becomes the type table's __call, instances get a metatable, and
		// each bound type's members fall back on those of its nearest bound base type.
		public static void createTypeMetatable(IntPtr l, LuaCSFunction con, Type self, Type parent = null)
		{
			Lua s = L(l);
			LuaState st = LuaState.get(l);
			pushHelper(s, "class");
			s.PushCopy(-4); s.PushCopy(-4); s.PushCopy(-4);
			if (con == null) s.PushNil(); else pushWrapped(s, con);
			s.PushString(self.FullName);
			pushFunction(s, gc);
			s.Call(6, 1);
			st.metas[self] = s.Ref(LuaRegistry.Index);
			s.PushCopy(-3);
			st.insts[self] = s.Ref(LuaRegistry.Index);
			s.Pop(3);
			foreach (KeyValuePair<Type, int> kv in st.insts)
			{
				Type b = kv.Key.BaseType;
				while (b != null && !st.insts.ContainsKey(b)) b = b.BaseType;
				if (b == null) continue;
				s.RawGetInteger(Reg, kv.Value);
				s.NewTable();
				s.RawGetInteger(Reg, st.insts[b]);
				s.SetField(-2, "__index");
				s.SetMetaTable(-2);
				s.Pop(1);
			}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int gc(IntPtr l)
		{
			try
			{
				LuaState st = LuaState.get(l);
				int id = Marshal.ReadInt32(L(l).ToUserData(1));
				object o;
				if (st.objs.Remove(id, out o) && st.ids.TryGetValue(o, out int n) && n == id) st.ids.Remove(o);
			}
			catch (Exception) { }
			return 0;
		}

		// The C# object of one of our userdata.
		static bool getObj(Lua l, int p, out object o)
		{
			o = null;
			if (l.Type(p) != LuaType.UserData || l.GetMetaField(p, "__slua") == LuaType.Nil) return false;
			l.Pop(1);
			return LuaState.get(l.Handle).objs.TryGetValue(Marshal.ReadInt32(l.ToUserData(p)), out o);
		}

		static bool isValueType(Type t) { return t.IsValueType && t.Namespace == "UnityEngine" && valueTypes.Contains(t.Name); }
		static IEnumerable<FieldInfo> fields(Type t) { return t.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType == typeof(float)); }

		// The value type a table stands for, by its metatable's name, or null.
		static string tableType(Lua l, int p)
		{
			if (l.GetMetaField(p, "__name") == LuaType.Nil) return null;
			string n = l.ToString(-1, false);
			l.Pop(1);
			return valueTypes.Contains(n) ? n : null;
		}

		// Whether the Lua value at p can stand for a t (SLua's overload test).
		static bool match(Lua l, int p, Type t)
		{
			Type u = Nullable.GetUnderlyingType(t) ?? t;
			object o;
			switch (l.Type(p))
			{
				case LuaType.None:
				case LuaType.Nil: return !t.IsValueType || u != t;
				case LuaType.Boolean: return u == typeof(bool) || t == typeof(object);
				case LuaType.Number: return u.IsPrimitive && u != typeof(bool) || u.IsEnum || t == typeof(string) || t == typeof(object);
				case LuaType.String: return t == typeof(string) || t == typeof(object);
				case LuaType.Table:
					string n = tableType(l, p);
					return isValueType(u) ? n == null || n == u.Name : t == typeof(object) || t == typeof(LuaTable) || t.IsArray && n == null;
				case LuaType.Function: return t == typeof(object) || t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t);
				case LuaType.UserData: return getObj(l, p, out o) && u.IsInstanceOfType(o);
			}
			return false;
		}

		// The Lua value at p as a t, or an ArgumentException (which the binding turns into a Lua error).
		internal static object toObject(Lua l, int p, Type t)
		{
			p = l.AbsIndex(p);
			if (!match(l, p, t)) throw new ArgumentException(string.Format("arg {0}: {1} expected, got {2}", p, t.Name, l.TypeName(l.Type(p))));
			Type u = Nullable.GetUnderlyingType(t) ?? t;
			object o;
			switch (l.Type(p))
			{
				case LuaType.Boolean: return l.ToBoolean(p);
				case LuaType.String: return l.ToString(p, false);
				case LuaType.Function: return u.IsSubclassOf(typeof(MulticastDelegate)) ? makeDelegate(u, function(l, p)) : function(l, p);
				case LuaType.UserData: getObj(l, p, out o); return o;
				case LuaType.Number:
					object n = l.IsInteger(p) ? (object)l.ToInteger(p) : l.ToNumber(p);
					if (u == typeof(string)) return Convert.ToString(n, CultureInfo.InvariantCulture);
					if (u.IsEnum) return Enum.ToObject(u, Convert.ToInt64(n));
					return Convert.ChangeType(n, u == typeof(object) ? typeof(double) : u, CultureInfo.InvariantCulture);
				case LuaType.Table:
					string name = tableType(l, p);
					Type vt = isValueType(u) ? u : name != null ? typeof(LuaObject).Assembly.GetType("UnityEngine." + name) : null;
					if (vt != null)
					{
						o = Activator.CreateInstance(vt);
						foreach (FieldInfo f in fields(vt)) { l.PushString(f.Name); if (l.RawGet(p) == LuaType.Number) f.SetValue(o, (float)l.ToNumber(-1)); l.Pop(1); }
						return o;
					}
					if (u.IsArray)
					{
						Array a = Array.CreateInstance(u.GetElementType(), l.RawLen(p));
						for (int i = 0; i < a.Length; i++) { l.RawGetInteger(p, i + 1); a.SetValue(toObject(l, -1, u.GetElementType()), i); l.Pop(1); }
						return a;
					}
					l.PushCopy(p);
					return new LuaTable(LuaState.get(l.Handle), l.Ref(LuaRegistry.Index));
			}
			return null;
		}

		// One LuaFunction per Lua function, so that a delegate made for it is found again (for -=).
		static LuaFunction function(Lua l, int p)
		{
			LuaState st = LuaState.get(l.Handle);
			l.GetField(LuaRegistry.Index, "slua_funcs");
			l.PushCopy(p);
			if (l.RawGet(-2) == LuaType.Number) { int r = (int)l.ToInteger(-1); l.Pop(2); return st.funcs[r]; }
			l.Pop(1);
			l.PushCopy(p);
			int id = l.Ref(LuaRegistry.Index);
			l.PushCopy(p); l.PushInteger(id); l.RawSet(-3);
			l.Pop(1);
			return st.funcs[id] = new LuaFunction(st, id);
		}

		// The t delegate that calls Lua function f with its arguments: one per function, so that -= removes what += added.
		public static Delegate makeDelegate(Type t, LuaFunction f)
		{
			if (t.IsInstanceOfType(f.d)) return f.d;
			ParameterExpression[] ps = t.GetMethod("Invoke").GetParameters().Select(x => Expression.Parameter(x.ParameterType)).ToArray();
			Expression args = Expression.NewArrayInit(typeof(object), ps.Select(x => Expression.Convert(x, typeof(object))));
			return f.d = Expression.Lambda(t, Expression.Call(Expression.Constant(f), typeof(LuaFunction).GetMethod("call"), args), ps).Compile();
		}

		public static object checkSelf(IntPtr l)
		{
			object o;
			if (!getObj(L(l), 1, out o) || o == null) throw new Exception("arg 1 expect self, but get " + L(l).TypeName(L(l).Type(1)));
			return o;
		}

		public static bool matchType(IntPtr l, int total, int from, params Type[] t)
		{
			if (total - from + 1 != t.Length) return false;
			for (int i = 0; i < t.Length; i++) if (!match(L(l), from + i, t[i])) return false;
			return true;
		}

		public static bool checkType<T>(IntPtr l, int p, out T v) { v = (T)toObject(L(l), p, typeof(T)); return true; }
		public static bool checkEnum<T>(IntPtr l, int p, out T v) where T : struct { return checkType(l, p, out v); }
		public static bool checkValueType<T>(IntPtr l, int p, out T v) where T : struct { return checkType(l, p, out v); }
		public static bool checkNullable<T>(IntPtr l, int p, out T? v) where T : struct { return checkType(l, p, out v); }
		public static bool checkArray<T>(IntPtr l, int p, out T[] v) { return checkType(l, p, out v); }

		// The arguments from p to the top, as params T[].
		public static bool checkParams<T>(IntPtr l, int p, out T[] v)
		{
			v = new T[Math.Max(0, L(l).GetTop() - p + 1)];
			for (int i = 0; i < v.Length; i++) checkType(l, p + i, out v[i]);
			return true;
		}

		// A delegate from a Lua function, or from {"+=", f} / {"-=", f}; answers the op: 0 "=", 1 "+=", 2 "-=".
		public static int checkDelegate<T>(IntPtr l, int p, out T ua, Func<LuaFunction, T> make) where T : Delegate
		{
			Lua s = L(l);
			int op = 0, top = s.GetTop();
			if (s.Type(p) == LuaType.Table)
			{
				s.RawGetInteger(p, 1);
				string k = s.ToString(-1, false);
				op = k == "+=" ? 1 : k == "-=" ? 2 : -1;
				s.RawGetInteger(p, 2);
				p = s.GetTop();
			}
			object o = op < 0 ? null : toObject(s, p, typeof(object));
			s.SetTop(top);
			if (op < 0) throw new ArgumentException("delegate expects a function or {\"+=\" or \"-=\", function}");
			LuaFunction f = o as LuaFunction;
			ua = f == null ? (T)o : make(f);
			return op;
		}

		public static void pushEnum(IntPtr l, int e) { L(l).PushInteger(e); }

		public static void pushValue(IntPtr l, object o)
		{
			Lua s = L(l);
			// A destroyed Unity object reads as nil, as it compares equal to null in C#.
			if (o == null || o is UnityEngine.Object && (UnityEngine.Object)o == null) { s.PushNil(); return; }
			Type t = o.GetType();
			if (o is bool) s.PushBoolean((bool)o);
			else if (o is string) s.PushString((string)o);
			else if (o is LuaVar) ((LuaVar)o).push(s);
			else if (o is Enum || o is int || o is long || o is short || o is byte || o is sbyte || o is uint || o is ushort || o is ulong) s.PushInteger(Convert.ToInt64(o));
			else if (o is float || o is double || o is decimal)
			{
				// A whole number crosses as a Lua integer (2, not 2.0).
				double d = Convert.ToDouble(o);
				if (d % 1 == 0 && Math.Abs(d) < 9e18) s.PushInteger((long)d); else s.PushNumber(d);
			}
			else if (o is Array && !(o is byte[]))
			{
				Array a = (Array)o;
				s.CreateTable(a.Length, 0);
				for (int i = 0; i < a.Length; i++) { pushValue(l, a.GetValue(i)); s.RawSetInteger(-2, i + 1); }
			}
			else if (isValueType(t))
			{
				s.CreateTable(0, 4);
				foreach (FieldInfo f in fields(t)) { s.PushNumber((float)f.GetValue(o)); s.SetField(-2, f.Name); }
				s.NewMetaTable(t.Name);
				s.SetMetaTable(-2);
			}
			else pushObject(s, o, t);
		}

		// A C# object as userdata: the same object gives the same userdata while Lua holds it.
		static void pushObject(Lua s, object o, Type t)
		{
			LuaState st = LuaState.get(s.Handle);
			int id;
			s.GetField(LuaRegistry.Index, "slua_cache");
			if (!t.IsValueType && st.ids.TryGetValue(o, out id))
			{
				if (s.RawGetInteger(-1, id) == LuaType.UserData) { s.Remove(-2); return; }
				s.Pop(1);
			}
			id = ++st.nextId;
			Marshal.WriteInt32(s.NewUserData(4), id);
			st.objs[id] = o;
			if (!t.IsValueType) { st.ids[o] = id; s.PushCopy(-1); s.RawSetInteger(-3, id); }
			int r = -1;
			for (Type b = t; b != null && r < 0; b = b.BaseType) if (!st.metas.TryGetValue(b, out r)) r = -1;
			if (r >= 0) s.RawGetInteger(Reg, r);
			else if (s.NewMetaTable("slua_object")) { pushFunction(s, gc); s.SetField(-2, "__gc"); s.PushBoolean(true); s.SetField(-2, "__slua"); }
			s.SetMetaTable(-2);
			s.Remove(-2);
		}

		// The generator's part: SLua writes a Lua_* binding for each class marked [CustomLuaClass]. For a marked type of the
		// assembly that has none (and for the public types nested in it), the same registration is made from its public
		// members by reflection, once per type: constructors, methods (the first overload whose parameters matchType takes),
		// fields and properties, events ({"+=", f} / {"-=", f}) and enum values.
		static readonly Dictionary<Type, Action<IntPtr>> reflected = new Dictionary<Type, Action<IntPtr>>();
		static readonly object none = new object(); // what a void member answers: (true) alone
		const BindingFlags Members = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;

		public static IEnumerable<Action<IntPtr>> reflectedBindings(Assembly a)
		{
			HashSet<string> bound = new HashSet<string>(a.GetTypes().Where(t => t.Name.StartsWith("Lua_")).Select(t => t.Name));
			Func<Type, IEnumerable<Type>> withNested = null;
			withNested = t => new[] { t }.Concat(t.GetNestedTypes().Where(n => !n.IsSubclassOf(typeof(Delegate))).SelectMany(withNested));
			return a.GetTypes().Where(t => t.IsDefined(typeof(CustomLuaClassAttribute), false) && !t.IsGenericTypeDefinition)
				.Where(t => !bound.Contains("Lua_" + t.FullName.Replace('.', '_').Replace('+', '_'))).SelectMany(withNested).Distinct()
				.Select(t => reflected.TryGetValue(t, out Action<IntPtr> r) ? r : reflected[t] = reflect(t)).ToList();
		}

		static Action<IntPtr> reflect(Type t)
		{
			string name = t.FullName.Replace('+', '.');
			if (t.IsEnum)
				return l => { getEnumTable(l, name); foreach (string n in Enum.GetNames(t)) addMember(l, Convert.ToInt32(Enum.Parse(t, n)), n); L(l).Pop(1); };
			List<Action<IntPtr>> adds = new List<Action<IntPtr>>();
			foreach (var g in t.GetMethods(Members).Where(m => !m.IsSpecialName && !m.ContainsGenericParameters).GroupBy(m => (m.Name, m.IsStatic)))
			{
				MethodBase[] ms = g.ToArray();
				LuaCSFunction f = fn(l => invoke(l, ms, g.Key.IsStatic ? 1 : 2, g.Key.IsStatic ? null : checkSelf(l)));
				adds.Add(l => addMethod(l, g.Key.Name, g.Key.IsStatic, f));
			}
			foreach (FieldInfo f in t.GetFields(Members))
				adds.Add(member(f.Name, f.IsStatic, f.FieldType, o => f.GetValue(o), f.IsLiteral || f.IsInitOnly ? null : (o, v) => f.SetValue(o, v)));
			foreach (PropertyInfo p in t.GetProperties(Members).Where(p => p.GetIndexParameters().Length == 0))
			{
				MethodInfo get = p.GetGetMethod(), set = p.GetSetMethod();
				adds.Add(member(p.Name, (get ?? set).IsStatic, p.PropertyType, get == null ? null : o => get.Invoke(o, null), set == null ? null : (o, v) => set.Invoke(o, new[] { v })));
			}
			foreach (EventInfo e in t.GetEvents(Members))
			{
				bool st = e.AddMethod.IsStatic;
				LuaCSFunction set = fn(l =>
				{
					object o = st ? null : checkSelf(l);
					int op = checkDelegate(l, 2, out Delegate d, f => makeDelegate(e.EventHandlerType, f));
					if (op == 1) e.AddEventHandler(o, d); else if (op == 2) e.RemoveEventHandler(o, d);
					return none;
				});
				adds.Add(l => addMember(l, e.Name, null, set, !st));
			}
			ConstructorInfo[] cs = t.IsAbstract ? new ConstructorInfo[0] : t.GetConstructors();
			LuaCSFunction con = cs.Length == 0 && !t.IsValueType ? null : fn(l => t.IsValueType && L(l).GetTop() == 1 ? Activator.CreateInstance(t) : invoke(l, cs, 2, null));
			return l => { getTypeTable(l, name); foreach (Action<IntPtr> add in adds) add(l); createTypeMetatable(l, con, t); };
		}

		// A field or property as a {get, set} pair; the value to set is at 2, an instance member's self at 1.
		static Action<IntPtr> member(string name, bool st, Type type, Func<object, object> get, Action<object, object> set)
		{
			LuaCSFunction g = get == null ? null : fn(l => get(st ? null : checkSelf(l)));
			LuaCSFunction s = set == null ? null : fn(l => { set(st ? null : checkSelf(l), toObject(L(l), 2, type)); return none; });
			return l => addMember(l, name, g, s, !st);
		}

		// A reflected member as a binding function: (true, result), (true) for a void one, or (false, message).
		static LuaCSFunction fn(Func<IntPtr, object> body)
		{
			return l =>
			{
				try
				{
					object r = body(l);
					pushValue(l, true);
					if (r == none) return 1;
					pushValue(l, r);
					return 2;
				}
				catch (Exception e) { return error(l, e is TargetInvocationException ? e.InnerException : e); }
			};
		}

		// Calls the first of ms that the Lua values from p on match, as a generated binding's overloads are tried.
		static object invoke(IntPtr l, MethodBase[] ms, int p, object self)
		{
			foreach (MethodBase m in ms)
			{
				object[] a = args(l, p, m);
				if (a == null) continue;
				if (m is ConstructorInfo) return ((ConstructorInfo)m).Invoke(a);
				object r = m.Invoke(self, a);
				return ((MethodInfo)m).ReturnType == typeof(void) ? none : r;
			}
			throw new ArgumentException("No matched override function to call");
		}

		// m's arguments from the Lua values at p to the top, or null where they don't match: a missing optional one takes
		// its default, and the values past the others fill a params array.
		static object[] args(IntPtr l, int p, MethodBase m)
		{
			ParameterInfo[] ps = m.GetParameters();
			int n = ps.Length, top = L(l).GetTop(), given = Math.Max(0, top - p + 1);
			Type rest = n > 0 && ps[n - 1].IsDefined(typeof(ParamArrayAttribute)) ? ps[n - 1].ParameterType.GetElementType() : null;
			Type[] ts = new Type[given];
			for (int i = 0; i < given; i++)
			{
				ts[i] = rest != null && i >= n - 1 ? rest : i < n ? ps[i].ParameterType : null;
				if (ts[i] == null) return null;
			}
			if (!matchType(l, top, p, ts)) return null;
			object[] a = new object[n];
			for (int i = 0; i < n; i++)
			{
				if (rest != null && i == n - 1)
				{
					Array r = Array.CreateInstance(rest, Math.Max(0, given - i));
					for (int j = 0; j < r.Length; j++) r.SetValue(toObject(L(l), p + i + j, rest), j);
					a[i] = r;
				}
				else if (i < given) a[i] = toObject(L(l), p + i, ts[i]);
				else if (ps[i].HasDefaultValue) a[i] = Type.Missing;
				else return null;
			}
			return a;
		}

		public static int error(IntPtr l, Exception e) { return error(l, e.Message); }

		public static int error(IntPtr l, string msg)
		{
			L(l).PushBoolean(false);
			L(l).PushString(msg);
			return 2;
		}
	}
}
