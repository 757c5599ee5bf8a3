/*
 * Maps one stored note row with its text, type, optional template name, timestamps and visibility.
 */
namespace tornevo.Core.ORM.Model;

using tornevo.Core;
using System.Data;

[ClassAttributes(TableName = "Notes")]
public class Note : ORMObjectSave
{
    public Note() : base()
    {
        // A new note starts with Code -1.
        Code = -1;
    }

    public Note(Dict row) : base(row, null)
    { }

    public Note(DataRow row) : base(row, null)
    { }

    [ModelAttributes(Field = "invn_code")]
    public override int Code { get; set; }

    [ModelAttributes(Field = "invn_notes")]
    public string Text { get; set; }

    [ModelAttributes(Field = "invn_created")]
    public DateTime? invn_created { get; set; }

    /// <summary>
    /// The setter is protected, so outside code can read the update time but cannot set it.
    /// </summary>
    [ModelAttributes(Field = "invn_updated")]
    public DateTime? invn_updated { get; protected set; }

    [ModelAttributes(Field = "invn_visible", ApiProvider = APIProviderEnum.tornevo_API)]
    public override bool Visible { get; set; }

    [ModelAttributes(Field = "invn_type")]
    public NotesTypeEnum Type { get; set; }

    [ModelAttributes(Field = "invn_templatename")]
    public string? TemplateName { get; set; }

}
