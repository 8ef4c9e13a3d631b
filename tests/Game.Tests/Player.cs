using System;
using System.Diagnostics;
using System.IO;

namespace Game.Tests
{
    /// <summary>Runs the start as a player would: a script of device commands on standard input, a data folder of its own.</summary>
    public sealed class Player : IDisposable
    {
        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        public string Run(params string[] commands)
        {
            var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Start.dll") + "\"")
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
                WorkingDirectory = AppContext.BaseDirectory,
            };
            psi.Environment["PERSISTENT_DATA_PATH"] = DataPath;
            using var p = Process.Start(psi);
            var stderr = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(string.Join("\n", commands) + "\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException(output); }
            ExitCode = p.ExitCode;
            return output + stderr.Result;
        }

        public int ExitCode { get; private set; }

        public void Dispose() { if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true); }
    }
}

namespace Game.Tests
{
    /// <summary>Tests that use the engine in this process share its static state, so they run one at a time.</summary>
    [Xunit.CollectionDefinition("engine")]
    public class EngineCollection { }
}
