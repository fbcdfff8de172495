// Stand-in for MonoMac (MonoMac.Foundation): strings, attributed strings, collections, values and data held as plain .NET values.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace MonoMac.Foundation
{
	public class NSString : NSObject
	{
		readonly string value;

		public NSString(string str) { value = str ?? string.Empty; }

		public int Length { get { return value.Length; } }

		public static explicit operator NSString(string str) { return str == null ? null : new NSString(str); }

		public static implicit operator string(NSString str) { return str == null ? null : str.value; }

		public override string ToString() { return value; }

		public override bool Equals(object obj)
		{
			NSString other = obj as NSString;
			return other != null && other.value == value;
		}

		public override int GetHashCode() { return value.GetHashCode(); }
	}

	public struct NSRange
	{
		public int Location;
		public int Length;

		public NSRange(int start, int len)
		{
			Location = start;
			Length = len;
		}
	}

	public class NSAttributedString : NSObject
	{
		public static readonly NSString FontAttributeName = new NSString("NSFont");
		public static readonly NSString ForegroundColorAttributeName = new NSString("NSColor");
		public static readonly NSString ParagraphStyleAttributeName = new NSString("NSParagraphStyle");

		protected StringBuilder text = new StringBuilder();
		/// <summary>Attributes added over ranges (font, colour, paragraph style), in the order they were added.</summary>
		protected List<KeyValuePair<NSRange, KeyValuePair<NSString, NSObject>>> attributes =
			new List<KeyValuePair<NSRange, KeyValuePair<NSString, NSObject>>>();

		public NSAttributedString() { }

		public NSAttributedString(string str) { text.Append(str); }

		/// <summary>
		/// An HTML document (Cocoa's initWithHTML:baseURL:documentAttributes:): its text, with line breaks for br, p, div
		/// and li ends, the head, scripts and styles left out and entities decoded. Fonts and colours are not kept.
		/// </summary>
		public NSAttributedString(NSData htmlData, NSUrl baseUrl, out NSDictionary docAttributes)
		{
			string html = Regex.Replace(htmlData.ToString(), "<(head|script|style)[^>]*>.*?</\\1\\s*>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
			html = Regex.Replace(html, "<(br|/p|/div|/li|/h[1-6])[^>]*>", "\n", RegexOptions.IgnoreCase);
			text.Append(WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", string.Empty)));
			docAttributes = new NSDictionary();
		}

		public string Value { get { return text.ToString(); } }

		/// <summary>Nothing is drawn: there is no window server.</summary>
		public void DrawString(PointF point) { }

		public override string ToString() { return Value; }
	}

	public class NSMutableAttributedString : NSAttributedString
	{
		public NSMutableAttributedString() { }

		public NSMutableAttributedString(string str) : base(str) { }

		public void AddAttribute(NSString attributeName, NSObject value, NSRange range)
		{
			if (range.Location < 0 || range.Location + range.Length > text.Length)
				throw new ArgumentOutOfRangeException("range");
			attributes.Add(new KeyValuePair<NSRange, KeyValuePair<NSString, NSObject>>(range,
				new KeyValuePair<NSString, NSObject>(attributeName, value)));
		}
	}

	public class NSData : NSObject
	{
		readonly byte[] bytes;

		NSData(byte[] bytes) { this.bytes = bytes; }

		public static NSData FromString(string s) { return new NSData(Encoding.UTF8.GetBytes(s ?? string.Empty)); }

		public override string ToString() { return Encoding.UTF8.GetString(bytes); }
	}

	public class NSUrl : NSObject
	{
		public NSUrl(string path) { Path = path; }

		public string Path { get; private set; }

		public override string ToString() { return Path; }
	}

	public class NSValue : NSObject
	{
		internal static NSValue FromSizeF(SizeF size) { return new NSValue { SizeFValue = size }; }

		internal static NSValue ValueFromPointer(IntPtr ptr) { return new NSValue { PointerValue = ptr }; }

		public SizeF SizeFValue { get; private set; }

		public IntPtr PointerValue { get; private set; }
	}

	public class NSNumber : NSValue
	{
		readonly double value;

		NSNumber(double value) { this.value = value; }

		public static NSNumber FromFloat(float value) { return new NSNumber(value); }

		public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
	}

	public class NSDate : NSObject
	{
		readonly DateTime value;

		NSDate(DateTime value) { this.value = value; }

		public static implicit operator DateTime(NSDate d) { return d.value; }

		public static implicit operator NSDate(DateTime d) { return new NSDate(d); }

		public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
	}

	public class NSArray : NSObject
	{
		protected readonly List<NSObject> items = new List<NSObject>();

		public NSArray() { }

		internal NSArray(IEnumerable<NSObject> objects) { items.AddRange(objects); }

		internal int Count { get { return items.Count; } }

		public int Length { get { return items.Count; } }

		public NSObject this[int index] { get { return items[index]; } }
	}

	public class NSMutableArray : NSArray
	{
		public void Add(NSObject obj) { items.Add(obj); }

		internal void RemoveObject(int index) { items.RemoveAt(index); }

		public void RemoveAllObjects() { items.Clear(); }
	}

	public class NSIndexSet : NSObject
	{
		readonly SortedSet<int> indexes = new SortedSet<int>();

		public NSIndexSet() { }

		public NSIndexSet(int index) { indexes.Add(index); }

		public int Count { get { return indexes.Count; } }
	}

	public class NSDictionary : NSObject
	{
		protected readonly Dictionary<NSObject, NSObject> items = new Dictionary<NSObject, NSObject>();

		public NSObject ObjectForKey(NSObject key)
		{
			NSObject value;
			return items.TryGetValue(key, out value) ? value : null;
		}

		public NSObject this[string key]
		{
			get { return ObjectForKey(new NSString(key)); }
			set { items[new NSString(key)] = value; }
		}

	}

	public class NSMutableDictionary : NSDictionary
	{
		public static NSMutableDictionary FromObjectsAndKeys(NSObject[] objects, NSObject[] keys)
		{
			if (objects.Length != keys.Length)
				throw new ArgumentException("objects and keys differ in length");
			NSMutableDictionary d = new NSMutableDictionary();
			for (int i = 0; i < keys.Length; i++)
				d.items[keys[i]] = objects[i];
			return d;
		}
	}

	public class NSBundle : NSObject
	{
		static readonly NSBundle main = new NSBundle();

		public static NSBundle MainBundle { get { return main; } }
	}
}
