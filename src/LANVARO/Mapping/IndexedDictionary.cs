using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace CALRIBEX.LANVARO.Mapping {
	/// <summary>
	/// Represents a dictionary that can be accessed by an index, in addition to a key.
	/// The index is a simular collection of keys that can be indexed independantly.
	/// </summary>
	public class IndexedDictionary<TKey, TValue> :
		IEnumerable<TValue> {

		// the index data for the class
		Dictionary<String, TKey> indexes = new Dictionary<string, TKey>();

		// the data elements for the class
		Dictionary<TKey, TValue> data = new Dictionary<TKey, TValue>();

		/// <summary>
		/// Indicates the names of the indexes
		/// </summary>
		protected Dictionary<string, TKey> IndexData {
			get {
				// Clear always assigns a new dictionary, so this only fires if a subclass sets
				// IndexData to null.
				if (this.indexes == null)
					throw new IndexOutOfRangeException("Indexes are not set. Not able to get items using an index.");

				return this.indexes;
			}
			set {
				this.indexes = value;
			}
		}

		/// <summary>
		/// Gets or sets the data elements for the dictionary
		/// </summary>
		protected Dictionary<TKey, TValue> Data {
			get {
				return this.data;
			}
			set {
				this.data = value;
			}
		}

		/// <summary>
		/// Gets the number of elements
		/// </summary>
		public Int32 Count {
			get {
				if (this.Data == null)
					return 0;

				return this.Data.Count;
			}
		}

		/// <summary>
		/// Gets or sets the element with the key specified.
		/// If not specified, the return will be null.
		/// </summary>
		public TValue this[TKey key] {
			get {
				if (this.Data.ContainsKey(key)) {
					return this.Data[key];
				} else {
					return default(TValue);
				}
			}
			set {
				this.Data[key] = value;
			}
		}

		/// <summary>
		/// Gets or sets the element with the key mapped in the index.
		/// If not specified, the return will be null.
		/// </summary>
		public TValue this[string key] {
			get {
				// Index names are lowercased on every read and write, so "Title" and "title" reach
				// the same entry; a null name throws before any lookup.
				key = key.ToLower();

				// An unknown index returns the default value rather than throwing, but a known
				// index whose key was later removed from Data throws on the next line.
				if (this.IndexData.ContainsKey(key)) {
					TKey indexedKey = this.IndexData[key];
					return this.Data[indexedKey];
				} else {
					return default(TValue);
				}
			}
			set {
				key = key.ToLower();
				// The setter only replaces the value of an existing index; an unknown index name
				// throws instead of adding one.
				this.Data[this.IndexData[key]] = value;
			}
		}

		/// <summary>
		/// Gets the keys in the dictionary
		/// </summary>
		public IEnumerable<TKey> Keys {
			get {
				return this.Data.Keys;
			}
		}

		/// <summary>
		/// Gets the elements in the dictionary
		/// </summary>
		public IEnumerable<TValue> Values {
			get {
				return this.Data.Values;
			}
		}

		/// <summary>
		/// Gets the indexes in the dictionary
		/// </summary>
		public IEnumerable<string> Indexes {
			get {
				return this.IndexData.Keys;
			}
		}

		/// <summary>
		/// Clears the data and indexes.
		/// </summary>
		public void Clear() {
			this.Data = new Dictionary<TKey, TValue>();
			this.IndexData = new Dictionary<String, TKey>();
		}

		/// <summary>
		/// Removes the key and elements indexed by the key.
		/// </summary>
		public void Remove(TKey key) {
			// Removing a key also drops every index name pointing at it, so no index is left
			// aiming at a missing value.
			this.Data.Remove(key);

			// find mappings for that key
			List<string> removeIndexes = new List<string>();

			foreach (string index in this.IndexData.Keys) {
				// Names are collected first and removed afterwards because removing from IndexData
				// while enumerating its keys would throw.
				if (this.IndexData[index].Equals(key))
					removeIndexes.Add(index);
			}

			// remove indexes
			foreach (string removeIndex in removeIndexes) {
				this.IndexData.Remove(removeIndex);
			}
		}

		/// <summary>
		/// Indicates whether the key is in the dictionary or not.
		/// </summary>
		public Boolean ContainsKey(TKey key) {
			return this.Data.ContainsKey(key);
		}

		/// <summary>
		/// Indicates whether the index is in the dictionary or not.
		/// </summary>
		public Boolean ContainsIndex(String key) {
			key = key.ToLower();
			return this.IndexData.ContainsKey(key);
		}

		/// <summary>
		/// Indicates whether the value is in the dictionary.
		/// </summary>
		public Boolean ContainsValue(TValue value) {
			return this.Data.ContainsValue(value);
		}

		/// <summary>
		/// Add a value to the collection using the key specified.
		/// If the key already exists, an exception will be thrown.
		/// </summary>
		public void Add(TKey key, TValue value) {
			try {
				this.Data.Add(key, value);
			} catch (ArgumentException exc) {
				// Rethrown with the key in the message, keeping the original as the inner
				// exception.
				throw new ArgumentException(String.Format("Key '{0}' was already been added to the dictionary.", key), exc);
			}
		}

		/// <summary>
		/// Add am index to a value in the collection using the key specified.
		/// If the index already exists, its old value will be overwritten silently.
		/// </summary>
		public void AddIndex(TKey key, string index) {
			index = index.ToLower();

			// An index may only point at a key already added, so Add must come before AddIndex.
			if (!this.Data.ContainsKey(key))
				throw new ArgumentOutOfRangeException("value");

			if (this.IndexData.ContainsKey(index))
				this.IndexData[index] = key; // update index
			else
				this.IndexData.Add(index, key); // add index
		}

		/// <summary>
		/// Removes the index for a value.
		/// The value itself will not be removed.
		/// </summary>
		public void RemoveIndex(TKey key) {
			// Every index name pointing at the key is removed.
			foreach (string index in new List<string>(this.IndexData.Keys)) {
				if (this.IndexData[index].Equals(key))
					this.IndexData.Remove(index);
			}
		}

		/// <summary>
		/// Sort the dictionary view by a IComparer object
		/// </summary>
		public virtual void Sort(IComparer<TValue> comparer) {
			List<TValue> sortableList = new List<TValue>(this.Data.Values);
			sortableList.Sort(comparer);

			// The order comes from inserting the sorted values into a new Dictionary; Keys, Values
			// and enumeration then follow the order of the sorted list.
			RebuildDictionary(sortableList);
		}

		/// <summary>
		/// Rebuilds the dictionary using a new sorted order
		/// </summary>
		protected void RebuildDictionary(IEnumerable<TValue> values) {
			List<TValue> oldValues = new List<TValue>(this.Data.Values);
			List<TKey> oldKeys = new List<TKey>(this.Data.Keys);

			Dictionary<TKey, TValue> newDictionary = new Dictionary<TKey, TValue>();

			if (values != null) {
				foreach (TValue item in values) {
					// Each value is matched back to its key by position in the old lists; a matched
					// pair is taken out, so equal values take their keys in turn, and a value absent
					// from the old data gives -1 and throws.
					int oldItemIndex = oldValues.IndexOf(item);
					TKey oldKey = oldKeys[oldItemIndex];
					oldValues.RemoveAt(oldItemIndex);
					oldKeys.RemoveAt(oldItemIndex);

					newDictionary.Add(oldKey, item);
				}
			}

			// Indexes are left untouched; they keep pointing at the same keys.
			this.Data = newDictionary;
		}

		/// <summary>
		/// Returns an enumerator to loop through the values in the dictionary.
		/// </summary>
		public IEnumerator<TValue> GetEnumerator() {
			return this.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return this.GetEnumerator();
		}
	}
}
