// The start: boots the game on the stand-in engine, then reads typed commands, one a line, from the
// script file given as the first argument or from standard input.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

	public static int Main(string[] args)
	{
		Boot.Start();
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null)
			if (!Run(line.Trim())) break;
		Engine.Quit();
		return 0;
	}

	// Runs one command; false on quit.
	public static bool Run(string line)
	{
		if (line == "" || line.StartsWith("#")) return true;
		string[] w = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = w.Length > 1 ? w[1].Trim() : "";
		try
		{
			switch (w[0])
			{
				case "quit": return false;
				case "scene":
					if (arg == "") { Console.WriteLine(SceneManager.GetActiveScene().name); break; }
					Match m = Regex.Match(arg, @"^Level(\d+)_(\d+)$");
					if (m.Success)
					{
						// What the map screen does before it opens a level.
						GameData.zhangID = int.Parse(m.Groups[1].Value);
						GameData.guanID = GameData.zhangID * 12 + int.Parse(m.Groups[2].Value);
					}
					SceneManager.LoadScene(arg);
					Engine.Step(1);
					if (SceneManager.GetActiveScene().name != arg) Console.WriteLine("error: no scene " + arg);
					break;
				case "frames": Engine.Step(int.Parse(arg)); break;
				case "key": Input.SetKey(Key(arg), true); break;
				case "keyup": Input.SetKey(Key(arg), false); break;
				case "axis":
					string[] a = arg.Split(' ');
					float v = float.Parse(a[1], CultureInfo.InvariantCulture);
					ETCInput.SetAxis(a[0], v);
					Input.SetAxis(a[0], v);
					break;
				case "button":
					string[] b = arg.Split(' ');
					ETCInput.SetButton(b[0], b[1] == "1");
					break;
				case "click": Click(arg); break;
				case "show": Console.WriteLine(arg + " = " + Format(Eval(arg))); break;
				case "set": Assign(arg); break;
				default: Console.WriteLine("error: unknown command " + w[0]); break;
			}
		}
		catch (Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.WriteLine("error: " + line + ": " + e.GetType().Name + ": " + e.Message);
		}
		return true;
	}

	static KeyCode Key(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name, true);

	// click Component.method [arg]: a player's tap on the Button (or Toggle, which flips) that the scene
	// wires to that handler with that inspector argument, if it is active and on the screen; a held
	// button's press and release handlers are its pointer down and up.
	static void Click(string arg)
	{
		string[] w = arg.Split(new[] { ' ' }, 2);
		int dot = w[0].LastIndexOf('.');
		string type = w[0].Substring(0, dot), method = w[0].Substring(dot + 1), value = w.Length > 1 ? w[1].Trim() : null;
		Wiring hit = Engine.All<Wiring>().FirstOrDefault(x => x.type.Name == type && x.method == method && x.arg == value
			&& x.gameObject.activeInHierarchy && OnScreen(x.transform));
		if (hit == null) { Console.WriteLine("error: no button for " + arg + " on the screen"); return; }
		// A dialogue or a forced click covers the screen: only the forced click's target is above it.
		ScenarioManager sm = ScenarioManager._Instance;
		if (sm != null && sm.canvas.activeInHierarchy && !(sm.clickMask.parent != sm.canvas.transform && hit.transform.IsChildOf(sm.clickMask.parent)))
		{
			Console.WriteLine("error: " + arg + " lies under the dialogue");
			return;
		}
		Toggle toggle = hit.GetComponent<Toggle>();
		if (toggle != null) toggle.isOn = !toggle.isOn;
		if (hit.call != null) hit.call();
		else hit.GetComponent<Button>().onClick.Invoke();
	}

	// A player taps only what lies on the screen: inside its canvas's 854 x 480 (the width by which the
	// armoury slides out of sight).
	static bool OnScreen(Transform t)
	{
		Canvas canvas = t.GetComponentInParent<Canvas>();
		Vector3 p = canvas == null ? Vector3.zero : canvas.transform.InverseTransformPoint(t.position);
		return Mathf.Abs(p.x) < 427 && Mathf.Abs(p.y) < 240;
	}

	// The live component of a type: an active one if there is one.
	static object Live(Type type)
	{
		var found = (object[])typeof(Engine).GetMethod("All").MakeGenericMethod(type).Invoke(null, null);
		return found.FirstOrDefault(c => ((Component)c).gameObject.activeInHierarchy) ?? found.FirstOrDefault()
			?? throw new Exception("no live " + type.Name);
	}

	static Type FindType(string name)
	{
		Type[] types = { typeof(GameData), typeof(GameObject), typeof(Image), typeof(SceneManager) };
		foreach (Type a in types)
			foreach (Type t in a.Assembly.GetTypes())
				if (t.Name == name && !t.IsNested) return t;
		throw new Exception("no type " + name);
	}

	// Evaluates Type.member.member[index].method()... : a static member of the type, else a member of
	// its live component.
	public static object Eval(string path)
	{
		MatchCollection parts = Regex.Matches(path, @"(\w+)(\(([^)]*)\))?((\[[^\]]+\])*)");
		Type type = FindType(parts[0].Groups[1].Value);
		object cur = null;
		bool isStatic = true;
		for (int i = 1; i < parts.Count; i++)
		{
			Match p = parts[i];
			string name = p.Groups[1].Value;
			Type t = isStatic ? type : cur?.GetType() ?? throw new NullReferenceException(parts[i - 1].Groups[1].Value + " is null");
			MemberInfo mem = t.GetMember(name, All).FirstOrDefault(x => !isStatic || IsStatic(x));
			if (mem == null && isStatic && typeof(Component).IsAssignableFrom(type))
			{
				cur = Live(type);
				isStatic = false;
				t = cur.GetType();
				mem = t.GetMember(name, All).FirstOrDefault();
			}
			object self = isStatic ? null : cur;
			if (mem is FieldInfo f) cur = f.GetValue(self);
			else if (mem is PropertyInfo pi) cur = pi.GetValue(self);
			else if (mem is MethodInfo)
			{
				string[] args = p.Groups[3].Value == "" ? new string[0] : p.Groups[3].Value.Split(',');
				MethodInfo mi = t.GetMethods(All).First(x => x.Name == name && x.GetParameters().Length == args.Length);
				if (mi.ReturnType == typeof(void)) throw new Exception("show reads: " + name + " returns nothing");
				cur = mi.Invoke(self, args.Select((s, k) => Convert(s.Trim(), mi.GetParameters()[k].ParameterType)).ToArray());
			}
			else throw new MissingMemberException(t.Name + "." + name);
			isStatic = false;
			foreach (Match ix in Regex.Matches(p.Groups[4].Value, @"\[([^\]]+)\]"))
			{
				string key = ix.Groups[1].Value;
				if (cur is IList list) cur = list[int.Parse(key)];
				else if (cur is IDictionary dict) cur = dict[Convert(key, cur.GetType().GetGenericArguments()[0])];
				else throw new Exception("cannot index " + name);
			}
		}
		return isStatic ? Live(type) : cur;
	}

	// set PATH VALUE: assigns the last member (or [index]) of a show-style path.
	static void Assign(string arg)
	{
		int sp = arg.LastIndexOf(' ');
		string text = arg.Substring(sp + 1);
		Match m = Regex.Match(arg.Substring(0, sp).Trim(), @"^(.+?)(?:\.(\w+)|\[(\w+)\])$");
		string ownerPath = m.Groups[1].Value;
		if (m.Groups[3].Success)
		{
			if (!Saved(ownerPath)) throw new Exception(SetRefused);
			var list = (IList)Eval(ownerPath);
			Type lt = list.GetType();
			list[int.Parse(m.Groups[3].Value)] = Convert(text, lt.IsArray ? lt.GetElementType() : lt.GetGenericArguments()[0]);
			return;
		}
		bool isType = Regex.IsMatch(ownerPath, @"^\w+$");
		Type t = isType ? FindType(ownerPath) : null;
		MemberInfo mem = isType ? t.GetMember(m.Groups[2].Value, All).FirstOrDefault(IsStatic) : null;
		object owner = mem != null ? null : isType ? Live(t) : Eval(ownerPath);
		mem = mem ?? owner.GetType().GetMember(m.Groups[2].Value, All).First();
		if (!Saved(ownerPath) && !Inspector(owner, mem)) throw new Exception(SetRefused);
		if (mem is FieldInfo f) f.SetValue(owner, Convert(text, f.FieldType));
		else ((PropertyInfo)mem).SetValue(owner, Convert(text, ((PropertyInfo)mem).PropertyType));
	}

	const string SetRefused = "set writes saved progress (GameData, GameBean) and inspector fields only";

	// What the editor's inspector shows of a live component: its public or [SerializeField] instance
	// fields, and a Transform's local position, rotation and scale.
	static bool Inspector(object owner, MemberInfo mem) =>
		owner is Component && mem is FieldInfo f && !f.IsStatic && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
			&& !f.IsDefined(typeof(HideInInspector))
		|| owner is Transform && Regex.IsMatch(mem.Name, "^local(Position|EulerAngles|Scale)$");

	// A path into the player's saved progress: the statics of GameData and GameBean and what they hold.
	static bool Saved(string path) => Regex.IsMatch(path, @"^(GameData|GameBean)(\.\w+|\[\w+\])*$")
		&& !path.StartsWith("GameData.Instance");

	static bool IsStatic(MemberInfo m) => m is FieldInfo f ? f.IsStatic : m is PropertyInfo p ? p.GetMethod.IsStatic : m is MethodInfo mi && mi.IsStatic;

	static object Convert(string s, Type t)
	{
		if (t.IsEnum) return Enum.Parse(t, s, true);
		if (t == typeof(string)) return s;
		if (t == typeof(Type)) return FindType(s);
		if (t == typeof(Vector3))
		{
			float[] v = s.Trim('(', ')').Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}
		if (typeof(Component).IsAssignableFrom(t)) return GameObject.Find(s).GetComponent(t);
		return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	public static string Format(object v)
	{
		if (v == null || (v is UnityEngine.Object o && o == null)) return "null";
		if (v is string || v is UnityEngine.Object) return v.ToString();
		if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
		if (v is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
		return v.ToString();
	}
}
