using System;
using System.Collections.Generic;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.Utils.Markdown;

/// <summary>
/// One cell of a markdown table: a named value (an ORM field or a text).
/// </summary>
public interface TContent
{
    string PropertyName { get; set; }
    ModelAttributes FieldAttributes { get; }
    object GetValue();
    string S(string lang = null);
}

public interface TContent<T> : TContent
{
    T Value { get; set; }
}

/// <summary>
/// One column of a markdown table: a header and its cells.
/// </summary>
public interface TColContent
{
    int Length { get; }
    TContent Header { get; }
    void AddValue(TContent value);
    IEnumerable<string> SelectA(Func<TContent, string> value);
    List<TContent> ToList();
    List<TContent>.Enumerator GetEnumerator();
}
