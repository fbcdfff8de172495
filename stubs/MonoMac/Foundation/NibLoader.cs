// Stand-in for MonoMac: what loading a nib does. Cocoa's compiled nibs are not here; the loader reads the nib's
// Interface Builder source (<name>.xib, an embedded resource of the program or a file beside it) when there is one:
// its objects (by element name or customClass = a [Register] name), subviews, tab view items, pop-up items, matrix
// cells, titles, tags and states, and its outlet and action connections. Then, with or without a xib, every [Outlet]
// still empty gets a new object of the outlet's declared type (user classes get their own outlets filled the same way),
// and AwakeFromNib goes to the nib's objects and last to the File's Owner, as Cocoa does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using MonoMac.AppKit;
using MonoMac.ObjCRuntime;

namespace MonoMac.Foundation
{
	public static class NibLoader
	{
		static readonly Assembly own = typeof(NibLoader).Assembly;
		const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>Assemblies searched for registered classes and nibs: the entry assembly first, then all loaded ones.</summary>
		static IEnumerable<Assembly> Assemblies()
		{
			Assembly entry = Assembly.GetEntryAssembly();
			if (entry != null)
				yield return entry;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if (a != entry && a != own && !a.IsDynamic)
					yield return a;
		}

		static Type[] TypesOf(Assembly a)
		{
			try { return a.GetTypes(); }
			catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
			catch (Exception) { return new Type[0]; }
		}

		static Dictionary<string, List<Type>> registered;
		static int indexedAssemblies;

		/// <summary>The class registered under name that derives from baseType, or null (stand-in classes go by their own name).</summary>
		public static Type FindRegistered(string name, Type baseType)
		{
			Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
			if (registered == null || indexedAssemblies != loaded.Length)
			{
				Dictionary<string, List<Type>> index = new Dictionary<string, List<Type>>();
				foreach (Assembly a in Assemblies().Concat(new[] { own }))
					foreach (Type t in TypesOf(a))
					{
						if (t.IsAbstract || !typeof(NSObject).IsAssignableFrom(t))
							continue;
						RegisterAttribute r = (RegisterAttribute)Attribute.GetCustomAttribute(t, typeof(RegisterAttribute), false);
						string n = r != null ? r.Name : t.Assembly == own ? t.Name : null;
						if (n == null)
							continue;
						if (!index.ContainsKey(n))
							index[n] = new List<Type>();
						index[n].Add(t);
					}
				registered = index;
				indexedAssemblies = loaded.Length;
			}
			List<Type> found;
			return registered.TryGetValue(name, out found) ? found.FirstOrDefault(baseType.IsAssignableFrom) : null;
		}

		/// <summary>Creates an object as a nib would: through its (IntPtr) constructor, else (NSCoder), else ().</summary>
		public static NSObject Create(Type type)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			ConstructorInfo c = type.GetConstructor(flags, null, new[] { typeof(IntPtr) }, null);
			if (c != null)
				return (NSObject)c.Invoke(new object[] { IntPtr.Zero });
			c = type.GetConstructor(flags, null, new[] { typeof(nint) }, null);
			if (c != null)
				return (NSObject)c.Invoke(new object[] { new nint(0) });
			c = type.GetConstructor(flags, null, new[] { typeof(NSCoder) }, null);
			if (c != null)
				return (NSObject)c.Invoke(new object[] { new NSCoder() });
			return (NSObject)Activator.CreateInstance(type, true);
		}

		/// <summary>The xib source of a nib: an embedded resource named (or ending in ".") name.xib, else a file beside the program.</summary>
		static XDocument FindXib(string nibName, NSObject owner)
		{
			string file = nibName + ".xib";
			foreach (Assembly a in new[] { owner.GetType().Assembly }.Concat(Assemblies()).Distinct())
			{
				if (a == own || a.IsDynamic)
					continue;
				string res = a.GetManifestResourceNames().FirstOrDefault(n => n == file || n.EndsWith("." + file, StringComparison.Ordinal));
				if (res != null)
					using (Stream s = a.GetManifestResourceStream(res))
						return XDocument.Load(s);
			}
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
			return File.Exists(path) ? XDocument.Load(path) : null;
		}

		/// <summary>
		/// Loads the nib nibName with owner as File's Owner. The nib's window is returned in window (null when it has
		/// none): the xib's window, else when windowClass is given an object of the NSWindow subclass registered under
		/// the nib's name, or of windowClass.
		/// </summary>
		public static void Load(string nibName, NSObject owner, Type windowClass, out NSWindow window)
		{
			Nib nib = new Nib(owner);
			window = null;
			XDocument xib = nibName == null ? null : FindXib(nibName, owner);
			if (xib != null)
				window = nib.Read(xib);
			if (window == null && windowClass != null)
			{
				Type t = FindRegistered(nibName, typeof(NSWindow)) ?? windowClass;
				window = (NSWindow)Create(t);
				nib.Add(window);
			}
			NSWindowController controller = owner as NSWindowController;
			if (controller != null && window != null && controller.Window == null)
				controller.Window = window;
			nib.Finish();
		}

