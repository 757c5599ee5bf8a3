/*
 * Event-id header name and action type, with their wire strings held in attributes.
 */
using System.ComponentModel;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API.External.POS.Viva;

public enum VivaHeaderKey
{
    [Description("X-viva-eventid")]
    X_Viva_EventId
}

public enum VivaActionType
{
    [Common("aade-fim-control")]
    aade_fim_control = 1
}
