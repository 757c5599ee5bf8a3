/*
 * Exposes a typed API result whose Errors, Items and Warnings only forward to the base Result, so
 * the base storage stays the single source of these values. Errors alone carries the
 * ModelAttributesAPINo attribute on its override.
 */
using System.Collections.ObjectModel;
using tornevo.Core.API;
using tornevo.Core.DataTypes.Entities.Interfaces;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.WebRequests.Provider {
    /// <inheritdoc cref="IAPI_ResponseResult"/>
    public class ProviderResponseResult<TContent> : tornevo.Core.API.Result<TContent>, IAPI_ResponseResult<TContent> where TContent : class {
        /// <inheritdoc/>
        [ModelAttributesAPINo]
        public override ResultItem[] Errors {
            get => base.Errors; set => base.Errors = value;
        }
        /// <inheritdoc/>
        public override ObservableCollection<ResultItem> Items {
            get => base.Items; set => base.Items = value;
        }
        /// <inheritdoc/>
        public override ResultItem[] Warnings {
            get => base.Warnings; set => base.Warnings = value;
        }

    }
}
