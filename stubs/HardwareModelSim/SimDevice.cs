// Stand-in for the microscope hardware behind the native hardware model (ahm): a simulated stand
// "detect-a-discovery" with stage X/Y, Z focus (limits, halt, async moves), nosepiece with objectives,
// filter turret, shutters and lamp; the autofocus unit "dcaf"; the settings store "ahmpersist".
// The camera "simcam" is in SimCamera.cs. The wrappers of 016/018 reach these objects through ahm.Native.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Xml;

namespace HardwareSim
{
	public delegate void SimValueChanged(SimUnit unit, int iid, int value);

	public class SimUnit
	{
		public string Name;
		public int Type;
		public int[] Types;
		public SimUnit Parent;
		public List<SimUnit> Children = new List<SimUnit>();
		/// <summary>Interface id -> the simulated object behind it.</summary>
		public SortedDictionary<int, SimInterface> Ifs = new SortedDictionary<int, SimInterface>();
		public event SimValueChanged Changed;

		public SimUnit(string name, int type, params int[] isa)
		{
			Name = name; Type = type; Types = isa;
		}
		public SimUnit Add(SimUnit child) { child.Parent = this; Children.Add(child); return child; }
		public void AddIf(int iid, object target) { Ifs[iid] = new SimInterface { Unit = this, Iid = iid, Target = target }; }
		public bool IsA(int type) { return type == Type || Array.IndexOf(Types, type) >= 0; }
		public void Raise(int iid, int value) { Changed?.Invoke(this, iid, value); }
		public SimAxis Axis { get { SimInterface i; return Ifs.TryGetValue(0x100, out i) ? i.Target as SimAxis : null; } }
		public IEnumerable<SimUnit> All()
		{
			yield return this;
			foreach (SimUnit c in Children) foreach (SimUnit u in c.All()) yield return u;
		}
	}

	public class SimInterface
	{
		public SimUnit Unit;
		public int Iid;
		public object Target;
	}

	/// <summary>State of an asynchronous move, numbered like AsyncResult.EState.</summary>
	public class SimAsync { public volatile int State; }

	/// <summary>A motorized or coded control value: position in steps, range, soft limits, moves.</summary>
	public class SimAxis
	{
		public SimUnit Unit;
		public int Value, Min, Max, LowLimit, HighLimit, Speed;
		/// <summary>Metrics: value * Scale + Offset in the unit of MetricsId (1 = microns).</summary>
		public double Scale = 1, Offset;
		public int MetricsId = 1;
		/// <summary>Defined control values (id -> value) and their names.</summary>
		public Dictionary<int, int> Defined = new Dictionary<int, int>();
		public Dictionary<int, string> Names = new Dictionary<int, string>();
		SimAsync pending;
		int target;
		Timer timer;
		readonly object stepping = new object();

		public SimAxis(SimUnit unit, int min, int max, int value, int speed)
		{
			Unit = unit; Min = LowLimit = min; Max = HighLimit = max; Value = value; Speed = speed;
			foreach (int iid in new[] { 0x100, 0x107, 0x109, 0x10A, 0x10B, 0x10C, 0x10D }) unit.AddIf(iid, this);
			unit.AddIf(0x106, unit);
		}
		public bool Moving { get { return pending != null; } }
		public int Clamp(int v) { return Math.Max(Math.Max(Min, LowLimit), Math.Min(Math.Min(Max, HighLimit), v)); }

		public void Set(int v)
		{
			Halt();
			Value = Clamp(v);
			Unit.Raise(0x100, Value);
		}
		public SimAsync MoveAsync(int v)
		{
			lock (this)
			{
				if (pending != null) pending.State = 3;
				pending = new SimAsync();
				target = Clamp(v);
				if (timer == null) timer = new Timer(Step, null, 10, 10);
				return pending;
			}
		}
		/// <summary>One step and its event at a time, in order: the event's handlers may wait for the window thread
		/// (so not under this lock, which Halt takes there), and a tick that comes meanwhile is skipped.</summary>
		void Step(object o)
		{
			if (!Monitor.TryEnter(stepping)) return;
			try
			{
				int v;
				lock (this)
				{
					if (pending == null) return;
					Value += Math.Max(-Speed, Math.Min(Speed, target - Value));
					v = Value;
					if (Value == target) { pending.State = 1; End(); }
				}
				Unit.Raise(0x100, v);
			}
			finally { Monitor.Exit(stepping); }
		}
		void End()
		{
			pending = null;
			if (timer != null) { timer.Dispose(); timer = null; }
		}
		public void Halt()
		{
			lock (this) { if (pending != null) { pending.State = 2; End(); } }
		}
		public double ToMetrics(int v) { return v * Scale + Offset; }
		public int FromMetrics(double m) { return (int)Math.Round((m - Offset) / Scale); }
	}

