/*
 * Runs the boot path end to end: UnityPlayer.LoadFirstScene starts the first scene against a fresh
 * temporary data folder, FrameLoop steps frames until a GameManager appears, and the tests then
 * check what ended up on disk. Console output is captured into a StringWriter so failure messages
 * can be matched. The constructor and Dispose both reset FrameLoop and restore stdout, so no scene
 * state or console redirection leaks into other tests.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    public class BootTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps every run's unpacked files apart; Dispose deletes the
        /// folder recursively.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "boot-" + Guid.NewGuid().ToString("N"));
        readonly StringWriter console = new StringWriter();
        readonly TextWriter stdout = Console.Out;
        public BootTests() { FrameLoop.Reset(); Console.SetOut(console); }
        public void Dispose() { FrameLoop.Reset(); Console.SetOut(stdout); Directory.Delete(dir, true); }
        /// <summary>
        /// Counts live objects by name instead of using Find, so a second GameManager created by a
        /// repeated boot fails the test.
        /// </summary>
        static int GameManagers() { return FrameLoop.objects.Count(o => o.name == "GameManager"); }

        [Fact]
        public void FirstRunUnpacksAndLaterRunSkipsTheUnpack()
        {
            UnityPlayer.LoadFirstScene(dir);
            Assert.True(FrameLoop.RunUntil(() => GameObject.Find("GameManager") != null));
            FrameLoop.Step(5);
            Assert.Equal(1, GameManagers());
            Assert.True(File.Exists(SC_LuaDefine.getLuaPath("game")));
            Assert.True(File.Exists(SC_LuaDefine.getLuaPath(sc.GetForceUnpack())));
            Assert.False(File.Exists(Util.GetDataPath() + "data.zip"));

            // The second launch reuses the same folder; kept.txt surviving shows the existing data
            // was left in place rather than unpacked again.
            FrameLoop.Reset();
            string kept = Util.GetDataPath() + "kept.txt";
            File.WriteAllText(kept, "not wiped");
            UnityPlayer.LoadFirstScene(dir);
            Assert.NotNull(GameObject.Find("GameManager"));
            FrameLoop.Step(5);
            Assert.Equal(1, GameManagers());
            Assert.True(File.Exists(kept));
        }

        [Fact]
        public void UnreadableDataLeavesNoGameManager()
        {
            Directory.CreateDirectory(dir);
            string notZip = Path.Combine(dir, "broken.apk"), badData = Path.Combine(dir, "baddata.apk");
            File.WriteAllText(notZip, "not a zip");
            using (ZipArchive z = ZipFile.Open(badData, ZipArchiveMode.Create))
                using (StreamWriter w = new StreamWriter(z.CreateEntry("assets/data.zip").Open())) w.Write("not a zip either");
            // Each case pairs an input package with the console text that marks its failure: a
            // file that is not a zip at all, and a zip whose inner assets/data.zip is not a zip.
            foreach (var run in new[] { new[] { notZip, "Warning errow: loadStreamingAssets" }, new[] { badData, "UnpackFiles" } })
            {
                FrameLoop.Reset();
                UnityPlayer.LoadFirstScene(Path.Combine(dir, "data"), run[0]);
                Assert.True(FrameLoop.RunUntil(() => console.ToString().Contains(run[1])));
                FrameLoop.Step(5);
                Assert.Null(GameObject.Find("GameManager"));
                Assert.False(File.Exists(SC_LuaDefine.getLuaPath(sc.GetForceUnpack())));
            }
        }
    }
}
