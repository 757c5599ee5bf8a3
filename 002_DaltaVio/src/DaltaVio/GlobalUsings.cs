// The screens name two of the core's namespaces by their last part: PersistentData.ObjectLists and myDATA.*.
global using PersistentData = tornevo.Core.PersistentData;
global using myDATA = tornevo.Core.ORM.Model.myDATA;
