/*
 * Lets a module save its default document and load it back, reporting the outcome as a Result.
 */
using tornevo.Core.API;

namespace DaltaVio.DX.Modules
{
    interface IModuleDefaultDocument
    {
        void SaveDefaultDocument();
        Result LoadDefaultDocument();
    }
}
