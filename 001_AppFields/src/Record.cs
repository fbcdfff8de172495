using System.Collections.Generic;

namespace App.Fields
{
	/// <summary>A printed section: the table it lists (Owner), its title (Name) and two more texts.</summary>
	public class Record
	{
		public Record(string owner, string name, string text, string note)
		{
			Owner = owner;
			Name = name;
			Text = text;
			Note = note;
		}

		public string Owner { get; set; }

		public string Name { get; set; }

		public string Text { get; set; }

		public string Note { get; set; }
	}

	public class RecordList : List<Record>
	{
	}

	/// <summary>
	/// A row of a listing: Source picks its band, Summary/Body/Year bind its value field
	/// (form, field, index), Id and Title label the two columns, Author is the second text.
	/// </summary>
	public class Entry
	{
		public string Source { get; set; }

		public string Summary { get; set; }

		public string Body { get; set; }

		public int Year { get; set; }

		public string Id { get; set; }

		public string Title { get; set; }

		public string Author { get; set; }
	}

	public class EntryList : List<Entry>
	{
	}
}
