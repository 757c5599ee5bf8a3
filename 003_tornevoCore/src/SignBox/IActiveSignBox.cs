namespace tornevo.Core.SignBox;

/// <summary>
/// The device that is active now, as ISignBox (SignBox.2.cs) extends it: its clock.
/// </summary>
public interface IActiveSignBox
{
    System.DateTime GetTime();
}
