/*
 * Saves a template note through Notes.Edit, reloads the cached template list to find it, deletes
 * it by code and version, and reloads the list again to see it gone. A second test checks that
 * Notes.Edit returns errors for a note of another type and for a template without a name.
 */
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using Xunit;

namespace Core.Tests.MasterData;

[Collection("AnsiConsole")]
public class TemplateNotesTests
{
    [Fact] // C37: a comment template is saved as the options screen saves it, listed, then deleted
    public void TemplateNote_IsSaved_Listed_AndDeleted()
    {
        TestDb.Start();
        var note = new Note { Code = -1, Type = NotesTypeEnum.Template, Visible = true, Text = "Ευχαριστούμε για την προτίμηση", TemplateName = "Ευχαριστώ" };

        var saved = Notes.Edit(new Provider<Note>(note));

        Assert.True(saved.Finished, saved.ErrorsToString);
        // The template list is cached, so it is reset for it to be read again and include the new
        // note.
        ObjectLists.ResetTemplateNotes();
        var listed = Assert.Single(ObjectLists.TemplateNotes, n => n.TemplateName == "Ευχαριστώ");
        Assert.Equal("Ευχαριστούμε για την προτίμηση", listed.Text);

        // Delete is given the code and VersionId of the note read back from the list, not the
        // local object used for the save.
        var deleted = Notes.Delete(listed.Code, listed.VersionId);
        Assert.True(deleted.Finished, deleted.ErrorsToString);
        ObjectLists.ResetTemplateNotes();
        Assert.DoesNotContain(ObjectLists.TemplateNotes, n => n.TemplateName == "Ευχαριστώ");
    }

    [Fact] // only template notes are edited here, and a template needs a name
    public void NonTemplateOrNamelessNote_IsRefused()
    {
        TestDb.Start();
        Assert.True(Notes.Edit(new Provider<Note>(new Note { Code = -1, Type = NotesTypeEnum.Invoice, Text = "x" })).HasErrors);
        Assert.True(Notes.Edit(new Provider<Note>(new Note { Code = -1, Type = NotesTypeEnum.Template, Text = "x" })).HasErrors);
    }
}
