// Stand-in for the Ice for .NET 3.4 runtime (no registry serves it): the application, the
// communicator, object adapters that listen on TCP and dispatch to servants, and connections.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Ice
{
    public abstract class Application
    {
        private static Communicator communicator_;

        public abstract int run(string[] args);

        public int main(string[] args)
        {
            int status;
            communicator_ = new Communicator();
            try
            {
                status = run(args);
            }
            catch(System.Exception ex)
            {
                System.Console.Error.WriteLine(ex);
                status = 1;
            }
            communicator_.destroy();
            return status;
        }

        public static Communicator communicator() => communicator_;

        public static void shutdownOnInterrupt()
        {
            Communicator communicator = communicator_;
            System.Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                communicator.shutdown();
            };
        }
    }

    public sealed class Communicator
    {
        private readonly List<ObjectAdapter> adapters_ = new List<ObjectAdapter>();
        private readonly Dictionary<string, IceInternal.Connection> connections_ = new Dictionary<string, IceInternal.Connection>();
        private readonly ManualResetEventSlim shutdown_ = new ManualResetEventSlim();

        // "identity:default -h host -p port"; no -h means this machine's loopback.
        public ObjectPrx stringToProxy(string s)
        {
            // Only a proxy with an endpoint works here: with no ':' Substring throws
            // ArgumentOutOfRangeException, where Ice would make an indirect proxy, and options
            // before the ':' such as -t are kept as part of the identity text.
            int colon = s.IndexOf(':');
            ObjectPrxHelperBase p = new ObjectPrxHelperBase { communicator_ = this, identity_ = stringToIdentity(s.Substring(0, colon)) };
            parseEndpoint(s.Substring(colon + 1), out p.host_, out p.port_);
            return p;
        }

        public Identity stringToIdentity(string s)
        {
            // Backslash escapes are not decoded, and "a/b/c" gives category "a" and name "b/c",
            // where Ice throws IdentityParseException.
            int slash = s.IndexOf('/');
            return new Identity(s.Substring(slash + 1), slash < 0 ? "" : s.Substring(0, slash));
        }

        public ObjectAdapter createObjectAdapterWithEndpoints(string name, string endpoints)
        {
            // The name is neither used nor checked here, while Ice throws
            // AlreadyRegisteredException for a name already in use.
            ObjectAdapter adapter = new ObjectAdapter(this);
            parseEndpoint(endpoints, out adapter.host_, out adapter.port_);
            lock(adapters_)
            {
                adapters_.Add(adapter);
            }
            return adapter;
        }

        public void shutdown()
        {
            lock(adapters_)
            {
                adapters_.ForEach(a => a.deactivate());
            }
            shutdown_.Set();
        }

        public void waitForShutdown() => shutdown_.Wait();

        public void destroy()
        {
            shutdown();
            lock(connections_)
            {
                foreach(IceInternal.Connection c in connections_.Values)
                {
                    c.close();
                }
                connections_.Clear();
            }
        }

        internal Object findServant(ObjectPrxHelperBase p)
        {
            lock(adapters_)
            {
                ObjectAdapter adapter = adapters_.Find(a => a.host_ == p.host_ && a.port_ == p.port_);
                return adapter == null || p.facet_ != "" ? null : adapter.find(p.identity_);
            }
        }

        // A cached connection is replaced once a call on it has failed.
        internal IceInternal.Connection connection(string host, int port)
        {
            lock(connections_)
            {
                IceInternal.Connection c;
                string key = host + ":" + port;
                if(!connections_.TryGetValue(key, out c) || c.lost_)
                {
                    c = connections_[key] = new IceInternal.Connection(host, port);
                }
                return c;
            }
        }

        private static void parseEndpoint(string endpoint, out string host, out int port)
        {
            // The transport word and every option but -h and -p are ignored; with no -p, int.Parse
            // reads the first word, such as "tcp", and throws FormatException, whereas an Ice
            // adapter endpoint with no port takes one the system picks.
            string[] words = endpoint.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            int h = System.Array.IndexOf(words, "-h");
            host = h < 0 ? "127.0.0.1" : words[h + 1];
            port = int.Parse(words[System.Array.IndexOf(words, "-p") + 1]);
        }
    }

    public sealed class ObjectAdapter
    {
        private readonly Communicator communicator_;
        private readonly Dictionary<Identity, Object> servants_ = new Dictionary<Identity, Object>();
        private readonly List<TcpClient> clients_ = new List<TcpClient>();
        private TcpListener listener_;
        internal string host_;
        internal int port_;

        internal ObjectAdapter(Communicator communicator) => communicator_ = communicator;

        public void add(Object servant, Identity id)
        {
            lock(servants_)
            {
                // A second servant for the same identity replaces the first here, while Ice's add
                // throws AlreadyRegisteredException.
                servants_[id] = servant;
            }
        }

        public ObjectPrx createProxy(Identity id) => new ObjectPrxHelperBase { communicator_ = communicator_, identity_ = id, host_ = host_, port_ = port_ };

        public void activate()
        {
            listener_ = new TcpListener(IPAddress.Parse(host_), port_);
            listener_.Start();
            IceInternal.Connection.background(() =>
            {
                try
                {
                    while(true)
                    {
                        TcpClient client = listener_.AcceptTcpClient();
                        lock(clients_)
                        {
                            clients_.Add(client);
                        }
                        IceInternal.Connection.background(() => serve(client));
                    }
                }
                catch(System.Exception)
                {
                    // the adapter was deactivated
                }
            });
        }

        internal void deactivate()
        {
            listener_?.Stop();
            lock(clients_)
            {
                clients_.ForEach(c => c.Close());
            }
        }

        internal Object find(Identity id)
        {
            lock(servants_)
            {
                Object servant;
                servants_.TryGetValue(id, out servant);
                return servant;
            }
        }

        // One request after another from one connection, each answered before the next is read.
        private void serve(TcpClient client)
        {
            try
            {
                using(client)
                {
                    while(true)
                    {
                        IceInternal.Connection.write(client.GetStream(), dispatch(IceInternal.Connection.read(client.GetStream())));
                    }
                }
            }
            catch(System.Exception)
            {
                // the peer has gone, or the adapter was deactivated
            }
        }

        // The reply: status 0 and the results' encapsulation, else a failure's status and text.
        private byte[] dispatch(byte[] request)
        {
            IceInternal.BasicStream r = new IceInternal.BasicStream(communicator_, request);
            Current current = new Current { id = new Identity(r.readString(), r.readString()), facet = r.readString(), operation = r.readString(), mode = (OperationMode)r.readSize() };
            for(int n = r.readSize(); n > 0; --n)
            {
                current.ctx[r.readString()] = r.readString();
            }
            try
            {
                Object servant = find(current.id);
                if(servant == null)
                {
                    throw new ObjectNotExistException(current.id, current.facet, current.operation);
                }
                if(current.facet != "")
                {
                    throw new FacetNotExistException(current.id, current.facet, current.operation);
                }
                IceInternal.Incoming inS = new IceInternal.Incoming(r, communicator_);
                servant.dispatch__(inS, current);
                inS.ostr().endWriteEncaps();
                return inS.ostr().bytes();
            }
            catch(System.Exception ex)
            {
                IceInternal.BasicStream os = new IceInternal.BasicStream(communicator_);
                os.writeSize(ex is UserException ? 1 : ex is ObjectNotExistException ? 2 : ex is FacetNotExistException ? 3 : ex is OperationNotExistException ? 4 : 5);
                os.writeString(ex is UserException ? ((UserException)ex).ice_name() : ex.ToString());
                return os.bytes();
            }
        }
    }
}

