/*
 * Specializes BaseModule for FilesInfo records, adding no members.
 */
using DevExpress.MailClient.Win;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Modules {
    public class BaseModuleAttachments : BaseModule<FilesInfo> {
    }
}
