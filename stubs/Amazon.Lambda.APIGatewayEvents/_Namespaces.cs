namespace Amazon.Lambda.APIGatewayEvents { internal static class __NsMarker { } }
