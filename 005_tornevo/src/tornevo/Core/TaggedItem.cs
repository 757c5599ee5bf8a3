/*
 * Pairs one item with one tag; Deconstruct splits it into two variables and ToString shows both.
 */
namespace tornevo.Core;

public class TaggedItem<T, TTag>
{
    public T Item { get; set; }
    public TTag Tag { get; set; }


    public TaggedItem(T item, TTag tag)
    {
        Item = item;
        Tag = tag;
    }

    public void Deconstruct(out T item, out TTag tag)
    {
        item = Item;
        tag = Tag;
    }

    public override string ToString()
    {
        return $"Item: {Item}, Tag: {Tag}";
    }
}

public class TaggedItem<T> : TaggedItem<T, string>
{
    public TaggedItem(T item, string tag) : base(item, tag) { }
}
