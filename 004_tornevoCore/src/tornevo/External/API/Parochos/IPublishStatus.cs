/*
 * Internal contracts exposing a B2GPublishStatus, nullable as PublishStatus or required as Status.
 */
using tornevo.Core.API.mydata;

namespace tornevo.External.API.Parochos
{
    internal interface IPublishStatusA
    {
        B2GPublishStatus? PublishStatus { get; set; }
    }
    
    internal interface IPublishStatusB
    {
        B2GPublishStatus Status { get; set; }
    }

   
}
