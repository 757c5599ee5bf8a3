// The core's global usings (they stood in 004 ORM/Model/ItemCategory.cs). In a file of their own they
// depend on no type, so a file dropped from the build does not take them away from every other file.
// The static import of tornevo.Core.PersistentData.ObjectLists stays in ItemCategory.cs (it needs that class).
global using tornevo.Core.PersistentData;
global using tornevo.Core.ORM;
global using System;
global using System.Collections.Specialized;
global using System.Collections;
global using System.Diagnostics.CodeAnalysis;
global using Newtonsoft.Json;
global using Newtonsoft.Json.Converters;
global using Newtonsoft.Json.Linq;
global using System.Linq.Expressions;
global using System.Collections.Generic;
global using System.Text.RegularExpressions;
global using System.Runtime.Serialization;
global using System.ServiceModel;
global using System.Data;
global using System.Xml;
global using System.Text;
global using tornevo.Core;
global using tornevo.Core.ORM.Model;
global using tornevo.Core.ORM.Model.myDATA;
global using tornevo.Core.API;