		/// <summary>Loads a nib with owner as File's Owner; a nib without a source only fills owner's outlets.</summary>
		public static void Load(string nibName, NSObject owner)
		{
			NSWindow w;
			Load(nibName, owner, null, out w);
		}

		class Nib
		{
			readonly NSObject owner;
			readonly List<NSObject> objects = new List<NSObject>();
			readonly HashSet<NSObject> filled = new HashSet<NSObject>();
			readonly List<NSObject> toWake = new List<NSObject>();
			readonly Dictionary<string, NSObject> ids = new Dictionary<string, NSObject>();
			readonly List<KeyValuePair<NSObject, XElement>> connections = new List<KeyValuePair<NSObject, XElement>>();

			public Nib(NSObject owner)
			{
				this.owner = owner;
				ids["-2"] = owner;
				ids["-3"] = NSApplication.SharedApplication;
			}

			public void Add(NSObject o)
			{
				if (!objects.Contains(o))
					objects.Add(o);
			}

			static readonly Dictionary<string, Type> elementTypes = new Dictionary<string, Type>
			{
				{ "window", typeof(NSWindow) }, { "panel", typeof(NSPanel) }, { "view", typeof(NSView) },
				{ "customView", typeof(NSView) }, { "tabView", typeof(NSTabView) }, { "tabViewItem", typeof(NSTabViewItem) },
				{ "button", typeof(NSButton) }, { "textField", typeof(NSTextField) }, { "secureTextField", typeof(NSSecureTextField) },
				{ "popUpButton", typeof(NSPopUpButton) }, { "box", typeof(NSBox) }, { "imageView", typeof(NSImageView) },
				{ "outlineView", typeof(NSOutlineView) }, { "tableView", typeof(NSTableView) }, { "tableColumn", typeof(NSTableColumn) },
				{ "textView", typeof(NSTextView) }, { "scrollView", typeof(NSScrollView) }, { "progressIndicator", typeof(NSProgressIndicator) },
				{ "datePicker", typeof(NSDatePicker) }, { "matrix", typeof(NSMatrix) }, { "buttonCell", typeof(NSButtonCell) },
				{ "textFieldCell", typeof(NSTextFieldCell) }, { "arrayController", typeof(NSArrayController) },
				{ "menuItem", typeof(NSMenuItem) }, { "customObject", typeof(NSObject) },
			};

			/// <summary>Builds the xib's objects and returns its first top-level window.</summary>
			public NSWindow Read(XDocument xib)
			{
				XElement top = xib.Root.Element("objects") ?? xib.Root;
				NSWindow window = null;
				foreach (XElement e in top.Elements())
				{
					NSObject o = Build(e, null);
					if (window == null)
						window = o as NSWindow;
				}
				foreach (KeyValuePair<NSObject, XElement> c in connections)
					Connect(c.Key, c.Value);
				return window;
			}

			NSObject Build(XElement e, NSObject parent)
			{
				string id = (string)e.Attribute("id");
				string name = e.Name.LocalName;
				string key = (string)e.Attribute("key");
				NSObject o = null;
				if (id == "-1" || (key != null && key != "cell" && name.EndsWith("Cell", StringComparison.Ordinal)))
					return null; // the First Responder placeholder; prototype, header and data cells
				if (id != null && ids.ContainsKey(id))
					o = ids[id];
				else if (key == "cell" && parent != null)
				{
					// A control's own cell: its title, tag and state belong to the control.
					Apply(parent, e);
					o = parent;
				}
				else if (id != null && (elementTypes.ContainsKey(name) || e.Attribute("customClass") != null))
				{
					string custom = (string)e.Attribute("customClass");
					Type t = elementTypes.ContainsKey(name) ? elementTypes[name] : typeof(NSObject);
					if (custom != null)
						t = FindRegistered(custom, t) ?? FindRegistered(custom, typeof(NSObject)) ?? t;
					o = Create(t);
					ids[id] = o;
					Add(o);
					Apply(o, e);
					Attach(parent, o, key);
				}
				NSObject inner = o ?? parent;
				foreach (XElement child in e.Elements())
				{
					if (child.Name.LocalName == "connections")
					{
						if (inner != null)
							foreach (XElement c in child.Elements())
								connections.Add(new KeyValuePair<NSObject, XElement>(inner, c));
					}
					else
						Build(child, inner);
				}
				return o;
			}

			static bool Yes(XElement e, string attr) { return (string)e.Attribute(attr) == "YES"; }

