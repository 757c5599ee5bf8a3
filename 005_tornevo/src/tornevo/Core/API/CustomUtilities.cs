namespace tornevo.Core.API
{
    using tornevo.Core.API.Model.Cicero;
    using tornevo.Core.API.Model.Cicero.CicerevAPI.SessionStatus;
    using tornevo.Core.API.Model.Cicero.CriticalData;
    using tornevo.Core.API.Navision;
    using tornevo.Core.API.Utils;
    using tornevo.Core.REST;
    using Newtonsoft.Json;
    using System.Dynamic;
    using System.Net.Http;
    using System.Text.Json;
    using ISerializable = Model.ISerializable;
}
