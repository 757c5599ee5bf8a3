/*
 * Runs the two-step upload flow on one small file and checks that preparing the files finishes
 * while the upload step stops with the registration error, which is also shown to the user. The
 * test swaps the temp folder and the output for its own and restores them afterwards. It waits on
 * the flow's finish event, because the flow reports its end through events rather than a return
 * value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Admin;
using tornevo.Core.ORM.Model;
using Xunit;

namespace Core.Tests.Backup;

[Collection("AnsiConsole")]
public class UploadFilesFlowTests
{
    [Fact] // C54: the upload flow as the invoice save starts it: files prepared, the upload refused behind the registration check
    public void UploadFilesFlow_PreparesThenStopsWithoutARegisteredKey()
    {
        ProgramSetup.Console();
        var (savedTemp, savedOut) = (Configuration.app_temp_dir, Configuration.Out);
        var root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "uplflow_" + Guid.NewGuid().ToString("N"))).FullName;
        Configuration.app_temp_dir = Directory.CreateDirectory(Path.Combine(root, "Temp")).FullName;
        // The error is compared with a resource string, so a resource manager is needed; one that
        // is already set is kept.
        Configuration.external_resource ??= tornevo.Core.API.Resource1.ResourceManager;
        var @out = new ScriptedOut();
        Configuration.Out = @out;
        try
        {
            File.WriteAllText(Path.Combine(root, "a.pdf"), "A");
            var upload = new FilesToUpload { EntityNameAsPrefix = "inv-A1", ZipEachFileBeforeUpload = true, Files = new[] { new FilesInfo(Path.Combine(root, "a.pdf")) } };
            var flow = new FlowProcess<IFilesToUpload> { FlowSteps = UploadFiles.FlowSteps };
            var (steps, done) = (new List<(FlowStepsEnum, bool)>(), new ManualResetEventSlim());
            Result result = null;
            // Each finished step is recorded with its Finished flag, so the expected list shows
            // that the upload step was reached and failed rather than skipped.
            flow.StepFinish += (o, a) => steps.Add((a.Step.FlowStepEnum, a.Result.Finished));
            flow.FlowFinish += (o, a) => { result = a.Result; done.Set(); };

            flow.Start(new FlowResult<IFilesToUpload> { Object = upload });

            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(new[] { (FlowStepsEnum.STEP_FLOWMICRO_UPLOADFILES_PREPAREFILES, true), (FlowStepsEnum.STEP_FLOWMICRO_UPLOADFILES_UPLOAD, false) }, steps);
            Assert.Equal(tornevo.Core.API.Resource1.Support_RegistrationInfoIsNotAvailable, result.GetFirstError.Message);
            Assert.Contains(@out.Shown, s => s.text.Contains(result.GetFirstError.Message)); // the user is told
        }
        finally { Configuration.app_temp_dir = savedTemp; Configuration.Out = savedOut; Directory.Delete(root, true); }
    }
}
