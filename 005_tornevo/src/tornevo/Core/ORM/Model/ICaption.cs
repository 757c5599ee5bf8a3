namespace tornevo.Core.ORM.Model;

/// <summary>
/// The method's type parameter shadows the interface's T.
/// </summary>
public interface ICaption<T> {
	public T    Code    { get; set; }
	public string Caption { get; }

	string GetCaption<T>(T context);
}

/// <summary>
/// Anything shown to the user by a caption (lists, trees, lookups).
/// </summary>
public interface ICaption {
	string Caption { get; }
}
