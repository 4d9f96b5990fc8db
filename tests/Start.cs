using System.Diagnostics;
using Xunit;

// Runs the built start as a process: the save as its arguments, the commands on standard input.
public static class Start
{
    public static string Run(string[] save, params string[] commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        info.ArgumentList.Add(typeof(Scene).Assembly.Location);
        save.ToList().ForEach(info.ArgumentList.Add);
        using Process process = Process.Start(info);
        process.StandardInput.Write(string.Join("\n", commands) + "\n");
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    // Each line, whole, after the one before it.
    public static void Seen(string output, params string[] lines)
    {
        int at = 0;
        foreach (string line in lines)
        {
            at = output.IndexOf(line + "\n", at, StringComparison.Ordinal);
            Assert.True(at >= 0, "not seen in order: " + line + "\n" + output);
        }
    }
}
