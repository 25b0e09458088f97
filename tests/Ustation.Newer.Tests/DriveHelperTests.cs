/*
 * The registry's APIEndpoint is pointed at a local HttpListener on a free port, and that listener
 * serves exactly two requests. The synced-projects request gets a one-project JSON list, and any
 * other request gets an error body. The helper must parse the first and return null for the
 * second. HasNoBaseUrl is checked before and after the key is removed.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Bentley.Internal.MstnPlatformNET;
using Microsoft.Win32;
using Xunit;

// The drive helper asks the drive service named in the user's registry (a local test server here).
public class DriveHelperTests
{
    [Fact]
    public void DriveHelperReadsSyncedProjectsAndReportsServiceErrorsAsNull()
    {
        // Binding to port 0 lets the system pick a free port. The probe is stopped at once so that
        // HttpListener can bind the same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string url = "http://localhost:" + port + "/";
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Bentley\\ProjectWise Drive"))
            key.SetValue("APIEndpoint", url);

        HttpListener server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        Thread serving = new Thread(() =>
        {
            // The loop serves two requests, one for each helper call below; serving.Join waits
            // until both have been answered.
            for (int i = 0; i < 2; i++)
            {
                HttpListenerContext context = server.GetContext();
                // The projects body is an array holding one object whose projects list has Bridge,
                // its local path and iTwinId t1; every other path gets the error JSON.
                string body = context.Request.Url.AbsolutePath == "/v1/syncedProjects"
                    ? "[{\"projects\":[{\"name\":\"Bridge\",\"localPath\":\"C:\\\\pw\\\\Bridge\",\"iTwinId\":\"t1\"}]}]"
                    : "{\"error\":\"not synced\"}";
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        });
        serving.Start();

        PWDriveHelper helper = PWDriveHelper.PWDriveHelperInstance;
        Assert.True(Module1.HasNoBaseUrl());    // true while the service names an endpoint
        var projects = helper.GetSynchedProjects(false);
        Assert.Equal("Bridge", projects[0].ProjectName);
        Assert.Equal("t1", projects[0].ProjectiTwinId);
        Assert.Null(helper.PublishFileToProject("C:\\pw\\Bridge\\a.dgn"));
        serving.Join();
        server.Stop();
        // (Mono keeps the current user's hive under the home folder whatever MONO_REGISTRY_PATH says)
        Registry.CurrentUser.DeleteSubKeyTree("Software\\Bentley\\ProjectWise Drive", false);
        // With the key removed, the same call now returns false.
        Assert.False(Module1.HasNoBaseUrl());
    }
}
