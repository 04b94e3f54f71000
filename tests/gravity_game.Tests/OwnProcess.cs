using System;
using System.Diagnostics;
using System.Reflection;
using Xunit;

/// <summary>
/// SDL lets one process open only a handful of game windows, so each test that runs the game runs
/// its body (a static method of the test class) in a process of its own: this assembly started with
/// the class and method names.
/// </summary>
public static class OwnProcess
{
    public static int Main(string[] args)
    {
        try
        {
            // The body's own exception arrives wrapped in TargetInvocationException. Its inner
            // exception is printed and the process exits with 1.
            Type.GetType(args[0]).GetMethod(args[1]).Invoke(null, null);
            return 0;
        }
        catch (TargetInvocationException e)
        {
            Console.Error.WriteLine(e.InnerException);
            return 1;
        }
    }

    public static void Run(Type testclass, string body)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet");
        start.ArgumentList.Add(typeof(OwnProcess).Assembly.Location);
        start.ArgumentList.Add(testclass.FullName);
        start.ArgumentList.Add(body);
        start.RedirectStandardError = true;
        start.RedirectStandardOutput = true;
        using (Process child = Process.Start(start))
        {
            // Standard output is read asynchronously while standard error is read to its end.
            // Reading both synchronously could block if one pipe filled.
            string output = child.StandardOutput.ReadToEndAsync().Result + child.StandardError.ReadToEnd();
            // Allows 120 s before failing.
            Assert.True(child.WaitForExit(120000), body + " did not finish");
            Assert.True(child.ExitCode == 0, output);
        }
    }
}
