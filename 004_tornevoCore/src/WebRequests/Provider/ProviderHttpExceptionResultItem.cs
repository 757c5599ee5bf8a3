/*
 * Result item for a failed provider HTTP call that carries an exception, taken from the
 * constructor argument or, if none is given, from the wrapped item when that item already holds
 * one.
 */
using tornevo.Core.API;
using System;

namespace tornevo.Core.WebRequests.Provider
{
    public class ProviderHttpExceptionResultItem : ProviderHttpResultItem, IExceptionItem, IProviderResultItem
    {
        public ProviderHttpExceptionResultItem(IHttpExceptionItem ri, Exception exc = null) : base(ri)
        {
            if (exc == null && ri is IExceptionItem eri)
                exc = eri.Exception;

            if (exc != null)
                this.SetException(exc);
        }

        #region IHttpExceptionItem
        public Exception Exception { get; set; }

        public void SetException(Exception e, string message = null) => tornevo.Core.API.ResultRequestExceptionItem.SetException(this, e, message);


        #endregion
    }
}