namespace IceInternal
{
    public sealed class Connection
    {
        private readonly TcpClient client_;
        internal bool lost_;

        internal Connection(string host, int port)
        {
            try
            {
                client_ = new TcpClient(host, port);
            }
            catch(SocketException ex)
            {
                throw new Ice.ConnectFailedException("connect failed: " + ex.Message, ex);
            }
        }

        internal byte[] invoke(byte[] request)
        {
            lock(this)
            {
                try
                {
                    write(client_.GetStream(), request);
                    return read(client_.GetStream());
                }
                catch(System.Exception ex) when(ex is IOException || ex is System.InvalidOperationException)
                {
                    lost_ = true;
                    client_.Close();
                    throw new Ice.ConnectionLostException(ex);
                }
            }
        }

        internal void close() => client_.Close();

        // A frame: its length, then its bytes.
        internal static void write(Stream s, byte[] data) => s.Write(System.BitConverter.GetBytes(data.Length).Concat(data).ToArray());

        internal static byte[] read(Stream s)
        {
            byte[] size = new byte[4];
            s.ReadExactly(size);
            byte[] data = new byte[System.BitConverter.ToInt32(size)];
            s.ReadExactly(data);
            return data;
        }

        internal static void background(ThreadStart run) => new Thread(run) { IsBackground = true }.Start();
    }
}
