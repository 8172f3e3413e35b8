using System;

namespace LiveUpdate.Tests
{
    /// <summary>
    /// Runs the tests, then leaves through Environment.Exit: a plain return from Main lets Mono's
    /// shutdown abort its timer thread, which now and then crashes the process after the run.
    /// </summary>
    static class EntryPoint
    {
        static int Main(string[] args)
        {
            int result = Xunit.Runner.InProc.SystemConsole.ConsoleRunner.Run(args).GetAwaiter().GetResult();
            Environment.Exit(result);
            return result;
        }
    }
}
