/*
 * Keeps an ordered list of items, each paired with a tag, built from bare items (default tag) or
 * from item-tag tuples. GetItemsByTag filters with the default equality comparer. The one-argument
 * form fixes the tag type to string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


namespace tornevo.Core;


public class Tagged<T, TTag> : List<TaggedItem<T, TTag>>
{
	public Tagged() { }

	public Tagged(IEnumerable<T> items) : this(items.Select(x => (x, default(TTag)))) { }

	public Tagged(IEnumerable<(T item, TTag tag)> items) : this()
	{
		AddRange(items.Select(x => new TaggedItem<T, TTag>(x.item, x.tag)));
    }

	public void Add(T item, TTag tag) { Add(new TaggedItem<T, TTag>(item, tag)); }
	public IEnumerable<T> GetItemsByTag(TTag tag) { return this.Where(taggedItem => EqualityComparer<TTag>.Default.Equals(taggedItem.Tag, tag)).Select(taggedItem => taggedItem.Item); }

	public override string ToString() => string.Join(Environment.NewLine, this);

	/// <summary>
	/// This hides the List enumerator. A foreach over a variable typed as Tagged yields (item, tag)
	/// tuples, while one through List or IEnumerable still yields TaggedItem objects.
	/// </summary>
	public new IEnumerator<(T, TTag)> GetEnumerator()
	{
		using var enumerator = base.GetEnumerator();
		while (enumerator.MoveNext())
		{
			var taggedItem = enumerator.Current;
			yield return (taggedItem.Item, taggedItem.Tag);
		}
	}
}


public class Tagged<T> : Tagged<T, string>
{
    public Tagged(IEnumerable<(T, string)> items) : base(items) { }

    public Tagged(IEnumerable<T> items) : base(items) { }

    public Tagged() : base() { }
}
