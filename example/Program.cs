// The host's part of the example: starts the stand-in game server if none answers, loads a scene, runs the frames
// in real time, passes on a player's taps read from standard input, and prints the screen to standard output.
// Commands, one a line:  tap <path> | send <path> <Method> [text] | type <path> <text> | key <KeyCode>
//                        | wait <seconds> | show | quit        (a path with spaces goes in double quotes)
// No game logic lives here.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Everything runs on the main thread except the stdin reader: commands wait in a queue, and
    /// each turn of Main's loop either executes one command or steps a frame, so frames keep
    /// running in real time while no command is pending.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Frame period, about 0.0333 s; Step paces each Host.Frame call to it.
        /// </summary>
        const double FrameSeconds = 1.0 / 30;

        /// <summary>
        /// The reader thread fills this queue and Main drains it, so it must be a concurrent queue.
        /// </summary>
        static readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        /// <summary>
        /// Set by the reader thread when stdin closes or fails; volatile so that Main's loop sees
        /// the change without a lock.
        /// </summary>
        static volatile bool inputEnded;
        static readonly Stopwatch clock = Stopwatch.StartNew();
        /// <summary>
        /// Clock time in seconds at which the next frame may run; it starts at zero, so the first
        /// frame runs at once.
        /// </summary>
        static double nextFrameAt;
        /// <summary>
        /// -1 means that no screen is owed.
        /// </summary>
        static int printAtFrame = -1;   // the frame after a level load, when its scripts have had Start
        /// <summary>
        /// Counts PrintScreen calls, so Execute can tell whether a command already printed a screen
        /// and skip printing a second one.
        /// </summary>
        static int screensPrinted;
        /// <summary>
        /// Set only when EnsureServers started the server itself, so StopServer kills just that
        /// process and never a server that was already listening.
        /// </summary>
        static Process startedServer;

        static int Main(string[] args)
        {
            // UTF-8 without a byte order mark, so the output starts with no BOM bytes.
            Console.OutputEncoding = new UTF8Encoding(false);
            // Setting the input encoding can throw IOException; the exception is ignored and the
            // default input encoding stays.
            try { Console.InputEncoding = new UTF8Encoding(false); } catch (IOException) { }

            // Runs before any level loads, and can block for up to about two minutes while a
            // server it started comes up.
            EnsureServers();

            Host.SceneLoader = Scenes.Build;
            Host.PrefabLoader = Scenes.BuildPrefab;
            Host.IsPrefabOnly = Scenes.IsPrefabOnly;
            Host.Levels.AddRange(Scenes.Map.Keys);
            // Each level load schedules a screen one frame later; Main then steps frames, reading
            // no commands, until Step prints it.
            Host.LevelLoaded += name => printAtFrame = Time.frameCount + 1;

            // A background thread, so a ReadLine that is still blocked does not keep the process
            // alive after Main returns.
            var reader = new Thread(ReadInput) { IsBackground = true, Name = "stdin" };
            reader.Start();

            // The first command-line argument names the level; with no argument, "Start" loads.
            Host.LoadLevelNow(args.Length > 0 ? args[0] : "Start");
            try
            {
                // Each turn follows a fixed order: a pending screen print first, then one queued
                // command, then exit once input has ended and the queue is empty, otherwise one
                // idle frame.
                while (!Host.QuitRequested)
                {
                    if (printAtFrame >= 0) Step(1);   // a loaded level shows before the next command
                    else if (lines.TryDequeue(out string line))
                    {
                        // A failing command is reported on stdout and logged, and the loop goes on
                        // with the next line.
                        try { Execute(line); }
                        catch (Exception e) { Say("command failed: " + e.Message); UnityEngine.Debug.LogException(e); }
                    }
                    else if (inputEnded && lines.IsEmpty) { Application.Quit(); break; }
                    else Step(1);
                }
            }
            finally
            {
                // Runs on quit, on end of input and on an exception alike, so a server started
                // here is always stopped.
                Host.Shutdown();
                StopServer();
            }
            return 0;
        }

        /// <summary>
        /// Runs on the reader thread and queues each line as it is read; a null from ReadLine marks
        /// the end of input.
        /// </summary>
        static void ReadInput()
        {
            try
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) lines.Enqueue(line);
            }
            catch (IOException) { }
            // Set only after the last line is queued, so Main never sees the flag while lines are
            // still to come.
            inputEnded = true;
        }

        // ---- frames ------------------------------------------------------------------------------
        /// <summary>Runs frames at 30 a second; prints the screen in the frame after a level load.</summary>
        static void Step(int frames)
        {
            // Stops early if a frame requests quit.
            for (int i = 0; i < frames && !Host.QuitRequested; i++)
            {
                // Sleeps until the scheduled time; a negative wait means the loop is behind, and
                // the frame runs at once.
                double wait = nextFrameAt - clock.Elapsed.TotalSeconds;
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
                // Taking the max with the current time restarts the schedule after a slow frame
                // instead of running a burst to catch up: a frame due at 1.000 s that runs at
                // 1.200 s sets the next to max(1.033, 1.200) = 1.200, after which frames are 1/30
                // s apart again.
                nextFrameAt = Math.Max(nextFrameAt + FrameSeconds, clock.Elapsed.TotalSeconds);
                Host.Frame();
                // Checked after Host.Frame, so the screen shows the frame after the load; setting
                // -1 before printing ends the waiting loops in Main and Execute.
                if (printAtFrame >= 0 && Time.frameCount >= printAtFrame)
                {
                    printAtFrame = -1;
                    PrintScreen();
                }
            }
        }

        /// <summary>
        /// The do-while runs at least one frame, even for wait 0 or a negative number.
        /// </summary>
        static void StepFor(double seconds)
        {
            double end = clock.Elapsed.TotalSeconds + seconds;
            do Step(1); while (clock.Elapsed.TotalSeconds < end && !Host.QuitRequested);
        }

        // ---- commands ----------------------------------------------------------------------------
        static void Execute(string line)
        {
            // starts holds each word's character offset in line, which Rest uses to take the raw
            // remainder.
            List<string> words = Split(line, out List<int> starts);
            // A blank line is skipped without an echo.
            if (words.Count == 0) return;
            // Echoes the command, so the output reads as a transcript of commands and screens.
            Console.WriteLine("> " + line.Trim());
            string cmd = words[0].ToLowerInvariant();
            // Rest takes the raw text from word "from" to the end, keeping inner blanks; only
            // outer blanks and double quotes are cut, so with type Form/Name "Ann Lee" the text is
            // Ann Lee.
            string Rest(int from) { return from < words.Count ? line.Substring(starts[from]).Trim().Trim('"') : ""; }
            // Recorded so that the end of Execute prints a screen only when the command has not
            // already printed one.
            int before = screensPrinted;

            switch (cmd)
            {
                case "tap":
                {
                    // With more than two words, the path is everything after tap, so an unquoted
                    // path with blanks still works: tap Panel/OK Button looks up Panel/OK Button.
                    GameObject go = Target(words.Count > 2 ? Rest(1) : Arg(words, 1));
                    if (go != null && !UICamera.Tap(go)) Say("tap ignored: " + Host.PathOf(go) + " is inactive or disabled");
                    // Every input command runs one frame, so its effects happen before the closing
                    // screen print.
                    Step(1);
                    break;
                }
                case "send":
                {
                    GameObject go = Target(Arg(words, 1));
                    string method = Arg(words, 2);
                    // SendMessage with DontRequireReceiver would pass a missing method silently,
                    // so HasMethod is checked first. The argument is the text after the method, or
                    // the object itself when there is no text.
                    if (go != null && method != null)
                    {
                        if (!go.activeInHierarchy) Say("send ignored: " + Host.PathOf(go) + " is inactive");
                        else if (!HasMethod(go, method)) Say("no receiver for " + method + " on " + Host.PathOf(go));
                        else go.SendMessage(method, words.Count > 3 ? (object)Rest(3) : go, SendMessageOptions.DontRequireReceiver);
                    }
                    else if (method == null) Say("usage: send <path> <Method> [text]");
                    Step(1);
                    break;
                }
                case "type":
                {
                    GameObject go = Target(Arg(words, 1));
                    if (go != null)
                    {
                        // Rest keeps blanks, so type Form/Name Ann Lee sets the value Ann Lee;
                        // with no text, the value becomes the empty string.
                        string text = Rest(2);
                        // Only the first UIInput is set, and a UIPopupList is used only when the
                        // object has no UIInput.
                        UIInput[] inputs = go.GetComponents<UIInput>();
                        UIPopupList[] lists = go.GetComponents<UIPopupList>();
                        if (inputs.Length > 0) inputs[0].value = text;
                        else if (lists.Length > 0) lists[0].value = text;
                        else Say("no input on " + Host.PathOf(go));
                    }
                    Step(1);
                    break;
                }
                case "key":
                    // The key name is matched ignoring case, so key return gives KeyCode.Return; a
                    // number such as key 13 also parses. A missing word becomes "", which fails
                    // and reports an unknown key; a press is followed by two frames.
                    if (Enum.TryParse(Arg(words, 1) ?? "", true, out KeyCode key)) { Host.PressKey(key); Step(2); }
                    else Say("unknown key: " + Arg(words, 1));
                    break;
                case "wait":
                    // Invariant culture, so 0.5 reads with a dot under any locale; a missing
                    // argument fails the parse and prints the usage.
                    if (double.TryParse(Arg(words, 1), NumberStyles.Float, CultureInfo.InvariantCulture, out double s)) StepFor(s);
                    else Say("usage: wait <seconds>");
                    break;
                // show, quit and unknown commands return at once, with no frame and no trailing
                // screen print.
                case "show":
                    PrintScreen();
                    return;
                case "quit":
                    Application.Quit();
                    return;
                default:
                    Say("unknown command: " + cmd + " (tap, send, type, key, wait, show, quit)");
                    return;
            }
            // A level load prints its own screen once its scripts have started.
            while (printAtFrame >= 0 && !Host.QuitRequested) Step(1);
            // A command that printed nothing prints a screen here; the loop above first waits out
            // any level load, so that the load's screen is the one shown.
            if (screensPrinted == before && !Host.QuitRequested) PrintScreen();
        }

        /// <summary>
        /// Null for a missing word, which the callers treat as a usage error.
        /// </summary>
        static string Arg(List<string> words, int i) { return i < words.Count ? words[i] : null; }

        /// <summary>
        /// Reports on stdout and returns null for an empty path or no match; callers then skip the
        /// action but still step a frame.
        /// </summary>
        static GameObject Target(string path)
        {
            if (string.IsNullOrEmpty(path)) { Say("missing object path"); return null; }
            GameObject go = Host.Find(path);
            if (go == null) Say("no such object: " + path);
            return go;
        }

        /// <summary>
        /// Walks each MonoBehaviour's class chain below MonoBehaviour itself and looks for an
        /// instance method of that name with zero or one parameter; methods declared on
        /// MonoBehaviour or its bases are not counted.
        /// </summary>
        static bool HasMethod(GameObject go, string method)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    if (t.GetMethods(all | BindingFlags.DeclaredOnly).Any(m => m.Name == method && m.GetParameters().Length <= 1)) return true;
            return false;
        }

        /// <summary>Words split on blanks; double quotes keep blanks inside a word.</summary>
        static List<string> Split(string line, out List<int> starts)
        {
            var words = new List<string>();
            starts = new List<int>();
            int i = 0;
            while (i < line.Length)
            {
                while (i < line.Length && char.IsWhiteSpace(line[i])) i++;
                if (i >= line.Length) break;
                // For a quoted word the recorded start is the opening quote, which Rest's
                // Trim('"') then drops.
                starts.Add(i);
                var sb = new StringBuilder();
                if (line[i] == '"')
                {
                    i++;
                    while (i < line.Length && line[i] != '"') sb.Append(line[i++]);
                    // Skips the closing quote. An unclosed quote takes the rest of the line, and a
                    // closing quote ends the word even without a blank, so "a b"c gives the words
                    // a b and c.
                    i++;
                }
                else while (i < line.Length && !char.IsWhiteSpace(line[i])) sb.Append(line[i++]);
                words.Add(sb.ToString());
            }
            return words;
        }

        // ---- the screen --------------------------------------------------------------------------
        /// <summary>Scene name, open dialogs (active objects named *Dialog*/*dialog*), active labels, inputs, toggles, popups
        /// and sprites with their paths, the cards, the tagged marks (ready, trust ...) and the buttons.</summary>
        static void PrintScreen()
        {
            // Counted here, in the one method that prints screens; Execute compares this count
            // against its value from before the command.
            screensPrinted++;
            var sb = new StringBuilder();
            sb.Append("=== scene: ").Append(Application.loadedLevelName).Append(" ===\n");
            // One list is reused by every section below, so all sections walk the same objects in
            // the same order.
            List<GameObject> all = Host.AllObjects(false);
            // Labels that belong to an input are left out of the label lines, because the input
            // line already shows the value.
            var inputLabels = new HashSet<UILabel>();
            foreach (GameObject g in all)
                foreach (UIInput input in g.GetComponents<UIInput>())
                    if (input.label != null) inputLabels.Add(input.label);
            foreach (GameObject g in all)
            {
                // Only the outermost of nested dialogs is listed.
                if (IsDialog(g) && (g.transform.parent == null || !Ancestors(g).Any(IsDialog)))
                    sb.Append("dialog: ").Append(Host.PathOf(g)).Append('\n');
            }
            foreach (GameObject g in all)
            {
                foreach (UILabel label in g.GetComponents<UILabel>())
                    if (label.enabled && !inputLabels.Contains(label))
                        sb.Append("label: ").Append(Host.PathOf(g)).Append(" = ").Append(Quote(label.text)).Append('\n');
                // Inputs and popups are listed even when disabled, and a disabled input is marked
                // (locked); labels, toggles and sprites appear only when enabled.
                foreach (UIInput input in g.GetComponents<UIInput>())
                    sb.Append("input: ").Append(Host.PathOf(g)).Append(" = ").Append(Quote(input.value)).Append(input.enabled ? "\n" : " (locked)\n");
                foreach (UIToggle toggle in g.GetComponents<UIToggle>())
                    if (toggle.enabled)
                        sb.Append("toggle: ").Append(Host.PathOf(g)).Append(" = ").Append(toggle.value ? "on" : "off").Append('\n');
                foreach (UIPopupList list in g.GetComponents<UIPopupList>())
                    sb.Append("popup: ").Append(Host.PathOf(g)).Append(" = ").Append(Quote(list.value)).Append(" of ").Append(string.Join(", ", list.items)).Append('\n');
                foreach (UISprite sprite in g.GetComponents<UISprite>())
                    if (sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
                        sb.Append("sprite: ").Append(Host.PathOf(g)).Append(" = ").Append(Quote(sprite.spriteName)).Append('\n');
            }
            // the cards (objects tagged "poker") by rows of one height and size, left to right, a wide gap parting two
            // rows; a name that more active objects share takes "#n", the n-th of them, as tap takes it
            var named = new Dictionary<string, List<GameObject>>();
            // Every listed object is indexed by name, cards or not: if a label named 5 comes
            // before two cards named 5, the cards print as 5#2 and 5#3.
            foreach (GameObject g in all)
                (named.TryGetValue(g.name, out var same) ? same : named[g.name] = new List<GameObject>()).Add(g);
            string CardName(GameObject g) { return named[g.name].Count > 1 ? g.name + "#" + (named[g.name].IndexOf(g) + 1) : g.name; }
            // Rows group by rounded y and by x scale, sorted by scale and then by y; cards at y
            // 10.4 and 9.6 share a row because both round to 10.
            foreach (var row in all.Where(g => g.tag == "poker").GroupBy(g => (Math.Round(g.transform.localPosition.y), g.transform.localScale.x)).OrderBy(r => r.Key.Item2).ThenBy(r => r.Key.Item1))
            {
                List<GameObject> cards = row.OrderBy(g => g.transform.localPosition.x).ToList();
                // A row splits wherever neighbouring x values differ by more than 100, so x 0, 60,
                // 120 and 300 print as a group of three at x=0 and a group of one at x=300.
                for (int i = 0, start = 0; i < cards.Count; i++)
                    if (i == cards.Count - 1 || cards[i + 1].transform.localPosition.x - cards[i].transform.localPosition.x > 100)
                    {
                        // The size prints with at most one decimal, so 1 prints as 1 and 0.66 as
                        // 0.7; Invariant keeps dots under any locale.
                        sb.Append(FormattableString.Invariant($"cards x={Math.Round(cards[start].transform.localPosition.x)} y={row.Key.Item1} size={row.Key.Item2:0.#}: "))
                          .Append(string.Join(" ", cards.GetRange(start, i + 1 - start).Select(CardName))).Append('\n');
                        start = i + 1;
                    }
            }
            // A tagged object that has a UIButton is left to the button lines; Untagged, poker and
            // MainCamera never count as marks.
            foreach (GameObject g in all.Where(g => g.tag != "Untagged" && g.tag != "poker" && g.tag != "MainCamera" && g.GetComponents<UIButton>().Length == 0))
                sb.Append("mark: ").Append(Host.PathOf(g)).Append(" (").Append(g.tag).Append(")\n");
            foreach (GameObject g in all)
                foreach (UIButton b in g.GetComponents<UIButton>())
                    sb.Append("button: ").Append(Host.PathOf(g)).Append(b.isEnabled ? "" : " (disabled)").Append('\n');
            sb.Append("=== end ===");
            Console.WriteLine(sb.ToString());
            Console.Out.Flush();
        }

        /// <summary>
        /// Matches "dialog" anywhere in the name, ignoring case, as in LoginDialogPanel.
        /// </summary>
        static bool IsDialog(GameObject g) { return g.name.IndexOf("dialog", StringComparison.OrdinalIgnoreCase) >= 0; }
        static IEnumerable<GameObject> Ancestors(GameObject g)
        {
            for (Transform t = g.transform.parent; t != null; t = t.parent) yield return t.gameObject;
        }
        /// <summary>
        /// Backslashes are escaped first, so the escapes added after them are not doubled; carriage
        /// returns are dropped and newlines become \n, which keeps each entry on one line, and null
        /// prints as "".
        /// </summary>
        static string Quote(string s) { return "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n") + "\""; }

        /// <summary>
        /// Player messages go to stdout with "! ", while Note writes to stderr, which keeps host
        /// notes out of the screen stream.
        /// </summary>
        static void Say(string text) { Console.WriteLine("! " + text); }
        internal static void Note(string text) { Console.Error.WriteLine("[host] " + text); }

        // ---- the stand-in game server ------------------------------------------------------------
        /// <summary>HOOK: makes sure a game server answers on 127.0.0.1:ELDETO_SERVER_PORT (default 5170); if none does,
        /// starts `dotnet run --project stubs/GameServer` and waits for it. Without that project it says so and goes on.</summary>
        static void EnsureServers()
        {
            // A missing or unparsable variable falls back to 5170.
            int port = int.TryParse(Environment.GetEnvironmentVariable("ELDETO_SERVER_PORT"), out int p) ? p : 5170;
            // Something already listening means no server is started.
            if (Answers(port)) return;
            // Searched upward from the working directory first, then from the application's
            // directory.
            string project = FindUp(Path.Combine("stubs", "GameServer"));
            // A folder without a .csproj counts as missing.
            if (project == null || !Directory.GetFiles(project, "*.csproj").Any())
            {
                Note("no game server answers on 127.0.0.1:" + port + " and stubs/GameServer does not exist: going on without it");
                return;
            }
            Note("starting the stand-in game server: dotnet run --project " + project);
            // With stdin redirected, the child reads a pipe instead of the console lines that
            // ReadInput takes.
            var info = new ProcessStartInfo("dotnet", "run --project \"" + project + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            startedServer = Process.Start(info);
            startedServer.OutputDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine("[server] " + e.Data); };
            // Server output is forwarded line by line to stderr with a [server] prefix, keeping
            // stdout for screens.
            startedServer.BeginOutputReadLine();
            var waited = Stopwatch.StartNew();
            // Polls every 250 ms. After 120 s it gives up waiting but leaves the process running,
            // so StopServer still kills it at exit; if the process has exited, startedServer is
            // cleared.
            while (!Answers(port))
            {
                if (startedServer.HasExited) { Note("the game server stopped (exit code " + startedServer.ExitCode + "): going on without it"); startedServer = null; return; }
                if (waited.Elapsed.TotalSeconds > 120) { Note("the game server does not answer on port " + port + " yet: going on"); return; }
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// True only when a TCP connect to the local port completes within 500 ms; a refused
        /// connection or any other exception counts as no answer.
        /// </summary>
        static bool Answers(int port)
        {
            try
            {
                using (var c = new TcpClient())
                    return c.ConnectAsync("127.0.0.1", port).Wait(500) && c.Connected;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Checks each ancestor of the working directory, then of AppContext.BaseDirectory, and
        /// returns the first that holds the relative path; null when none does.
        /// </summary>
        static string FindUp(string relative)
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string candidate = Path.Combine(d.FullName, relative);
                    if (Directory.Exists(candidate)) return candidate;
                }
            return null;
        }

        static void StopServer()
        {
            if (startedServer == null) return;
            // Kill(true) ends the whole process tree, including the child that dotnet run starts;
            // any error while stopping is ignored.
            try { if (!startedServer.HasExited) startedServer.Kill(true); } catch (Exception) { }
        }
    }
}
