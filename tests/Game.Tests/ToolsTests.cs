using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Resources;
using AwesomeCharts;
using StandInServer;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job E2: the chart data (the stats chart is in job C11's test); the error reporter's queue (E3).</summary>
    public class ToolsTests : GameTest
    {
        [Fact]
        public void ErrorReporterRunsQueuedEventsOneAtATimeInOrder()
        {
            // The reporter's singleton is used only after the intro scene is active.
            Assert.True(WaitFor(() => InScene(SCENE.INTRO)));
            List<string> order = new List<string>();
            // Each coroutine records its start, waits one second, then records its end; if two
            // events overlapped, "b begins" would come before "a ends".
            IEnumerator Run(string name)
            {
                order.Add(name + " begins");
                yield return new WaitForSeconds(1f);
                order.Add(name + " ends");
            }
            ErrorReporter.Instance.Enqueue(new QueuedEvent { wait = Run("a") });
            // A null entry sits between the two events; the expected order shows the queue passes
            // over it without stalling.
            ErrorReporter.Instance.Enqueue(null);
            ErrorReporter.Instance.Enqueue(new QueuedEvent { wait = Run("b") });
            // Two one-second events fit inside the five-second limit.
            Assert.True(WaitFor(() => order.Count == 4, 5f));
            Assert.Equal(new[] { "a begins", "a ends", "b begins", "b ends" }, order);
        }

        [Fact]
        public void ChartDataRanges()
        {
            // Bars at x 3, 10 and 7 with values 5, -2 and 1.
            BarData bars = new BarData(new BarDataSet("b", new List<BarEntry> { new BarEntry(3, 5), new BarEntry(10, -2), new BarEntry(7, 1) }));
            // MinY comes out 0 although one value is -2, so the bar range never falls below the
            // origin; x spans 3 to 10.
            Assert.Equal(new[] { 3f, 10f, 0f, 5f }, new[] { bars.MinX(), bars.MaxX(), bars.MinY(), bars.MaxY() });
            // The positions run from 3 to 10, giving a span of 10 - 3 = 7.
            Assert.Equal(7, bars.DataSets[0].PositionSpan());
            // An empty data set reports 0 instead of failing.
            Assert.Equal(0f, new BarData(new BarDataSet()).MaxX());

            // Line values may be negative; a lone entry keeps the origin inside the range.
            LineData line = new LineData(new LineDataSet("l", new List<LineEntry> { new LineEntry(1.5f, -4), new LineEntry(4, 2) }));
            // Unlike the bars, the line keeps its negative value of -4 as MinY.
            Assert.Equal(new[] { 1.5f, 4f, -4f, 2f }, new[] { line.MinX(), line.MaxX(), line.MinY(), line.MaxY() });
            // Positions 1.5 and 4 give 4 - 1.5 = 2.5.
            Assert.Equal(2.5f, line.DataSets[0].ValueSpan());
            LineData lone = new LineData(new LineDataSet("l", new List<LineEntry> { new LineEntry(4, 5) }));
            Assert.Equal(new[] { 0f, 4f, 0f, 5f }, new[] { lone.MinX(), lone.MaxX(), lone.MinY(), lone.MaxY() });

            PieDataSet pie = new PieDataSet("p", new List<PieEntry>
            {
                new PieEntry(1, "a", Color.white), new PieEntry(2, "b", Color.white), new PieEntry(1, "c", Color.white),
            });
            // Values 1, 2 and 1 sum to 4, so the fractions are 1/4, 2/4 and 1/4.
            Assert.Equal(new[] { 0.25f, 0.5f, 0.25f }, new[] { pie.GetFraction(0), pie.GetFraction(1), pie.GetFraction(2) });
            // Start angles add up the earlier fractions of 360 degrees: 0, then 0.25 × 360 = 90,
            // then 0.75 × 360 = 270.
            Assert.Equal(new[] { 0f, 90f, 270f }, new[] { pie.GetStartAngle(0), pie.GetStartAngle(1), pie.GetStartAngle(2) });
            // Angle 10 falls in [0,90), 100 in [90,270) and 359 in [270,360); 360 lies outside
            // every slice and gives -1.
            Assert.Equal(new[] { 0, 1, 2, -1 }, new[] { pie.GetSliceIndexAt(10), pie.GetSliceIndexAt(100), pie.GetSliceIndexAt(359), pie.GetSliceIndexAt(360) });
            pie.ValuesAsPercentages = true;
            // Read as a percentage, value 2 becomes 2/100 = 0.02 instead of a share of the sum.
            Assert.Equal(0.02f, pie.GetFraction(1));
            // The slices now cover 0.04 of the circle, which is 14.4 degrees, so angle 20 hits no
            // slice.
            Assert.Equal(-1, pie.GetSliceIndexAt(20));
        }
    }

    /// <summary>Jobs E3-E4 in the debug scene (Start --debug), and the file log of the start scene it goes on to.</summary>
    public class ToolsDebugSceneTests : EngineTest
    {
        /// <summary>
        /// The server callback writes m_serverLog while the test reads it, so both sides take its
        /// lock.
        /// </summary>
        private readonly Servers m_server;
        private readonly List<string> m_serverLog = new List<string>();

        public ToolsDebugSceneTests()
        {
            // The custom lobby address of DebugTest has the code's own port.
            m_server = Servers.Start(new Options { Web = 0, Lobby = 50603, Holdem = 0, SitAndGo = 0, Tournament = new List<int> { 0 } },
                line => { lock (m_serverLog) m_serverLog.Add(line); });
            // The web port comes from the started server's options, not from the 0 passed in, and
            // reaches the client through this variable before the debug start.
            Environment.SetEnvironmentVariable("STANDIN_WEB", "http://127.0.0.1:" + m_server.Options.Web);
            Program.RegisterScenes();
            // Scenes are registered before the debug start, which must report success.
            Assert.True(Program.StartDebug(new[] { "--debug" }));
        }

        private int Logged(string text)
        {
            // Returns a count rather than a yes or no, so a test can wait for a given number of
            // repeats.
            lock (m_serverLog) return m_serverLog.Count(l => l.Contains(text));
        }

        public override void Dispose()
        {
            // The base is disposed before the server is stopped.
            base.Dispose();
            m_server.Dispose();
        }

        [Fact]
        public void E3_DebugWindowListsTheLogAndShowsTheClickedEntry()
        {
            Assert.DoesNotContain("Content_Logger", Do("show Interface_DebugWindow"));
            Debug.LogWarning("warned");
            Debug.Log("told");
            Do("click Interface_DebugWindow.OnClickToggleWindow");
            string shown = Do("show Interface_DebugWindow");
            // The warning appears between two table strings, while the plain log line appears
            // bare.
            Assert.Contains("_message [Text]: " + StringTable.GetString125() + "warned" + StringTable.GetString124(), shown);
            Assert.Contains("_message [Text]: told", shown);

            Graphic_List list = EngineHost.Find<Graphic_List>();
            // The last active item holds the most recent message, "told".
            list.GetItem(list.ActiveCount - 1).GetComponentInChildren<Button>().onClick.Invoke();
            Assert.Contains("_logDisplay [InputField]: told", Do("show Interface_DebugWindow"));
            Do("click Interface_DebugWindow.OnClickToggleWindow");
            Assert.DoesNotContain("Content_Logger", Do("show Interface_DebugWindow"));
        }

        [Fact]
        public void E4_LoginBotsLoopTheLogRequestReachesTheServerAndTheStartSceneBoots()
        {
            // This is the account the bot logs in with.
            m_server.Store.Register(new Account { Id = "bot_2000", Password = "ASDF", Nick = "", Social = 4, Consent = true });
            Assert.Contains("customIP [InputField]: 127.0.0.1", Do("show DebugTest"));
            Do("type DebugTest.loginbotCountField 1");
            Do("click DebugTest.StartLoginTest");
            // At least three logins answered with error code 0, plus two disconnects closed by the
            // client, show that the bots log in and drop in a loop.
            Assert.True(WaitFor(() => Logged("1001 login id=bot_2000 -> 2001 ErrorCode 0") >= 3 && Logged("disconnected (closed by the client)") >= 2));
            Do("click DebugTest.ClearLoginBots");

            // The space key sends the log request, which the server must record exactly once.
            Do("key Space");
            Assert.True(WaitFor(() => Logged("[web] log data[0][user]=127.0.0.1 ") == 1));

            Do("click DebugTest.LoadStartScene");
            Assert.True(WaitFor(() => SceneManager.GetActiveScene().name == SceneLoader.GetSceneKey(SCENE.INTRO)));
            // The boot's file log, under persistentDataPath, one file a process and a day.
            Debug.LogError("written");
            // Subfolders are searched too, and the file name carries today's date.
            string[] files = Directory.GetFiles(Application.persistentDataPath, "*_Log_" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt", SearchOption.AllDirectories);
            // Assert.Single also requires that exactly one matching file exists.
            Assert.Contains("[Error] written", File.ReadAllText(Assert.Single(files)));
        }
    }
}
