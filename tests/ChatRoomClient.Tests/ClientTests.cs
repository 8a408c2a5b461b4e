/*
 * Runs the chat client's own entry point in-process with its console captured, against the room
 * server started as a separate dotnet process, and also drives Ice communicators, adapters and
 * proxies directly. startRoom and withRoom own the room process and a client communicator: the
 * room is started and read until ready, the test body runs, then the communicator is destroyed and
 * the process is killed and awaited. Tests that bind ports 10002 to 10004 stay clear of the room's
 * 10000. Because the room and the client use fixed ports, tests must run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

// Program.cs fixes the ports 10000 and 10001.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ClientTests
{
    /// <summary>
    /// Keeps only the most recent message, formatted as sender plus " said:" plus text, and the
    /// thread that dispatched it, so tests can check both the payload and where the servant ran.
    /// </summary>
    class Receiver : Chat.MessageReceiverDisp_
    {
        public string got;
        public Thread thread;

        public override void onMessage(string sender, string msg, Ice.Current current__)
        {
            got = sender + " said:" + msg;
            thread = Thread.CurrentThread;
        }
    }

    // Program's own entry point, as `dotnet run --project src/ChatRoomClient` starts it: what it prints.
    static string runClient()
    {
        // Standard output and error both go into one writer, so failures the client reports on
        // stderr, such as the connect failure checked below, are found in the same returned
        // string.
        StringWriter output = new StringWriter();
        TextWriter stdout = Console.Out;
        TextWriter stderr = Console.Error;
        Console.SetOut(output);
        Console.SetError(output);
        try
        {
            // An empty argument array is passed; the finally block restores both console writers
            // even if the entry point throws.
            typeof(Chat.RoomPrx).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        }
        finally
        {
            Console.SetOut(stdout);
            Console.SetError(stderr);
        }
        return output.ToString();
    }

    // The room stand-in, in a process of its own, once it is ready.
    static Process startRoom()
    {
        Process room = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "ChatServer.dll")) { RedirectStandardOutput = true });
        // Blocks until the server prints its ready line, which it only does after activating its
        // adapter, so no test connects before port 10000 listens.
        room.StandardOutput.ReadLine();
        return room;
    }

    static void withRoom(Action<Chat.RoomPrx> test)
    {
        using Process room = startRoom();
        Ice.Communicator communicator = new Ice.Communicator();
        try
        {
            // uncheckedCast makes no remote call, so building the proxy cannot fail; errors
            // surface only when the test invokes it.
            test(Chat.RoomPrxHelper.uncheckedCast(communicator.stringToProxy("Chat.Room:default -p 10000")));
        }
        finally
        {
            // The communicator is destroyed first, then the room is killed and awaited so that its
            // port is released before the next test starts another room.
            communicator.destroy();
            room.Kill();
            room.WaitForExit();
        }
    }

    [Fact]
    public void clientSessionSendsToTheRoomAndLogsOut()
    {
        withRoom(room =>
        {
            // The second run finds the room's connection to the first one's receiver gone.
            for(int run = 0; run < 2; ++run)
            {
                string output = runClient();
                Assert.Contains("login ok!", output);
                Assert.Contains("user1 said:hello!", output);
            }
            // Logging in as user1 succeeds only because both client runs logged out; a second
            // login with the same name returns false because the room keeps the first entry.
            Assert.True(room.login("user1", null));
            Assert.False(room.login("user1", null));
        });
    }

    [Fact]
    public void clientWithNoRoomReportsTheFailure()
    {
        string output = runClient();
        Assert.Contains("Ice.ConnectFailedException", output);
        Assert.DoesNotContain("login ok!", output);
    }

    [Fact]
    public void clientRefusesAnObjectThatIsNotARoom()
    {
        Ice.Communicator communicator = new Ice.Communicator();
        try
        {
            // A Receiver is registered under the room's identity on the room's port, so the client
            // reaches an object of the wrong type; the whole expected output is that single line.
            Ice.ObjectAdapter adapter = communicator.createObjectAdapterWithEndpoints("NotARoom", "default -h 127.0.0.1 -p 10000");
            adapter.add(new Receiver(), communicator.stringToIdentity("Chat.Room"));
            adapter.activate();
            Assert.Equal("roomprx is null" + Environment.NewLine, runClient());
        }
        finally
        {
            communicator.destroy();
        }
    }

    [Fact]
    public void interruptEndsTheRoomCleanly()
    {
        using Process room = startRoom();
        // Sends SIGINT through the kill command; the server's interrupt handling ends
        // waitForShutdown, so run returns 0 within the 10 second wait.
        Process.Start("kill", "-INT " + room.Id).WaitForExit();
        Assert.True(room.WaitForExit(10000));
        Assert.Equal(0, room.ExitCode);
    }

    [Fact]
    public void remoteCallsReachTheServantOrFail()
    {
        Ice.Communicator server = new Ice.Communicator();
        Ice.Communicator client = new Ice.Communicator();
        try
        {
            Ice.ObjectAdapter adapter = server.createObjectAdapterWithEndpoints("Users", "default -h 127.0.0.1 -p 10002");
            Receiver servant = new Receiver();
            adapter.add(servant, server.stringToIdentity("Chat.User"));
            adapter.activate();
            Ice.ObjectPrx prx = client.stringToProxy("Chat.User:default -p 10002");
            // checkedCast confirms the type remotely before the call, and the dispatch then runs
            // on a server thread, not the test thread.
            Chat.MessageReceiverPrxHelper.checkedCast(prx).onMessage("user1", "hi");
            Assert.Equal("user1 said:hi", servant.got);
            Assert.NotSame(Thread.CurrentThread, servant.thread);
            // uncheckedCast skips the type check, so login reaches a Receiver that lacks it and
            // fails as an unknown operation.
            Assert.Throws<Ice.OperationNotExistException>(() => Chat.RoomPrxHelper.uncheckedCast(prx).login("user1", null));
            // No object was added under this identity, so the adapter answers that the object does
            // not exist.
            Assert.Throws<Ice.ObjectNotExistException>(() => client.stringToProxy("Nobody:default -p 10002").ice_isA("::Ice::Object"));
            Assert.Throws<Ice.MarshalException>(() => servant.write__((Ice.OutputStream)null));
        }
        finally
        {
            server.destroy();
            client.destroy();
        }
    }

    [Fact]
    public void collocatedCallsReachTheServantOnTheCallersThread()
    {
        Ice.Communicator communicator = new Ice.Communicator();
        Ice.ObjectAdapter adapter = communicator.createObjectAdapterWithEndpoints("Users", "default -h 127.0.0.1 -p 10003");
        Receiver servant = new Receiver();
        adapter.add(servant, communicator.stringToIdentity("Chat.User"));
        // This adapter is never activated; the proxy comes from the adapter itself, and the call
        // asserted below runs on the test's own thread.
        Ice.ObjectPrx prx = adapter.createProxy(communicator.stringToIdentity("Chat.User"));
        Chat.MessageReceiverPrxHelper.checkedCast(prx).onMessage("user1", "hi");
        Assert.Equal("user1 said:hi", servant.got);
        Assert.Same(Thread.CurrentThread, servant.thread);
        Assert.Throws<Ice.OperationNotExistException>(() => Chat.RoomPrxHelper.uncheckedCast(prx).login("user1", null));
        communicator.destroy();
    }

    [Fact]
    public void userListKeepsNamesAndProxies()
    {
        Ice.Communicator communicator = new Ice.Communicator();
        // One entry holds a proxy with facet "f", the other a null proxy, so the round trip checks
        // both cases.
        Dictionary<string, Chat.MessageReceiverPrx> users = new Dictionary<string, Chat.MessageReceiverPrx>
        {
            ["alice"] = Chat.MessageReceiverPrxHelper.uncheckedCast(communicator.stringToProxy("home/alice:default -p 4061"), "f"),
            ["bob"] = null
        };
        IceInternal.BasicStream os = new IceInternal.BasicStream(communicator);
        Chat.UserListHelper.write(os, users);
        Dictionary<string, Chat.MessageReceiverPrx> read = Chat.UserListHelper.read(new IceInternal.BasicStream(communicator, os.bytes()));
        Assert.Equal(2, read.Count);
        Assert.Equal("home/alice -f f:default -h 127.0.0.1 -p 4061", read["alice"].ToString());
        Assert.Null(read["bob"]);
    }

    [Fact]
    public void asyncLoginGivesItsResultToTheCallbackAndEnd()
    {
        withRoom(room =>
        {
            TaskCompletionSource<bool> got = new TaskCompletionSource<bool>();
            // whenCompleted takes a result callback and an exception callback; end_login returns
            // the same true because user2 is not yet logged in.
            Ice.AsyncResult r = room.begin_login("user2", null).whenCompleted(ret => got.SetResult(ret), ex => got.SetException(ex));
            Assert.True(room.end_login(r));
            Assert.True(got.Task.Wait(5000) && got.Task.Result);
            TaskCompletionSource<Ice.AsyncResult> done = new TaskCompletionSource<Ice.AsyncResult>();
            // The third argument is a cookie that comes back from the AsyncResult passed to the
            // callback.
            room.begin_logout("user2", result => done.SetResult(result), "cookie");
            Assert.True(done.Task.Wait(5000));
            room.end_logout(done.Task.Result);
            Assert.Equal("cookie", done.Task.Result.getCookie());
        });
    }

    [Fact]
    public void asyncCallToNothingEndsInTheExceptionCallback()
    {
        Ice.Communicator communicator = new Ice.Communicator();
        // Nothing listens on port 10004, so the call must fail while connecting.
        Chat.RoomPrx room = Chat.RoomPrxHelper.uncheckedCast(communicator.stringToProxy("Chat.Room:default -p 10004"));
        TaskCompletionSource<Ice.Exception> failed = new TaskCompletionSource<Ice.Exception>();
        // The first callback reports success as null and the second passes the exception, so only
        // a ConnectFailedException satisfies the check below.
        Ice.AsyncResult r = room.begin_sendMessage("user1", "hi").whenCompleted(() => failed.SetResult(null), ex => failed.SetResult(ex));
        Assert.True(failed.Task.Wait(5000));
        Assert.IsType<Ice.ConnectFailedException>(failed.Task.Result);
        Assert.Throws<Ice.ConnectFailedException>(() => room.end_sendMessage(r));
        // Ending a sendMessage result with end_logout is rejected as a wrong argument, not with
        // the connect failure.
        Assert.Throws<ArgumentException>(() => room.end_logout(r));
        communicator.destroy();
    }
}
