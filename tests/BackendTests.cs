/*
 * Drives the BackEnd calls the game makes and checks their status codes and returned JSON: member
 * sign-up and login, game-info rows, server time, coupons, receipts, messages and nickname lookup.
 * Each test instance gets its own temporary data folder, and the constructor points Application at
 * it and initializes Backend before any Fact runs. Signing up also leaves that gamer logged in,
 * which later calls rely on. Callback-form calls go through a helper that blocks until the result
 * arrives. ServerInDate reads gamer records straight from the server's JSON file to learn a
 * gamer's inDate.
 */
using System;
using System.IO;
using System.Threading;
using BackEnd;
using UnityEngine;
using Xunit;

/// <summary>The BackEnd SDK as the game calls it, against the server stand-in on a fresh data folder.</summary>
public class BackendTests
{
    /// <summary>
    /// xUnit builds a new instance for each Fact, so each test gets its own folder name under the
    /// temp path, and the Guid in "N" form keeps those names apart.
    /// </summary>
    readonly string data = Path.Combine(Path.GetTempPath(), "backend-test-" + Guid.NewGuid().ToString("N"));

    public BackendTests()
    {
        // The data path must be set before Initialize so everything it writes lands in this test's
        // folder. Reachability is set to a connected value so the SDK sees a network.
        Application.persistentDataPath = data;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        bool called = false;
        // called is checked right after Initialize returns, so the assert requires the completion
        // callback to have run inside Initialize.
        Backend.Initialize(() => called = true);
        Assert.True(called && Backend.IsInitialized);
    }

    /// <summary>
    /// Turns a callback-form call into a blocking one: the lambda stores the BackendReturnObject
    /// and sets the event, and waiting on the event works whether the callback runs on this thread
    /// or another. If nothing arrives within 5000 ms, the assert fails instead of hanging the run.
    /// </summary>
    static BackendReturnObject Callback(Action<BackEnd.Util.FinishChecker.isCompleted> call)
    {
        BackendReturnObject result = null;
        var done = new ManualResetEventSlim();
        call(bro => { result = bro; done.Set(); });
        Assert.True(done.Wait(5000));
        return result;
    }

    [Fact]
    public void EmptySettingsStopInitialize()
    {
        // Initialize reads this file in every test's constructor, so its text is kept and put back
        // in finally. An empty clientAppID must make Initialize throw a plain Exception whose
        // message matches the literal exactly.
        string file = Path.Combine(Resources.Folder, "TheBackendSettings.json");
        string kept = File.ReadAllText(file);
        try
        {
            File.WriteAllText(file, "{\"clientAppID\":\"\",\"signatureKey\":\"x\"}");
            var e = Assert.Throws<Exception>(() => Backend.Initialize(() => { }));
            Assert.Equal("Please Edit the Baceknd Settings", e.Message);
        }
        finally { File.WriteAllText(file, kept); }
    }

    [Fact]
    public void SignUpThenLogIn()
    {
        // A new id gives 201, and a second sign-up with the same id gives 409 whatever the
        // password. Login must fail for a wrong password and for an unknown id before it succeeds
        // with the right pair.
        Assert.Equal("201", Backend.BMember.CustomSignUp("alice", "pw").GetStatusCode());
        Assert.Equal("409", Backend.BMember.CustomSignUp("alice", "other").GetStatusCode());
        Assert.False(Backend.BMember.CustomLogin("alice", "wrong").IsSuccess());
        Assert.False(Backend.BMember.CustomLogin("nobody", "pw").IsSuccess());
        Assert.True(Backend.BMember.CustomLogin("alice", "pw").IsSuccess());
    }

    [Fact]
    public void InsertedRowReadsBackPublicAndByInDate()
    {
        Assert.False(Backend.GameInfo.Insert("usermovie", new Param()).IsSuccess()); // not logged in
        // Signing up logs bob in, which is what lets the inserts below succeed.
        Backend.BMember.CustomSignUp("bob", "pw");
        var param = new Param();
        param.Add("title", "Night Road");
        param.Add("power1", 57);
        BackendReturnObject insert = Backend.GameInfo.Insert("usermovie", param);
        Assert.True(insert.IsSuccess());
        string inDate = insert.GetInDate();
        // The same Param is inserted again through the callback form, which gives a second row
        // with its own inDate.
        BackendReturnObject second = Callback(done => Backend.GameInfo.Insert("usermovie", param, done));
        Assert.True(second.IsSuccess());

        // Rows come newest first, so rows[0] is the second insert and rows[1] the first. Values
        // are wrapped by type: strings under "S", numbers under "N" as text. A limit of 1 cuts the
        // list to a single row.
        var rows = Backend.GameInfo.GetPublicContents("usermovie", 50).GetReturnValuetoJSON()["rows"];
        Assert.Equal(2, rows.Count);
        Assert.Equal(second.GetInDate(), rows[0]["inDate"]["S"].ToString());
        Assert.Equal("57", rows[1]["power1"]["N"].ToString());
        Assert.Equal(1, Backend.GameInfo.GetPublicContents("usermovie", 1).GetReturnValuetoJSON()["rows"].Count);

        // A lookup by inDate still returns "row" as an array. An inDate that matches nothing gives
        // 404.
        var row = Backend.GameInfo.GetContentsByIndate("usermovie", inDate).GetReturnValuetoJSON()["row"][0];
        Assert.Equal("Night Road", row["title"]["S"].ToString());
        Assert.Equal("404", Backend.GameInfo.GetContentsByIndate("usermovie", "none").GetStatusCode());
    }