	public enum SimKind { Int, Float, Bool, String, Index, Array, Properties, FloatRect }

	public class SimValue
	{
		public SimKind Kind;
		public object V;
		public SimProperty Owner;
		public SimValue(SimKind kind, object v) { Kind = kind; V = v; }
		public void Set(object v)
		{
			V = v;
			if (Owner != null && Owner.Value == this && Owner.Changed != null) Owner.Changed();
		}
	}

	public class SimProperty
	{
		public int Id;
		public SimValue Value;
		/// <summary>1 read, 2 write, 3 read-write (Property.EAccessRights).</summary>
		public int Access = 3;
		/// <summary>Info kind: 0 none, 1 range, 2 enumeration, 3 rectangle.</summary>
		public int InfoKind;
		public List<SimValue> Options;
		public SimValue Min, Max, Default;
		public Action Changed;

		public SimProperty(int id, SimKind kind, object v)
		{
			Id = id; Value = new SimValue(kind, v) { Owner = this }; Default = new SimValue(kind, v);
		}
		public SimProperty Range(object min, object max)
		{
			InfoKind = 1; Min = new SimValue(Value.Kind, min); Max = new SimValue(Value.Kind, max); return this;
		}
		public SimProperty Enum(params object[] options)
		{
			InfoKind = 2; Options = new List<SimValue>();
			foreach (object o in options) Options.Add(new SimValue(Value.Kind != SimKind.Index ? Value.Kind : o is double ? SimKind.Float : SimKind.String, o));
			return this;
		}
		public int CurrentOption()
		{
			for (int i = 0; Options != null && i < Options.Count; i++) if (Equals(Options[i].V, Value.V)) return i;
			return -1;
		}
	}

	public class SimProperties
	{
		public List<SimProperty> List = new List<SimProperty>();
		public SimProperty Add(SimProperty p) { List.Add(p); return p; }
		public SimProperty Find(int id) { return List.Find(p => p.Id == id); }
	}

	/// <summary>Settings of a set of units, as the native snapshots hold them: control values by unit name and the
	/// values of the units' settable properties (exposure, gain... of a camera) by unit name and property id.</summary>
	public class SimSnapshot
	{
		public Dictionary<string, int> Values = new Dictionary<string, int>();
		public Dictionary<string, SortedDictionary<int, SimValue>> Settings = new Dictionary<string, SortedDictionary<int, SimValue>>();

