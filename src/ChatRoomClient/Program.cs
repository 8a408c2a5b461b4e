/*
 * Runs a console chat client. It checks that the object at a fixed room endpoint is a Room, serves
 * a local receiver that prints incoming messages, then logs in, sends one message and logs out
 * through blocking calls.
 */
using System;
using Ice;
using Chat;

namespace ChatRoomClient
{
    class Program
    {
        static void Main(string[] args)
        { 
            Client app = new Client();
            app.main(args);
        }
        class MsgReceiver :MessageReceiverDisp_
        {
            public override void onMessage(string sender, string msg, Current current__)
            {
                Console.WriteLine(string.Format("{0} said:{1}",sender,msg));
            }
        }

        class Client : Ice.Application
        {
            public override int run(string[] args)
            {
                Ice.Communicator communicator = Ice.Application.communicator();
                Ice.Application.shutdownOnInterrupt();
                // checkedCast makes a remote ice_isA call and returns null if the object is not a
                // Room.
                Chat.RoomPrx room = Chat.RoomPrxHelper.checkedCast(Ice.Application.communicator().stringToProxy("Chat.Room:default -p 10000"));
                if (room == null)
                {
                    Console.WriteLine("roomprx is null");
                    return 1;
                }
                

                Ice.ObjectAdapter adapter = communicator.createObjectAdapterWithEndpoints("Chat.UserAdapter", "default -h 127.0.0.1 -p 10001");
                Ice.Object o = new MsgReceiver();
                adapter.add(o, communicator.stringToIdentity("Chat.User"));
                // The adapter is activated before its proxy is handed to the room, so that
                // onMessage calls arriving on port 10001 can be dispatched to MsgReceiver.
                adapter.activate();

                // uncheckedCast is enough here, because the servant behind this identity was just
                // added locally.
                Chat.MessageReceiverPrx messageReceiver = Chat.MessageReceiverPrxHelper.uncheckedCast(adapter.createProxy(Ice.Application.communicator().stringToIdentity("Chat.User")));

                room.login("user1", messageReceiver);
                Console.WriteLine("login ok!");

                room.sendMessage("user1", "hello!");

                room.logout("user1");
                

                return 0;
            }
        }
    }
}
