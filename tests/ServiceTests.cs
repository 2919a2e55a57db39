/*
 * Checks that achievement unlocks are reported to Social only once signed in, and that the backend
 * helper stores e-mail addresses and turns the response's status header into a code. The backend
 * tests point the helper's URL at a local server on a free port. Results come back through
 * callbacks, so they pump engine frames until the callback fires or an alert is printed.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Achievements through the sign-in service, and the backend helper against the backend
/// replacement.
/// </summary>
public class ServiceTests : SceneTest
{
    private CPlayGameService Service { get { return Logic._PlayGameService; } }

    [Fact]
    public void AchievementsAreReportedOnlyAfterSignIn()
    {
        Service.UnlockLevelAchievement(2);
        // Before any sign-in, an unlock reports nothing.
        Assert.Empty(Social.Reported);
        // Opening achievements signs in; with nothing unlocked the list reads none.
        Run("tap Menu", "tap Achievements");
        Assert.Contains("(achievements) none", Printed());
        Service.UnlockLevelAchievement(2);
        Service.UnlockLevelAchievement(30);
        Service.UnlockLevelAchievement(260);
        // Level 260 adds nothing to the two reports from levels 2 and 30.
        Assert.Equal(new[] { "ACHIEVEMENT_ID_BABY_STEP", "ACHIEVEMENT_ID_LEVEL_PACK_3" }, Social.Reported);
        Run("tap Achievements");
        Assert.Contains("(achievements) ACHIEVEMENT_ID_BABY_STEP, ACHIEVEMENT_ID_LEVEL_PACK_3", Printed());
    }

    [Fact]
    public void AFailedSignInShowsNoAchievementsAndALaterOneDoes()
    {
        Social.SignInFails = true;
        Run("tap Menu", "tap Achievements");
        // A failed sign-in prints no list at all, and the next tap tries again.
        Assert.DoesNotContain("(achievements)", Printed());
        Social.SignInFails = false;
        Run("tap Achievements");
        Assert.Contains("(achievements) none", Printed());
    }

    [Fact]
    public void FreshHeadComesOnceOnADayAfterTheLastStartAndNotOnTheFirst()
    {
        Service.ShowAchievements();
        Service.UnlockLevelAchievement(1);
        // On the first start, a level 1 unlock reports nothing even after signing in through the
        // achievements view.
        Assert.Empty(Social.Reported);

        // Backdating the last start by a day, then pausing and resuming, makes the next level 1
        // unlock report FRESH_HEAD; the second unlock adds no duplicate.
        PlayerPrefs.SetString("lastStart", DateTime.Now.AddDays(-1).ToString());
        Run("pause", "resume");
        Service.UnlockLevelAchievement(1);
        Service.UnlockLevelAchievement(1);
        Assert.Equal(new[] { "ACHIEVEMENT_ID_FRESH_HEAD" }, Social.Reported);
    }

    private int? Call(Action<CBackendHelper.OnRequestCompleted> request, Action answer = null)
    {
        int? status = null;
        // The callback stores the status; it stays null until the callback fires.
        request(s => status = s);
        if (answer != null)
            answer();
        // Up to 500 frames with 10 ms sleeps, about five seconds; null is returned if no callback
        // came by then.
        for (int i = 0; status == null && i < 500; i++)
        {
            Engine.RunFrame(0.01f);
            Thread.Sleep(10);
        }
        return status;
    }

    private static int FreePort()
    {
        // Port 0 lets the OS pick a free port; the probe is stopped so the server can bind it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>
    /// Types the address into the settings' e-mail box and waits for the pop-up that tells the result.
    /// </summary>
    private string EnterEmail(string email)
    {
        // Discards earlier output so only this entry's alert is searched.
        Printed();
        Run("tap EmailBox", "type " + email);
        string printed = string.Empty;
        for (int i = 0; !printed.Contains("(alert)") && i < 500; i++)
        {
            Engine.RunFrame(0.01f);
            Thread.Sleep(10);
            // Printed clears on each call, so the output is appended here.
            printed += Printed();
        }
        return printed;
    }

    [Fact]
    public void TheEmailBoxStoresItsAddressAtTheBackend()
    {
        int port = FreePort();
        BackendServer server = new BackendServer(port);
        Scene.Backend._ServerUrl = "http://127.0.0.1:" + port;
        Run("tap Menu", "tap Settings");
        try
        {
            Assert.Contains("has been stored", EnterEmail("player+1@mail.example"));
            Assert.Contains("has been stored", EnterEmail("second@mail.example"));
            Assert.Equal(new[] { "player+1@mail.example", "second@mail.example" }, server.Emails);
            // An empty address is not stored.
            Assert.Contains("could not be stored", EnterEmail(""));
            // A bare Get on storeEmail is answered with 401 and stores nothing, so the count stays
            // at 2.
            Assert.Equal(401, Call(done => Scene.Backend.Get("storeEmail?email=a@b.example", done)));
            Assert.Equal(2, server.Emails.Count);
        }
        finally
        {
            server.Stop();
        }
        // With the server stopped, storing fails and the alert says so.
        Assert.Contains("could not be stored", EnterEmail("late@mail.example"));
    }

    [Fact]
    public void AMissingOrMalformedStatusHeaderGivesMinusOne()
    {
        int port = FreePort();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Scene.Backend._ServerUrl = "http://127.0.0.1:" + port;
        // Null sends no header at all; "OK" sends one that is not a number.
        foreach (string header in new[] { null, "OK" })
        {
            Assert.Equal(-1, Call(done => Scene.Backend.StoreEmail("player@mail.example", done), () =>
            {
                // GetContext blocks until the helper's request arrives.
                HttpListenerContext context = listener.GetContext();
                if (header != null)
                    context.Response.Headers["STATUS-CODE"] = header;
                context.Response.Close();
            }));
        }
        listener.Close();
    }
}
