using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

namespace AwesomeCharts
{
	/// <summary>
	/// Base for typed entry lists. Every mutation through this class calls OnEntriesChanged, so
	/// subclasses can keep derived state in sync.
	/// </summary>
	public abstract class DataSet<T> where T : Entry
	{
		[SerializeField] private string title;
		[SerializeField] private List<T> entries;
		
		public string Title { get => title; set => title = value; }

		public List<T> Entries
		{
			get => entries; 
			set
			{
				// Assigning the list replaces it without copying. Edits made directly on that list
				// later skip OnEntriesChanged.
				entries = value;
				OnEntriesChanged();
			}
		}
		
		protected DataSet(string title)
		{
			this.title = title;
			// This goes through the property rather than the field, so OnEntriesChanged also runs
			// for the empty list.
			Entries = new List<T>();
		}
		
		protected DataSet(string title, List<T> entries)
		{
			this.title = title;
			Entries = entries;
		}

		public int EntryCount()
		{
			if (entries == null)
			{
				return 0;
			}
			return entries.Count;
		}

		public void InsertEntry(T entry, int index)
		{
			// This throws if entries is null or the index is outside 0..Count.
			entries.Insert(index, entry);
			OnEntriesChanged();
		}

		public void AddEntry(T entry)
		{
			InsertEntry(entry, entries.Count);
		}

		public void RemoveEntryAt(int index)
		{
			entries.RemoveAt(index);
			OnEntriesChanged();
		}

		/// <summary>
		/// Remove all entries from the Dataset
		/// </summary>
		public void ClearEntries()
		{
			entries.Clear();
			OnEntriesChanged();
		}
		
		/// <summary>
		/// Gets the maximum value of all entries in this dataset.
		/// </summary>
		/// <returns>The maximum value or 0 no entries exist</returns>
		public float MaxValue()
		{
			if(entries == null || entries.Count == 0)
			{
				return 0;
			}

			if (entries.Count == 1)
			{
				// A single entry is compared with 0, so the axis still includes zero. With two or
				// more entries, the true maximum is returned.
				return Mathf.Max(0, Entries[0].Value);
			}
			
			var sortedEntries = entries.OrderByDescending(a => a.Value).ToList();
			return sortedEntries[0].Value;
		}
		
		/// <summary>
		/// Gets the minimum value of all entries in this dataset.
		/// </summary>
		/// <returns>The minimum value or 0 if no entries exist</returns>
		public float MinValue()
		{
			if(entries == null || entries.Count == 0)
			{
				return 0;
			}

			if (entries.Count == 1)
			{
				// With one entry, the result is at most 0. For example, a lone value of 5 gives a
				// MinValue of 0, but 2 and 5 give 2.
				return Mathf.Min(0, Entries[0].Value);
			}
			
			var sortedEntries = entries.OrderBy(a => a.Value).ToList();
			return sortedEntries[0].Value;
		}

		public T GetEntry(int index)
		{
			if (index < 0 || index >= EntryCount())
			{
				// Returns null instead of throwing when the index is out of range.
				return null;
			}
			return entries[index];
		}

		public abstract List<T> GetSortedEntries();

		protected virtual void OnEntriesChanged()
		{
			
		}
	}
}
