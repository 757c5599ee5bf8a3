namespace tornevo.Core.ORM.Model.myDATA;

/// <summary>
/// Same provider setup as WelnevexAttribute, but EnabledForUsers hides it from users.
/// </summary>
public class ProviderServiceAttribute : WelnevexAttribute
{
	public override bool EnabledForUsers => false;
}