		public void Read(List<SimUnit> units)
		{
			Values.Clear();
			Settings.Clear();
			foreach (SimUnit u in units)
				foreach (SimUnit d in u.All())
				{
					if (d.Axis != null) Values[d.Name] = d.Axis.Value;
					foreach (SimProperty p in Settable(d))
					{
						if (!Settings.ContainsKey(d.Name)) Settings[d.Name] = new SortedDictionary<int, SimValue>();
						Settings[d.Name][p.Id] = new SimValue(p.Value.Kind, p.Value.V);
					}
				}
		}
		public void Write(List<SimUnit> units)
		{
			foreach (SimUnit u in units)
				foreach (SimUnit d in u.All())
				{
					int v;
					SortedDictionary<int, SimValue> s;
					SimValue sv;
					if (d.Axis != null && Values.TryGetValue(d.Name, out v)) d.Axis.Set(v);
					// a value stored in another form than the property's (gamma was a number before it was a list) is not recalled
					if (Settings.TryGetValue(d.Name, out s))
						foreach (SimProperty p in Settable(d)) if (s.TryGetValue(p.Id, out sv) && sv.Kind == p.Value.Kind) p.Value.Set(sv.V);
				}
		}
		/// <summary>The unit's read-write properties holding a single value (not the arrays describing objectives or cubes).</summary>
		static IEnumerable<SimProperty> Settable(SimUnit u)
		{
			SimInterface i;
			if (u.Ifs.TryGetValue(0x104, out i))
				foreach (SimProperty p in ((SimProperties)i.Target).List)
					if (p.Access == 3 && p.Value.Kind != SimKind.Array && p.Value.Kind != SimKind.Properties) yield return p;
		}
		public string Xml() { return Xml(false); }
		/// <summary>As a description (GetXMLDescription) the values are desc attributes and the elements hold no text.</summary>
		public string Xml(bool description)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("snapshot");
			doc.AppendChild(root);
			List<string> names = new List<string>(Values.Keys);
			foreach (string n in Settings.Keys) if (!Values.ContainsKey(n)) names.Add(n);
			foreach (string name in names)
			{
				XmlElement e = doc.CreateElement("unit");
				e.SetAttribute("name", name);
				int v;
				if (Values.TryGetValue(name, out v)) e.SetAttribute("value", v.ToString());
				if (description) e.SetAttribute("desc", Values.ContainsKey(name) ? name + " = " + v : name);
				SortedDictionary<int, SimValue> s;
				if (Settings.TryGetValue(name, out s))
					foreach (KeyValuePair<int, SimValue> kv in s)
					{
						// a property element as the program's settings parsers read it: ahm-id "#<hex id>", its value the first child's text
						XmlElement p = doc.CreateElement("property");
						p.SetAttribute("ahm-id", "#" + kv.Key.ToString("X"));
						string text = kv.Value.V is RectangleF ? Rect((RectangleF)kv.Value.V) : Convert.ToString(kv.Value.V, CultureInfo.InvariantCulture);
						if (description) p.SetAttribute("desc", p.GetAttribute("ahm-id") + " = " + text);
						else
						{
							XmlElement value = doc.CreateElement("value");
							value.SetAttribute("type", kv.Value.Kind.ToString().ToLowerInvariant());
							value.InnerText = text;
							p.AppendChild(value);
						}
						e.AppendChild(p);
					}
				root.AppendChild(e);
			}
			return doc.OuterXml;
		}
		static string Rect(RectangleF r)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", r.X, r.Y, r.Width, r.Height);
		}
		public void FromXml(XmlNode root)
		{
			Values.Clear();
			Settings.Clear();
			foreach (XmlNode n in root.SelectNodes("descendant-or-self::unit"))
			{
				string name = n.Attributes["name"].Value;
				if (n.Attributes["value"] != null) Values[name] = int.Parse(n.Attributes["value"].Value);
				foreach (XmlNode p in n.SelectNodes("property[value]"))
				{
					XmlNode value = p.SelectSingleNode("value");
					SimKind kind = (SimKind)System.Enum.Parse(typeof(SimKind), value.Attributes["type"].Value, true);
					if (!Settings.ContainsKey(name)) Settings[name] = new SortedDictionary<int, SimValue>();
					Settings[name][Convert.ToInt32(p.Attributes["ahm-id"].Value.Substring(1), 16)] = new SimValue(kind, Parse(kind, value.InnerText));
				}
			}
		}
		static object Parse(SimKind kind, string text)
		{
			CultureInfo c = CultureInfo.InvariantCulture;
			switch (kind)
			{
				case SimKind.Float: return double.Parse(text, c);
				case SimKind.Bool: return bool.Parse(text);
				case SimKind.String: return text;
				case SimKind.FloatRect:
					float[] f = Array.ConvertAll(text.Split(' '), t => float.Parse(t, c));
					return new RectangleF(f[0], f[1], f[2], f[3]);
				default: return int.Parse(text, c);
			}
		}
		public void WriteFile(string file, string path)
		{
			XmlDocument doc = new XmlDocument();
			if (System.IO.File.Exists(file) && new System.IO.FileInfo(file).Length > 0) doc.Load(file);
			XmlNode at = doc;
			foreach (string part in (path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				XmlNode next = at.SelectSingleNode(part) ?? at.AppendChild(doc.CreateElement(part));
				at = next;
			}
			XmlNode old = at.SelectSingleNode("snapshot");
			if (old != null) at.RemoveChild(old);
			XmlDocument mine = new XmlDocument();
			mine.LoadXml(Xml());
			at.AppendChild(doc.ImportNode(mine.DocumentElement, true));
			doc.Save(file);
		}
		public void ReadFile(string file, string path)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			string xp = (path ?? "").Trim('/');
			XmlNode at = xp.Length == 0 ? doc : doc.SelectSingleNode(xp);
			FromXml(at.SelectSingleNode("descendant-or-self::snapshot"));
		}
	}

	/// <summary>The stand's position memories: each slot holds the settings of all its units.</summary>
	public class SimMemory
	{
		public SimUnit Microscope;
		public int Min = 1, Max = 5;
		public Dictionary<int, SimSnapshot> Slots = new Dictionary<int, SimSnapshot>();

		public void Save(int slot)
		{
			SimSnapshot s = new SimSnapshot();
			s.Read(new List<SimUnit> { Microscope });
			Slots[slot] = s;
		}
		public void Recall(int slot)
		{
			SimSnapshot s;
			if (Slots.TryGetValue(slot, out s)) s.Write(new List<SimUnit> { Microscope });
		}
	}

	/// <summary>Contrasting methods of the stand; a method selects its filter cube (look-ahead: method -> turret position).</summary>
	public class SimMethods
	{
		public Dictionary<int, string> Names = new Dictionary<int, string>();
		public Dictionary<int, int> Lookahead = new Dictionary<int, int>();
		public int Current;

		public void Set(int id)
		{
			if (!Names.ContainsKey(id)) throw new ArgumentException("contrasting method " + id);
			Current = id;
			SimWorld.Turret.Set(Lookahead[id]);
		}
	}

	/// <summary>The autofocus unit: scans Z over its range and stops at the sharpest plane the camera sees.</summary>
	public class SimAutofocus
	{
		public SimUnit Microscope;
		public SimCamera Camera;
		public string ParametersFile;

		public void Run(int mode)
		{
			SimAxis z = SimWorld.Z;
			SimCamera cam = Camera ?? SimWorld.Camera;
			// mode bit 1 (start global) scans the whole range, otherwise +-200 um around the current plane
			int lo = (mode & 1) != 0 ? z.Clamp(z.Min) : z.Clamp(z.Value - 2000);
			int hi = (mode & 1) != 0 ? z.Clamp(z.Max) : z.Clamp(z.Value + 2000);
			int step = Math.Max(1, (hi - lo) / 20);
			int best = z.Value;
			while (true)
			{
				double bestScore = -1;
				for (int p = lo; p <= hi; p += step)
				{
					double s = cam.Sharpness(p);
					if (s > bestScore) { bestScore = s; best = p; }
				}
				if (step == 1) break;
				lo = z.Clamp(best - step); hi = z.Clamp(best + step);
				step = Math.Max(1, step / 4);
			}
			z.Set(best);
		}
	}

	/// <summary>The simulated hardware tree, built once.</summary>
	public static class SimWorld
	{
		public static readonly List<SimUnit> Roots = new List<SimUnit>();
		public static SimAxis X, Y, Z, Nosepiece, Turret;
		public static SimCamera Camera;
		/// <summary>Magnification of the objectives at nosepiece positions 1..5.</summary>
		public static readonly double[] Magnifications = { 2.5, 5, 10, 20, 40 };
		public static readonly string[] Cubes = { "BF", "A", "GFP", "TX2" };
		/// <summary>Z position (0.1 um steps) at which the specimen is in focus.</summary>
		public const int FocusPlane = 25000;

		static SimWorld()
		{
			// the motorized and coded components are typed so (TID MICROSCOPE_MOTORIZED_UNIT, MICROSCOPE_CODED_UNIT)
			const int Motorized = 4098, Coded = 4099;
			SimUnit mic = new SimUnit("detect-a-discovery", 4096, 4097, 4098, 4099);
			Roots.Add(mic);
			SimUnit stage = mic.Add(new SimUnit("stage", 4112, Motorized, Coded));
			X = new SimAxis(stage.Add(new SimUnit("stage-x", 4122, Motorized, Coded)), 0, 100000, 50000, 500) { Scale = 1 };
			Y = new SimAxis(stage.Add(new SimUnit("stage-y", 4123, Motorized, Coded)), 0, 100000, 50000, 500) { Scale = 1 };
			SimUnit zdrive = mic.Add(new SimUnit("zdrive", 4101, Motorized, Coded));
			Z = new SimAxis(zdrive, 0, 50000, 20000, 200) { Scale = 0.1 };
			// defined values (EMicrocopeDefinedValueIds): the focus stop and the thresholds, by the names the stand gives
			Z.Defined[4097] = FocusPlane; Z.Names[4097] = "Z-FOCUS";
			Z.Defined[4098] = 0; Z.Names[4098] = "Z-LOWER";
			Z.Defined[4099] = 50000; Z.Names[4099] = "Z-UPPER";
			zdrive.AddIf(0x110, Z);
			// objectives and cubes as the stand describes them: an array (PROP_OBJECTIVES, PROP_ILTURRET_CUBES) of
			// entries holding one set of properties (PROP_OBJECTIVE, PROP_ILTURRET_CUBE); the magnification is a number
			// given as text, as the stand gives it (the program reads it as text and parses it)
			SimUnit nose = mic.Add(new SimUnit("nosepiece", 4100, Motorized, Coded));
			Nosepiece = new SimAxis(nose, 1, Magnifications.Length, 3, 1) { MetricsId = 3 };
			List<SimValue> objs = new List<SimValue>();
			foreach (double mag in Magnifications)
			{
				objs.Add(Entry(4098, new SimProperty(4099, SimKind.String, mag.ToString(CultureInfo.InvariantCulture)),
					new SimProperty(4101, SimKind.Float, Math.Min(0.95, 0.02 * mag + 0.05)),
					new SimProperty(4100, SimKind.String, "SIM " + mag + "x")));
			}
			nose.AddIf(0x104, Props(new SimProperty(4097, SimKind.Array, objs)));
			SimUnit tl = mic.Add(new SimUnit("tl-axis", 4102));
			new SimAxis(tl.Add(new SimUnit("tl-shutter", 4133, Motorized, Coded)), 0, 1, 1, 1) { MetricsId = 3 };
			new SimAxis(tl.Add(new SimUnit("tl-lamp", 4216, Motorized, Coded)), 0, 255, 128, 255) { MetricsId = 2, Scale = 12.0 / 255 };
			SimUnit il = mic.Add(new SimUnit("il-axis", 4103));
			SimUnit turret = il.Add(new SimUnit("il-turret", 4104, Motorized, Coded));
			Turret = new SimAxis(turret, 1, Cubes.Length, 1, 1) { MetricsId = 3 };
			List<SimValue> cubes = new List<SimValue>();
			foreach (string cube in Cubes) cubes.Add(Entry(4354, new SimProperty(4355, SimKind.String, cube)));
			turret.AddIf(0x104, Props(new SimProperty(4353, SimKind.Array, cubes)));
			new SimAxis(il.Add(new SimUnit("il-shutter", 4134, Motorized, Coded)), 0, 1, 1, 1) { MetricsId = 3 };
			SimMethods methods = new SimMethods();
			// method ids as the stand numbers them: transmitted light from 100, incident light from 200
			for (int i = 0; i < Cubes.Length; i++)
			{
				int id = i == 0 ? 100 : 200 + i;
				methods.Names[id] = i == 0 ? "BF" : "FLUO " + Cubes[i];
				methods.Lookahead[id] = i + 1;
			}
			methods.Current = 100;
			mic.AddIf(0x1000, methods);
			mic.AddIf(0x1004, methods);
			mic.AddIf(0x1003, new SimMemory { Microscope = mic });

			SimUnit dcaf = new SimUnit("dcaf", 12544);
			SimAutofocus af = new SimAutofocus();
			dcaf.AddIf(0x3100, af);
			dcaf.AddIf(0x3101, af);
			Roots.Add(dcaf);
			SimUnit persist = new SimUnit("ahmpersist", 16);
			persist.AddIf(0x105, new SimSnapshot());
			Roots.Add(persist);
			Camera = new SimCamera();
			Roots.Add(Camera.Unit);
		}

		static SimProperties Props(params SimProperty[] list)
		{
			SimProperties p = new SimProperties();
			p.List.AddRange(list);
			return p;
		}

		/// <summary>An array entry: properties holding the property id of one item's properties.</summary>
		static SimValue Entry(int id, params SimProperty[] item)
		{
			return new SimValue(SimKind.Properties, Props(new SimProperty(id, SimKind.Properties, Props(item))));
		}

		public static SimUnit Find(string name)
		{
			foreach (SimUnit r in Roots) foreach (SimUnit u in r.All()) if (string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase)) return u;
			return null;
		}
	}
}
