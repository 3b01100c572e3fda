using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class UpdateTests
{
    [Fact]
    public void UpdatesTheChangedFileThenNothingWhenUpToDate()
    {
        Begin();
        using (var server = new FileServer())
        {
            server.Put("UpdTest/a.txt", "same a");
            server.Put("UpdTest/b.txt", "new b");
            server.List("UpdTest/a.txt", "UpdTest/b.txt");
            WriteLocal("UpdTest/a.txt", "same a");
            WriteLocal("UpdTest/b.txt", "old b");

            var first = Update();
            Assert.Null(first.error);
            Assert.True(first.finished);
            Assert.Equal(new[] { "/UpdTest/b.txt", "/UpdateFile/file.txt" }, server.Taken());
            Assert.Equal("new b", File.ReadAllText(LocalPath("UpdTest/b.txt")));
            Assert.All(first.progress, p => Assert.InRange(p, 0f, 1f));
            Assert.Equal(1f, first.progress.Last());

            var second = Update();
            Assert.Null(second.error);
            Assert.True(second.finished);
            Assert.Equal(new[] { "/UpdateFile/file.txt" }, server.Taken());
            Assert.Empty(second.progress);

            string body = null;
            Mgr.webMgr.SendWebRequest(PathUtils.GetResourceWebPath("UpdTest/b.txt"), b => body = b, e => body = "error " + e);
            Drive(() => body != null);
            Assert.Equal("new b", body);
        }
    }

    [Fact]
    public void SkipsEntriesLeavingTheFolderAndFetchesMissingFiles()
    {
        Begin();
        string escaped = Path.GetFullPath(LocalPath("../upd-escape-" + Environment.ProcessId + ".txt"));
        using (var server = new FileServer())
        {
            server.Put("UpdTest/c.txt", "new c");
            server.Put("upd-escape-" + Environment.ProcessId + ".txt", "outside");
            server.List("../upd-escape-" + Environment.ProcessId + ".txt", "UpdTest/../../x.txt", "/tmp/upd-rooted.txt", "UpdTest/c.txt");

            var run = Update();
            bool leaked = File.Exists(escaped);
            File.Delete(escaped);
            Assert.False(leaked);
            Assert.Null(run.error);
            Assert.True(run.finished);
            Assert.Equal(new[] { "/UpdTest/c.txt", "/UpdateFile/file.txt" }, server.Taken());
            Assert.Equal("new c", File.ReadAllText(LocalPath("UpdTest/c.txt")));
        }
    }

    [Fact]
    public void ErrorsReachTheErrorCallbacks()
    {
        Begin();
        using (var server = new FileServer())
        {
            server.List("UpdTest/gone.txt");
            var run = Update();
            Assert.False(run.finished);
            Assert.Contains("404", run.error);
        }

        var down = Update();
        Assert.False(down.finished);
        Assert.Equal("Cannot connect to destination host", down.error);

        string error = null;
        Mgr.webMgr.SendWebRequest(PathUtils.GetResourceWebPath("UpdTest/b.txt"), b => error = "body " + b, e => error = e);
        Drive(() => error != null);
        Assert.Equal("Cannot connect to destination host", error);
    }

    private sealed class Run
    {
        public bool finished;
        public string error;
        public readonly List<float> progress = new List<float>();
    }

    private static void Begin()
    {
        GameHarness.InitManagers();
        foreach (var dir in new[] { "UpdTest", "UpdateFile" })
        {
            if (Directory.Exists(LocalPath(dir)))
            {
                Directory.Delete(LocalPath(dir), true);
            }
        }
    }

    private static Run Update()
    {
        var run = new Run();
        Mgr.updateMgr.CheckAndUpdateFiles(() => run.finished = true, run.progress.Add, e => run.error = e);
        Drive(() => run.finished || run.error != null);
        return run;
    }

    private static void Drive(Func<bool> done)
    {
        var watch = Stopwatch.StartNew();
        while (!EngineLoop.RunUntil(done, 0.1f) && watch.Elapsed.TotalSeconds < 10)
        {
            Thread.Sleep(5);
        }
    }

    private static string LocalPath(string name) => Application.persistentDataPath + "/" + name;

    private static void WriteLocal(string name, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(LocalPath(name)));
        File.WriteAllText(LocalPath(name), text);
    }

    private static string Md5(string path) => File.Exists(path) ? Convert.ToHexStringLower(MD5.HashData(File.ReadAllBytes(path))) : "0";

    private sealed class FileServer : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "upd-server-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> m_requests = new List<string>();
        private readonly HttpListener m_listener = new HttpListener();

        public FileServer()
        {
            m_listener.Prefixes.Add("http://" + PathUtils.WEB_SERVER + ":80/");
            m_listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Put(string name, string text)
        {
            string path = Path.Combine(m_root, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        public void List(params string[] names)
        {
            Put("UpdateFile/" + CFramework.UpdateManager.FILE_NAME, string.Concat(names.Select(n => "1|" + n + "|" + Md5(Path.Combine(m_root, n.TrimStart('/'))) + "\r\n")));
        }

        public string[] Taken()
        {
            lock (m_requests)
            {
                var taken = m_requests.OrderBy(r => r, StringComparer.Ordinal).ToArray();
                m_requests.Clear();
                return taken;
            }
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    var ctx = m_listener.GetContext();
                    lock (m_requests)
                    {
                        m_requests.Add(ctx.Request.Url.AbsolutePath);
                    }
                    string path = Path.Combine(m_root, ctx.Request.Url.AbsolutePath.TrimStart('/'));
                    byte[] body = File.Exists(path) ? File.ReadAllBytes(path) : Encoding.UTF8.GetBytes("not found");
                    ctx.Response.StatusCode = File.Exists(path) ? 200 : 404;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
            {
            }
        }

        public void Dispose()
        {
            m_listener.Close();
            Directory.Delete(m_root, true);
        }
    }
}
