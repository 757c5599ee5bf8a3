using tornevo.Core.DataTypes;
using tornevo.Core.Model;
using tornevo.Core.DataTypes.Entities;
using Dict = tornevo.Core.Dict;
using Newtonsoft.Json.Linq;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ProviderService.NSPs.Raiffeisen.Box;


namespace tornevo.Core.API.External.FiscalBox
{
    /// <summary>
    /// Defines the execution body of a Close-Token attempt.
    /// </summary>
    public class CloseTokenRequest : TokenRequest
    {
        #region Properties
        /// <summary>
        /// Terminal transaction data attached when the token is closed.
        /// </summary>
        public string EftTransData { get; set; }
        #endregion
    }
    #region Box related status classes.
    /// <summary>
    /// Provides short ZStatus in of the meters of the Box.
    /// </summary>
    public class ZStatus { public ZStatus() { } }

    /// <summary>
    /// Provides a comprehensive report of the Box ZStatus meters.
    /// </summary>
    public class ZReport { public ZReport() { } }
    #endregion
}
