/*
 * Inherits the token flow of AuthenticationManager unchanged, adding no members.
 */
namespace tornevo.Core.API.Authentication;
public class VivaPOAuthentication : AuthenticationManager
{
    public VivaPOAuthentication()
    { }
}
