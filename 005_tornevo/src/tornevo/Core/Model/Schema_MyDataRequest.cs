/*
 * Declares the MyDataRequest signing schema at version 1, so its FullName, which is matched
 * against signature headers, is "MyDataRequest:1".
 */
using System;
using System.Text.Json.Serialization;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Encoders;

namespace tornevo.Core.Model
{
    public class Schema_MyDataRequest : SignMessageSchema
    {

        public Schema_MyDataRequest() 
        {
            this.Version = 1;
            this.Name = "MyDataRequest";
        }
    }
}
