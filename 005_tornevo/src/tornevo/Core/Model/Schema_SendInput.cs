/*
 * Declares the SendInput signing schema at version 1; its FullName, "SendInput:1", identifies it
 * in signature detail headers.
 */
using System;
using System.Text.Json.Serialization;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Encoders;

namespace tornevo.Core.Model
{
    public class Schema_SendInput : SignMessageSchema
    {

        public Schema_SendInput() 
        {
            this.Version = 1;
            this.Name = "SendInput";
        }
    }
}
