using System;
using System.Collections.Generic;
using Launcher.Dravorio;
using Launcher.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Launcher.Tests
{
    /// <summary>
    /// Payload of the test command: FailCode 0 succeeds, any other code fails with Message.
    /// </summary>
    public struct Job
    {
        public uint FailCode;
        public string Message;
        public bool Handled;
    }

    public struct NeverRegistered
    {
    }

    public class Factory<T> : IFactory<ICommand> where T : ICommand, new()
    {
        public ICommand Create()
        {
            return new T();
        }
    }

    public class JobCommand : LocalCommand<Job>
    {
        public static readonly List<string> Log = new List<string>();
        public static bool Refuse;
        private Job _job;

        protected override bool HandleCheck()
        {
            return !Refuse;
        }

        protected override bool HandleInit(ref Job data)
        {
            _job = data;
            return true;
        }

        protected override void HandleExecute()
        {
            Log.Add("execute");
            if (_job.FailCode != 0)
            {
                Fail(_job.FailCode, _job.Message);
            }
        }

        protected override bool HandleFail(uint code, string message)
        {
            Log.Add($"fail {code} {message}");
            return _job.Handled || base.HandleFail(code, message);
        }

        protected override void HandleSuccess()
        {
            Log.Add("success");
        }
    }

    /// <summary>
    /// Takes the place of the popup window: records the message it would show.
    /// </summary>
    public class PopupCommand : LocalCommand<OpenPopupWindow>
    {
        protected override bool HandleInit(ref OpenPopupWindow data)
        {
            JobCommand.Log.Add("popup " + data.Message);
            return true;
        }

        protected override void HandleExecute()
        {
        }
    }

    public class CommanderTests
    {
        private static readonly List<string> Log = JobCommand.Log;

        private static void Init()
        {
            Commander.Init();
            Commander.RegisterCommand<Job>(new Factory<JobCommand>());
            Commander.RegisterCommand<OpenPopupWindow>(new Factory<PopupCommand>());
            Log.Clear();
            JobCommand.Refuse = false;
        }

        private static bool Run(Job job)
        {
            return Commander.Execute(job, () => Log.Add("onSuccess"), (code, message) => Log.Add($"onError {code} {message}"));
        }

        [Fact]
        public void SucceedingCommand_ReturnsTrue_AndRunsHandleSuccessThenOnSuccess()
        {
            Init();

            Assert.True(Run(new Job()));
            Assert.Equal(new[] { "execute", "success", "onSuccess" }, Log);
        }

        [Theory]
        [InlineData(true, new[] { "execute", "fail 7 boom", "onError 7 boom" })]
        [InlineData(false, new[] { "execute", "fail 7 boom", "popup boom", "onError 7 boom" })]
        public void FailingCommand_ReturnsFalse_AndOnlyUnhandledFailOpensPopup(bool handled, string[] expected)
        {
            Init();

            Assert.False(Run(new Job { FailCode = 7, Message = "boom", Handled = handled }));
            Assert.Equal(expected, Log);
        }

        [Fact]
        public void RefusedCheck_SkipsExecute_AndCallsNoCallback()
        {
            Init();
            JobCommand.Refuse = true;

            Assert.False(Run(new Job()));
            Assert.Empty(Log);
        }

        [Fact]
        public void UnregisteredPayload_Throws()
        {
            Init();

            Assert.Throws<InvalidOperationException>(() => Commander.Execute<NeverRegistered>());
        }
    }
}
