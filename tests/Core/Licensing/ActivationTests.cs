/*
 * Checks licensing on an unactivated computer. InitApi must finish and set the auth keys, no valid
 * key is found locally or by the internet check, and Deactivate returns 0 after showing one error.
 * The shared output and keys are restored afterwards.
 */
using tornevo.Core;
using Xunit;
using UserRegInfo = tornevo.Core.Registration.UserRegInfo;

namespace Core.Tests.Licensing;

[Collection("AnsiConsole")]
public class ActivationTests
{
    [Fact] // C55: the program's licence start (InitApi) loads the licence library; this computer is not activated, so no valid key and deactivation is refused
    public void InitApi_NotActivated_NoValidKey_DeactivateRefused()
    {
        var saved = (Configuration.Out, Configuration.AuthKeys);
        var output = new ScriptedOut();
        Configuration.Out = output;
        try
        {
            Assert.True(Program.InitApi().Finished);
            Assert.NotNull(Configuration.AuthKeys);
            Assert.False(UserRegInfo.IsActivated());
            // Cleared first, so a result cached by an earlier test cannot decide
            // ValidKeyInstalled.
            UserRegInfo.CleanValidKeyInstalledCache();
            Assert.Equal(UserRegInfo.ValidKeyInstalledEnum.No, UserRegInfo.ValidKeyInstalled);
            Assert.False((bool)tornevo.Core.Registration.Internet.CheckKeyInternet(UserRegInfo.IsActivated()).ActionResult);

            Assert.Equal(0, Program.Deactivate());
            Assert.Equal(DialogType.Error, Assert.Single(output.Shown).type);
        }
        finally { (Configuration.Out, Configuration.AuthKeys) = saved; UserRegInfo.CleanValidKeyInstalledCache(); }
    }
}
