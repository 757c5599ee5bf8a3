namespace tornevo.Core.API
{
    using tornevo.Core.API.Utils;
    using Newtonsoft.Json;
    using System.Dynamic;
    using System.Net.Http;
    using System.Text.Json;
}
