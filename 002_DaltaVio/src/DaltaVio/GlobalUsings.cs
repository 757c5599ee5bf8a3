// The screens name two of the core's namespaces by their last part: PersistentData.ObjectLists and myDATA.*.
global using PersistentData = tornevo.Core.PersistentData;
global using myDATA = tornevo.Core.ORM.Model.myDATA;
// ToTextLines() on any list (the core's System.ArrayExtensions), used by messages and logs throughout.
global using System.ArrayExtensions;