			void Apply(NSObject o, XElement e)
			{
				string title = (string)e.Attribute("title");
				int tag;
				bool hasTag = int.TryParse((string)e.Attribute("tag"), NumberStyles.Integer, CultureInfo.InvariantCulture, out tag);
				NSCellStateValue? state = (string)e.Attribute("state") == "on" ? NSCellStateValue.On : (NSCellStateValue?)null;
				if (o is NSView && Yes(e, "hidden"))
					((NSView)o).Hidden = true;
				NSControl control = o as NSControl;
				if (control != null)
				{
					if (hasTag) control.Tag = tag;
					if ((string)e.Attribute("enabled") == "NO") control.Enabled = false;
				}
				NSButton button = o as NSButton;
				if (button != null && !(o is NSPopUpButton))
				{
					if (title != null) button.Title = title;
					if (state != null) button.State = state.Value;
				}
				else if (o is NSTextField && title != null)
					((NSTextField)o).StringValue = title;
				else if (o is NSWindow && title != null)
					((NSWindow)o).Title = title;
				else if (o is NSTabViewItem)
				{
					NSTabViewItem item = (NSTabViewItem)o;
					item.Label = (string)e.Attribute("label");
					if (e.Attribute("identifier") != null)
						item.Identifier = new NSString((string)e.Attribute("identifier"));
				}
				else if (o is NSTableColumn)
					((NSTableColumn)o).Identifier = (string)e.Attribute("identifier");
				else if (o is NSMenuItem)
				{
					((NSMenuItem)o).Title = title;
					((NSMenuItem)o).Hidden = Yes(e, "hidden");
				}
				else if (o is NSCell)
				{
					NSCell c = (NSCell)o;
					if (hasTag) c.Tag = tag;
					if (state != null) c.State = state.Value;
				}
			}

			void Attach(NSObject parent, NSObject o, string key)
			{
				if (parent is NSWindow && key == "contentView" && o is NSView)
					((NSWindow)parent).ContentView = (NSView)o;
				else if (parent is NSTabViewItem && o is NSView)
					((NSTabViewItem)parent).View = (NSView)o;
				else if (parent is NSTabView && o is NSTabViewItem)
					((NSTabView)parent).Add((NSTabViewItem)o);
				else if (parent is NSPopUpButton && o is NSMenuItem)
					((NSPopUpButton)parent).AddItem((NSMenuItem)o);
				else if (parent is NSMatrix && o is NSCell)
					((NSMatrix)parent).AddCell((NSCell)o);
				else if (parent is NSView && o is NSView)
					((NSView)parent).AddSubview((NSView)o);
			}

			void Connect(NSObject source, XElement c)
			{
				NSObject dest;
				if (c.Name.LocalName == "outlet")
				{
					if (ids.TryGetValue((string)c.Attribute("destination") ?? "", out dest))
						SetOutlet(source, (string)c.Attribute("property"), dest);
				}
				else if (c.Name.LocalName == "action" && ids.TryGetValue((string)c.Attribute("target") ?? "", out dest))
				{
					Selector sel = new Selector((string)c.Attribute("selector"));
					if (source is NSControl)
					{
						((NSControl)source).Action = sel;
						((NSControl)source).Target = dest;
					}
					else if (source is NSMenuItem)
					{
						((NSMenuItem)source).Action = sel;
						((NSMenuItem)source).Target = dest;
					}
				}
			}

			/// <summary>Sets the outlet named property: through a property of that name (or with a capital first letter), as a
			/// setter comes first in Cocoa, else a field of that name.</summary>
			static void SetOutlet(NSObject source, string property, NSObject value)
			{
				if (string.IsNullOrEmpty(property))
					return;
				string capital = char.ToUpperInvariant(property[0]) + property.Substring(1);
				foreach (string name in new[] { property, capital })
					for (Type t = source.GetType(); t != null; t = t.BaseType)
					{
						PropertyInfo p = t.GetProperty(name, InstanceMembers);
						if (p != null && p.CanWrite && p.PropertyType.IsInstanceOfType(value))
						{
							p.SetValue(source, value, null);
							return;
						}
					}
				for (Type t = source.GetType(); t != null; t = t.BaseType)
				{
					FieldInfo f = t.GetField(property, InstanceMembers);
					if (f != null && f.FieldType.IsInstanceOfType(value))
					{
						f.SetValue(source, value);
						return;
					}
				}
			}

			/// <summary>Fills the outlets still empty, then wakes the nib's objects and last the owner.</summary>
			public void Finish()
			{
				foreach (NSObject o in objects.ToArray())
					Fill(o);
				Fill(owner);
				foreach (NSObject o in toWake)
					if (o != owner)
						o.AwakeFromNib();
				owner.AwakeFromNib();
			}

			void Fill(NSObject obj)
			{
				if (!filled.Add(obj))
					return;
				for (Type t = obj.GetType(); t != null && t.Assembly != own; t = t.BaseType)
				{
					foreach (PropertyInfo p in t.GetProperties(InstanceMembers))
						if (p.IsDefined(typeof(OutletAttribute), false) && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetValue(obj, null) == null)
							p.SetValue(obj, Make(p.PropertyType), null);
					foreach (FieldInfo f in t.GetFields(InstanceMembers))
						if (f.IsDefined(typeof(OutletAttribute), false) && f.GetValue(obj) == null)
							f.SetValue(obj, Make(f.FieldType));
				}
				toWake.Add(obj);
			}

			NSObject Make(Type type)
			{
				// One nib holds one object of a user class: an outlet of that class points at it.
				if (type.Assembly != own)
					foreach (NSObject o in objects.Concat(new[] { owner }))
						if (o.GetType() == type)
							return o;
				if (type.IsAbstract)
					return null;
				NSObject made = Create(type);
				Add(made);
				Fill(made);
				return made;
			}
		}
	}
}
