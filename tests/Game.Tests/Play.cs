/*
 * Runs the launcher as a separate dotnet process against a temporary data folder owned by one Play
 * instance. Successive Run or Type calls therefore continue from the save the previous one left.
 * Commands go in either as a script file argument or typed on standard input. Stdout comes back as
 * the shown text and stderr is kept in Log. Save and Edit read and rewrite the AppData entry of
 * playerprefs.json between runs, so a run must have written that file first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Game.Tests
{
    /// <summary>Runs the start (the launcher) on typed commands against a save folder of its own.</summary>
    public sealed class Play
    {
        /// <summary>
        /// Unique per instance and shared by all its runs; nothing here deletes it.
        /// </summary>
        public readonly string Data = Path.Combine(Path.GetTempPath(), "tankgame-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Stderr of the latest run.
        /// </summary>
        public string Log = "";

        /// <summary>Commands separated by "; ", as a script file.</summary>
        public string Run(string script, string lang = "zh_CN.UTF-8")
        {
            Directory.CreateDirectory(Data);
            string file = Path.Combine(Data, "script.txt");
            // The launcher reads one command per line.
            File.WriteAllText(file, script.Replace("; ", "\n"));
            return Start(lang, null, file);
        }

        /// <summary>
        /// Commands typed one by one on standard input; "sleep S" waits until the start has taken
        /// every command typed so far, then S real seconds, before the next.
        /// </summary>
        public string Type(params string[] lines)
        {
            Directory.CreateDirectory(Data);
            return Start("zh_CN.UTF-8", lines, null);
        }

        string Start(string lang, string[] typed, string file)
        {
            ProcessStartInfo p = new ProcessStartInfo("dotnet")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = typed != null,
                WorkingDirectory = Data,
            };
            p.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "launcher.dll"));
            p.ArgumentList.Add("--data");
            p.ArgumentList.Add(Data);
            if (file != null) p.ArgumentList.Add(file);
            // LANG sets the locale the game formats numbers in, which the fr_FR test depends on.
            p.Environment["LANG"] = lang;
            using (Process proc = Process.Start(p))
            {
                // Stderr is drained asynchronously so a full error pipe cannot stall the process
                // while stdout is read.
                System.Threading.Tasks.Task<string> err = proc.StandardError.ReadToEndAsync();
                System.Text.StringBuilder output = new System.Text.StringBuilder();
                if (typed != null)
                {
                    foreach (string line in typed)
                    {
                        if (!line.StartsWith("sleep ")) { proc.StandardInput.WriteLine(line); continue; }
                        // show App prints a line "App"; reading stdout up to it proves every
                        // earlier command was taken, and the lines before it are kept as output.
                        proc.StandardInput.WriteLine("show App");
                        proc.StandardInput.Flush();
                        string echo;
                        while ((echo = proc.StandardOutput.ReadLine()) != null && echo != "App") output.AppendLine(echo);
                        System.Threading.Thread.Sleep((int)(double.Parse(line.Substring(6)) * 1000));
                    }
                    // Closing stdin ends the command stream so the launcher can exit.
                    proc.StandardInput.Close();
                }
                output.Append(proc.StandardOutput.ReadToEnd());
                proc.WaitForExit();
                // Read after exit, so Log covers the whole run.
                Log = err.Result;
                return output.ToString();
            }
        }

        /// <summary>The saved AppData (PlayerPrefs "AppData").</summary>
        public JObject Save
        {
            get
            {
                JObject prefs = JObject.Parse(File.ReadAllText(Path.Combine(Data, "playerprefs.json")));
                // AppData is itself a JSON string inside the prefs object, hence the second parse.
                return JObject.Parse((string)prefs["AppData"]);
            }
        }

        public void Edit(Action<JObject> change)
        {
            string path = Path.Combine(Data, "playerprefs.json");
            JObject prefs = JObject.Parse(File.ReadAllText(path));
            JObject app = JObject.Parse((string)prefs["AppData"]);
            change(app);
            // Written back compact as a string, the form Save reads.
            prefs["AppData"] = app.ToString(Newtonsoft.Json.Formatting.None);
            File.WriteAllText(path, prefs.ToString());
        }
    }
}