    [Fact]
    public void ServerTimeParsesAsTheCallersParseIt()
    {
        // The time is parsed with DateTime.Parse, as the game parses it, then converted to UTC and
        // allowed 5 seconds either way. The string therefore has to carry its zone for the result
        // to land near the current time.
        DateTime t = DateTime.Parse(Backend.Utils.GetServerTime().GetReturnValuetoJSON()["utcTime"].ToString());
        Assert.True(Math.Abs((t.ToUniversalTime() - DateTime.UtcNow).TotalSeconds) < 5);
    }

    [Fact]
    public void CouponUsedOnceUnknownRefusedReceiptRefused()
    {
        Directory.CreateDirectory(data);
        // CreateDirectory does nothing if the folder already exists. Coupons.csv holds one
        // code,uuid pair per line.
        File.WriteAllText(Path.Combine(data, "Coupons.csv"), "WELCOME,124\n");
        Backend.BMember.CustomSignUp("carol", "pw");
        // The first use returns the coupon's uuid, 124 from the line above. The same code a second
        // time fails, an unknown code gives 404, and an empty receipt is not accepted.
        BackendReturnObject first = Backend.Coupon.UseCoupon("WELCOME");
        Assert.True(first.IsSuccess());
        Assert.Equal("124", first.GetReturnValuetoJSON()["uuid"].ToString());
        Assert.False(Backend.Coupon.UseCoupon("WELCOME").IsSuccess());
        Assert.Equal("404", Backend.Coupon.UseCoupon("NOPE").GetStatusCode());
        Assert.False(Backend.Receipt.IsValidateGooglePurchase("{}", "receiptDescription").IsSuccess());
    }

    [Fact]
    public void MessagesBlockingAndCallbackForms()
    {
        Backend.BMember.CustomSignUp("dave", "pw");
        // Only a successful login yields dave's inDate, read from the server file. Dave is the
        // recipient of both messages below.
        string dave = Backend.BMember.CustomLogin("dave", "pw").IsSuccess() ? ServerInDate("dave") : null;
        // Erin's sign-up makes her the logged-in sender of the messages below.
        Backend.BMember.CustomSignUp("erin", "pw");

        Assert.True(Backend.Social.Message.SendMessage(dave, "hello").IsSuccess());
        Assert.True(Callback(done => Backend.Social.Message.SendMessage(dave, "again", done)).IsSuccess());
        Assert.Equal("404", Backend.Social.Message.SendMessage("nobody", "x").GetStatusCode());
        // The sent list is newest first: sent[0] is "again" and sent[1] is the first message. That
        // message's inDate also names dave's received copy later on.
        var sent = Callback(done => Backend.Social.Message.GetSentMessageList(done)).GetReturnValuetoJSON()["rows"];
        Assert.Equal(2, sent.Count);
        Assert.Equal("again", sent[0]["content"]["S"].ToString());
        string first = sent[1]["inDate"]["S"].ToString();
        Assert.Equal("hello", Backend.Social.Message.GetSentMessage(first).GetReturnValuetoJSON()["row"]["content"]["S"].ToString());

        // Logged in as dave, both messages are in the received list. Deleting one by that inDate
        // makes a later fetch give 404 and leaves one row, and dave's own sent list is empty.
        Backend.BMember.CustomLogin("dave", "pw");
        Assert.Equal(2, Backend.Social.Message.GetReceivedMessageList().GetReturnValuetoJSON()["rows"].Count);
        Assert.True(Callback(done => Backend.Social.Message.GetReceivedMessage(first, done)).IsSuccess());
        Assert.True(Backend.Social.Message.DeleteReceivedMessage(first).IsSuccess());
        Assert.Equal("404", Backend.Social.Message.GetReceivedMessage(first).GetStatusCode());
        Assert.Equal(1, Backend.Social.Message.GetReceivedMessageList().GetReturnValuetoJSON()["rows"].Count);
        Assert.Empty(Backend.Social.Message.GetSentMessageList().GetReturnValuetoJSON()["rows"]);
    }

    [Fact]
    public void GamerInDateByNickname()
    {
        Backend.BMember.CustomSignUp("frank", "pw");
        // A fresh gamer has a null nickname, so the lookup gives 404 until the server file is
        // edited.
        Assert.Equal("404", Backend.Social.GetGamerIndateByNickname("Director").GetStatusCode());
        // Nicknames are the server's data: the operator names a gamer.
        string file = Path.Combine(data, "BackEndServer.json");
        // Replace changes every null nickname in the file, and frank is the only gamer in this
        // test's folder.
        File.WriteAllText(file, File.ReadAllText(file).Replace("\"nickname\":null", "\"nickname\":\"Director\""));
        // The write time is moved a second ahead so the edited file's modification time differs
        // from the one it had before, even within one clock tick.
        File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddSeconds(1));
        Backend.BMember.CustomLogin("frank", "pw");
        var found = Callback(done => Backend.Social.GetGamerIndateByNickname("Director", done));
        Assert.Equal(ServerInDate("frank"), found.GetReturnValuetoJSON()["rows"][0]["inDate"]["S"].ToString());
    }

    /// <summary>
    /// Scans the gamers array of the server file for a matching id and returns its inDate as
    /// stored, or null when no gamer has that id.
    /// </summary>
    string ServerInDate(string id)
    {
        var db = LitJson.JsonMapper.ToObject(File.ReadAllText(Path.Combine(data, "BackEndServer.json")));
        foreach (LitJson.JsonData g in db["gamers"]) if (g["id"].ToString() == id) return g["inDate"].ToString();
        return null;
    }
}
