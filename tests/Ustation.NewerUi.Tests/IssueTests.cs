/*
 * Checks issue resolution as the add-in reaches it: change subscriptions, per-model issue caching
 * for the active file, capture of the active view, and punch item comments and file downloads
 * fetched over HTTP. Each HTTP test starts a local HttpListener on a free port and answers one
 * request on a background task. It points CONNECT_SERVICE_URL_Mobile_PunchListWsg at that
 * listener, so the code under test talks to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Bentley.MstnPlatformNET.Internal;
using CadHost;
using Xunit;

// iModel change tracking and issue resolution as a loaded add-in reaches them while the host stand-in runs.
public class IssueTests
{
    public IssueTests()
    {
        Host.Start();
        Host.Keyin("mdl load TestAddIn");
    }

    [Fact]
    public void NoChangeSubscriptionWithoutAModelHub()
    {
        Assert.False(iModelChangeTracker.HasAnySubscription());
    }

    [Fact]
    public void IssuesAreKeptPerModelOfTheActiveFileAndTheSelectedViewIsCaptured()
    {
        IssueResolutionCacheManager manager = IssueResolutionCacheManager.GetManager();
        Host.NewDesignFile("site.dgn");
        string file = null, model = null;
        // Both strings are filled through ref, with the active file name and its model name.
        manager.GetActiveDgnModelInfo(ref file, ref model);
        Assert.Equal(new[] { "site.dgn", "Default" }, new[] { file, model });

        var issue = new DesignModelIssue { InstanceId = "I1", Subject = "gap" };
        manager.AddDesignModelIssue(model, issue);
        // An issue with no model name is added as well; the issue stored under Default must still
        // come first.
        manager.AddDesignModelIssue(null, new DesignModelIssue());
        Assert.Same(issue, manager.GetDesignModelIssue("Default")[0]);
        manager.ResetCurrentFileIssues();
        // After the reset the model has no list at all (null), not an empty one.
        Assert.Null(manager.GetDesignModelIssue("Default"));

        Assert.Equal(0, IssueResolutionCacheManager.GetSelectedView());
        string image = Path.Combine(Path.GetTempPath(), "newerui-view-" + Guid.NewGuid().ToString("N") + ".png");
        // A unique temp path keeps runs apart. The capture must write a non-empty file, which is
        // then deleted.
        Assert.True(manager.CaptureActiveView(image));
        Assert.True(new FileInfo(image).Length > 0);
        File.Delete(image);

        // The active work set is connected to no project: no issues are asked for.
        Assert.Equal("", manager.GetResponseString(null, "GET", null, null));
    }

    /// <summary>
    /// Finds a free port: a TcpListener binds port 0 on loopback, the port it got is read and
    /// freed, and an HttpListener is started on that port and returned.
    /// </summary>
    static HttpListener LocalServer(out int port)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var server = new HttpListener();
        server.Prefixes.Add("http://localhost:" + port + "/");
        server.Start();
        return server;
    }

    [Fact]
    public void PunchItemCommentsComeFromTheMarkupServiceAndAreCached()
    {
        HttpListener server = LocalServer(out int port);
        var requests = new List<string>();
        // Serves exactly one request: it records the request's path and query and answers with one
        // comment instance in JSON.
        Task serve = Task.Run(() =>
        {
            HttpListenerContext context = server.GetContext();
            requests.Add(context.Request.Url.PathAndQuery);
            byte[] body = Encoding.UTF8.GetBytes("{\"instances\":[{\"instanceId\":\"C1\",\"properties\":{\"Text\":\"fix the gap\",\"DateModified\":\"2026-01-02T03:04:05Z\"}}]}");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        });
        // GetPunchItemComments sends its request to this address, so the variable must be set
        // before that call.
        Environment.SetEnvironmentVariable("CONNECT_SERVICE_URL_Mobile_PunchListWsg", "http://localhost:" + port);

        var item = new PunchItem { InstanceID = "I1" };
        List<PunchItem.PunchItemComment> comments = item.GetPunchItemComments();
        // Waiting for the server task ensures requests already holds the recorded path when it is
        // checked.
        serve.Wait();
        server.Stop();
        Assert.Equal("fix the gap", comments[0].Comment);
        // Both times are compared in UTC, so the result does not depend on the machine's time
        // zone.
        Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc), ((DateTime)comments[0].DateModified).ToUniversalTime());
        Assert.StartsWith("/v2.3/Repositories/MarkupServiceV2.0--default/Markup/Comment?$filter=", requests[0]);
        // The second call returns the same list object, so it comes from the cache and needs no
        // new request.
        Assert.Same(comments, item.GetPunchItemComments());

        // Service gone: nothing is fetched and nothing is cached.
        item.ClearPunchComments();
        // The server has stopped, so after the clear the fetch gets no answer and yields null
        // instead of a cached list.
        Assert.Null(item.GetPunchItemComments());
    }

    [Fact]
    public void AnErrorResponseIsAFailedDownloadAndNoFile()
    {
        HttpListener server = LocalServer(out int port);
        Task serve = Task.Run(() =>
        {
            HttpListenerContext context = server.GetContext();
            // A 404 with a JSON error body; the download must report failure and leave no file at
            // the target path.
            context.Response.StatusCode = 404;
            byte[] body = Encoding.UTF8.GetBytes("{\"errorMessage\":\"Not found\"}");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        });
        Environment.SetEnvironmentVariable("CONNECT_SERVICE_URL_Mobile_PunchListWsg", "http://localhost:" + port);
        string file = Path.Combine(Path.GetTempPath(), "newerui-download-" + Guid.NewGuid().ToString("N") + ".png");

        DownloadIRSStatus status = IssueResolutionCacheManager.GetManager().DownloadFile(null, "GET", "/Markup/Attachment/A1/$file", file);
        serve.Wait();
        server.Stop();
        Assert.Equal(DownloadIRSStatus.DownLoadFailed, status);
        Assert.False(File.Exists(file));
    }
}
