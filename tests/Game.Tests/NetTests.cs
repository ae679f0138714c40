/*
 * Drives the game's HTTP client and SDK dialog, stepping the engine by hand with Engine.Step or
 * running sessions through Play. The HTTP test runs an HttpListener on a background task. That
 * listener answers exactly three posts in order and records each request body. The test then sends
 * once more after the listener is closed, to see the connection failure. The SDK tests boot the
 * game either through Play or through LauncherScene.Boot. They then check the stderr log, the
 * captured Debug output and the shown text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using IXTADOR.KTAdSdk;
using Net;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Net.HTTP.Send against a listener on 127.0.0.1 (J37), and SDKDlg on the status bar (J38).</summary>
    [Collection("engine")]
    public class NetTests
    {
        /// <summary>
        /// Asks the OS for a free loopback port by binding port 0, then releases it so HttpListener
        /// can take the same number.
        /// </summary>
        static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Polls done, stepping the engine once and sleeping 5 ms per round so queued network
        /// callbacks get delivered; after 10 seconds it returns silently and leaves the following
        /// assertions to fail.
        /// </summary>
        static void Until(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Engine.Step();
                System.Threading.Thread.Sleep(5);
            }
        }

        [Fact]
        public void SendPostsRpcAndMsgsAndHandsBackTheReplysMsgsOrTheError()
        {
            Engine.Reset();
            HTTP http = new GameObject("HTTP").AddComponent<HTTP>();
            int port = FreePort();
            List<JObject> posted = new List<JObject>();
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                string[] replies =
                {
                    "{\"msgs\":{\"id\":\"p-7\"}}",
                    "{\"msgs\":{\"rankInfos\":[{\"rankIndex\":1,\"id\":\"p-7\",\"nickName\":\"Ann\",\"avatarUrl\":\"a\",\"score\":\"90\"}],\"selfRankIndex\":1}}",
                    null,
                };
                // Answers the replies in order, one request each, then ends; a null reply becomes
                // status 500 with body "{}", which the third Send must never hand to its callback.
                Task serving = Task.Run(() =>
                {
                    foreach (string reply in replies)
                    {
                        HttpListenerContext c = server.GetContext();
                        // Locked because this runs on a pool thread while the test thread later
                        // reads the list.
                        lock (posted) posted.Add(JObject.Parse(new StreamReader(c.Request.InputStream).ReadToEnd()));
                        c.Response.StatusCode = reply == null ? 500 : 200;
                        byte[] body = Encoding.UTF8.GetBytes(reply ?? "{}");
                        c.Response.OutputStream.Write(body, 0, body.Length);
                        c.Response.Close();
                    }
                });
                http.url = "http://127.0.0.1:" + port + "/";

                LoginResponse login = null;
                http.Send<LoginResponse>(RPC.Login, new LoginRequest { id = "p-7", nickName = "Ann" }, r => login = r);
                Until(() => login != null);
                Assert.Equal("p-7", login.id);
                Assert.Null(login.error);

                RankResponse rank = null;
                http.Send<RankResponse>(RPC.GetRank, new RankRequest { id = "p-7" }, r => rank = r);
                Until(() => rank != null);
                Assert.Equal(1, rank.selfRankIndex);
                Assert.Equal("Ann", rank.rankInfos[0].nickName);

                bool called = false;
                http.Send<RankResponse>(RPC.GetRank, new RankRequest { id = "p-7" }, r => called = true);
                // The 500 case has no callback to wait for, so the test waits for the server task
                // to finish and then steps 30 more frames before checking nothing was called.
                Until(() => serving.IsCompleted);
                Engine.Step(30);
                Assert.False(called);

                // Each posted body carries the RPC number under "rpc" and the request object under
                // "msgs".
                Assert.Equal(3, posted.Count);
                Assert.Equal((int)RPC.Login, (int)posted[0]["rpc"]);
                Assert.Equal("Ann", (string)posted[0]["msgs"]["nickName"]);
                Assert.Equal((int)RPC.GetRank, (int)posted[1]["rpc"]);
                Assert.Equal("p-7", (string)posted[1]["msgs"]["id"]);
            }

            // Past the using block the listener is closed, so this Send cannot connect and the
            // callback receives a response with error set and its data fields null.
            LoginResponse failed = null;
            http.Send<LoginResponse>(RPC.Login, new LoginRequest { id = "p-7" }, r => failed = r);
            Until(() => failed != null);
            Assert.Equal("Cannot connect to destination host", failed.error);
            Assert.Null(failed.id);
        }

        [Fact]
        public void SdkDlgOnTheStatusBarFindsItsBadgesWhenItStarts()
        {
            // The first run writes a save; the edit then sets the first achHaveNum entry to 20 so
            // the second run has a badge to show.
            Play play = new Play();
            play.Run("wait 1; focus off");
            play.Edit(app => app["achHaveNum"] = new JArray(20, 0, 0, 0, 0, 0));
            string shown = play.Run("wait 4; show StatusBarDlg/Task");
            Assert.Contains("KTAdSdk OnInit SDKDlg: True", play.Log);
            Assert.Equal("Task\n  task\n    redCircle\n", shown);
        }

        [Fact]
        public void SdkDlgEventsSendTheirIdsQuitAndReloadTheGameSceneWhereARunStarts()
        {
            StringWriter log = new StringWriter(), shown = new StringWriter();
            // Boot returns the host that takes command lines; the shown writer collects the output
            // of show commands.
            Launcher.Host host = LauncherScene.Boot(shown);
            SDKDlg dlg = UnityEngine.Object.FindObjectOfType<SDKDlg>();
            Text blink = dlg.transform.Find("task/task/redXian").GetComponent<Text>();
            Color before = blink.color;
            // One frame is enough for the redXian text to change colour, so the blink runs from
            // the start.
            Engine.Step();
            Assert.NotEqual(before, blink.color);

            // SDK statistics go through Debug output; only lines starting "SDK uMStatistics " are
            // kept, each being the event id plus any label text.
            UnityEngine.Debug.Out = log;
            foreach (ButtonType b in new[] { ButtonType.fishingSceneShow, ButtonType.mainSceneTaskBtn, ButtonType.mainSceneTanksLevel, ButtonType.peopleAdGetBtn, ButtonType.winDlgToMainScene, ButtonType.mainSceneManagerSkinHidBtn })
                host.Execute("sdk " + b);
            Assert.Equal(new[] { "2 ", "29 ", "36 ", "63 广告获得皮肤界面广告获得", "66 胜利界面下一关", "17 " },
                log.ToString().Split('\n').Where(l => l.StartsWith("SDK uMStatistics ")).Select(l => l.Substring("SDK uMStatistics ".Length)));

            // tuichu sets host.Quit, while fishingSceneOpen loads the Game scene, where tapping
            // StartBtn opens RunDlg with its CloseTeachBtn.
            host.Execute("sdk tuichu");
            Assert.True(host.Quit);
            host.Execute("sdk fishingSceneOpen");
            Assert.Equal("Game", SceneManager.GetActiveScene().name);
            foreach (string line in new[] { "wait 3", "tap StartBtn", "wait 5", "show RunDlg/CloseTeachBtn" })
                host.Execute(line);
            // shown holds only this line, so nothing earlier in the test produced show output.
            Assert.Equal("CloseTeachBtn [button]\n", shown.ToString());
        }
    }
}
