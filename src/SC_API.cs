using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Native-style services of the start. UnpackFiles unzips on a worker thread; progress and the done callback (given
/// the zip's path) run on the main thread through the _SC_API host. A zip that can't be read is logged and never done.
/// </summary>
public static class SC_API
{
    public static void UnpackFiles(string zipFile, string destDir, Action<string, long, long> progress, Action<string> done)
    {
        _SC_API host = _SC_API.GetInstance();
        Task.Run(() =>
        {
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(zipFile))
                {
                    long total = 0, unpacked = 0;
                    foreach (ZipArchiveEntry e in zip.Entries) total += e.Length;
                    foreach (ZipArchiveEntry e in zip.Entries)
                    {
                        string path = Path.Combine(destDir, e.FullName);
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        if (e.Name.Length > 0) e.ExtractToFile(path, true);
                        unpacked += e.Length;
                        string name = e.FullName; long now = unpacked;
                        host.pending.Enqueue(() => progress(name, now, total));
                    }
                }
                host.pending.Enqueue(() => done(zipFile));
            }
            catch (Exception ex)
            {
                host.pending.Enqueue(() => Debug.LogError("UnpackFiles " + zipFile + ": " + ex.Message));
            }
        });
    }
}

/// <summary>
/// The scene object behind SC_API: one "_SC_API" GameObject that survives scene loads and runs the callbacks that
/// worker threads queue, on the main thread in its Update.
/// </summary>
public class _SC_API : MonoBehaviour
{
    static _SC_API instance;
    internal readonly ConcurrentQueue<Action> pending = new ConcurrentQueue<Action>();

    public static _SC_API GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("_SC_API");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<_SC_API>();
        }
        return instance;
    }

    void Update()
    {
        Action a;
        while (pending.TryDequeue(out a))
            a();
    }
}
