// Stand-in for the chat room server at "Chat.Room:default -p 10000": it keeps the logged-in
// users with their receivers and hands every message to all of them.
using System;
using System.Collections.Generic;

namespace ChatServer
{
    class RoomI : Chat.RoomDisp_
    {
        private readonly Dictionary<string, Chat.MessageReceiverPrx> users_ = new Dictionary<string, Chat.MessageReceiverPrx>();

        public override bool login(string user, Chat.MessageReceiverPrx receiver, Ice.Current current__)
        {
            lock(users_)
            {
                return users_.TryAdd(user, receiver);
            }
        }

        public override void logout(string user, Ice.Current current__)
        {
            lock(users_)
            {
                users_.Remove(user);
            }
        }

        public override void sendMessage(string user, string message, Ice.Current current__)
        {
            List<Chat.MessageReceiverPrx> receivers;
            lock(users_)
            {
                receivers = new List<Chat.MessageReceiverPrx>(users_.Values);
            }
            foreach(Chat.MessageReceiverPrx receiver in receivers)
            {
                receiver.onMessage(user, message);
            }
        }
    }

    class Server : Ice.Application
    {
        public override int run(string[] args)
        {
            Ice.Communicator communicator = Ice.Application.communicator();
            Ice.ObjectAdapter adapter = communicator.createObjectAdapterWithEndpoints("Chat.RoomAdapter", "default -h 127.0.0.1 -p 10000");
            adapter.add(new RoomI(), communicator.stringToIdentity("Chat.Room"));
            adapter.activate();
            shutdownOnInterrupt();
            Console.WriteLine("chat room ready at Chat.Room:default -p 10000");
            communicator.waitForShutdown();
            return 0;
        }

        static int Main(string[] args)
        {
            return new Server().main(args);
        }
    }
}
