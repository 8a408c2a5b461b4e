// Stand-in for the Ice for .NET 3.4 runtime (no registry serves it): proxies and the delegates
// that carry their calls, over a TCP connection (DelM_) or straight to a collocated servant (DelD_).
using System.Collections.Generic;

namespace Ice
{
    public interface ObjectPrx
    {
        bool ice_isA(string id);
        bool ice_isA(string id, Dictionary<string, string> context__);
        ObjectPrx ice_facet(string facet);
    }

    public interface ObjectDel_
    {
        bool ice_isA(string id, Dictionary<string, string> context__);
    }

    public class ObjectPrxHelperBase : ObjectPrx
    {
        public static readonly Dictionary<string, string> emptyContext_ = new Dictionary<string, string>();

        internal Communicator communicator_;
        internal Identity identity_;
        internal string facet_ = "";
        internal string host_;
        internal int port_;
        private ObjectDel_ delegate_;

        /// <summary>
        /// Ice's proxyToString writes a mode option such as -t and the transport name, for example
        /// tcp, but this gives no mode and the word default.
        /// </summary>
        public override string ToString() => (identity_.category == "" ? "" : identity_.category + "/") + identity_.name +
            (facet_ == "" ? "" : " -f " + facet_) + ":default -h " + host_ + " -p " + port_;

        public bool ice_isA(string id) => ice_isA(id, null);

        public bool ice_isA(string id, Dictionary<string, string> context__) => getDelegate__(false).ice_isA(id, context__);

        public ObjectPrx ice_facet(string facet)
        {
            ObjectPrxHelperBase p = new ObjectPrxHelperBase();
            p.copyFrom__(this);
            p.facet_ = facet;
            return p;
        }

        public void copyFrom__(ObjectPrx from)
        {
            ObjectPrxHelperBase p = (ObjectPrxHelperBase)from;
            communicator_ = p.communicator_;
            identity_ = p.identity_;
            facet_ = p.facet_;
            host_ = p.host_;
            port_ = p.port_;
        }

        protected virtual ObjectDelM_ createDelegateM__() => new ObjectDelM_();

        protected virtual ObjectDelD_ createDelegateD__() => new ObjectDelD_();

        // A servant of an adapter of this communicator at the proxy's endpoint is called directly.
        protected ObjectDel_ getDelegate__(bool ams__)
        {
            lock(this)
            {
                if(delegate_ == null)
                {
                    Object servant = communicator_.findServant(this);
                    if(servant != null)
                    {
                        ObjectDelD_ d = createDelegateD__();
                        d.proxy__ = this;
                        d.servant__ = servant;
                        delegate_ = d;
                    }
                    else
                    {
                        ObjectDelM_ d = createDelegateM__();
                        d.handler__ = new IceInternal.RequestHandler(this);
                        delegate_ = d;
                    }
                }
                return delegate_;
            }
        }

        // A call that failed on its connection is sent once more, on a new connection.
        protected void handleException__(ObjectDel_ delegate__, LocalException ex, bool sleep, ref int cnt)
        {
            if(!(ex is SocketException) || ++cnt > 1)
            {
                throw ex;
            }
        }

        protected void handleExceptionWrapper__(ObjectDel_ delegate__, IceInternal.LocalExceptionWrapper ex)
        {
            if(!ex.retry())
            {
                throw ex.get();
            }
        }

        // Every proxy made here is twoway.
        protected void checkTwowayOnly__(string name)
        {
        }

        protected void checkAsyncTwowayOnly__(string name)
        {
        }

        public void end__(AsyncResult r, string operation)
        {
            IceInternal.OutgoingAsync outAsync = (IceInternal.OutgoingAsync)r;
            IceInternal.OutgoingAsync.check__(outAsync, this, operation);
            if(!outAsync.wait__())
            {
                outAsync.throwUserException__();
            }
            outAsync.istr__.skipEmptyEncaps();
        }

        internal IceInternal.BasicStream request__(string operation, OperationMode mode, Dictionary<string, string> ctx)
        {
            // The request carries no Ice protocol header (magic, versions, message type, request
            // id), and the facet is a plain string where Ice writes a sequence of at most one
            // string.
            IceInternal.BasicStream os = new IceInternal.BasicStream(communicator_);
            os.writeString(identity_.name);
            os.writeString(identity_.category);
            os.writeString(facet_);
            os.writeString(operation);
            os.writeSize((int)mode);
            ctx = ctx ?? emptyContext_;
            os.writeSize(ctx.Count);
            foreach(KeyValuePair<string, string> e in ctx)
            {
                os.writeString(e.Key);
                os.writeString(e.Value);
            }
            os.startWriteEncaps();
            return os;
        }

        // Sends a request made by request__ and gives the reply's encapsulation (ok), or a user exception's name.
        internal byte[] invoke__(IceInternal.BasicStream os, string operation, out bool ok)
        {
            IceInternal.BasicStream r = new IceInternal.BasicStream(communicator_, communicator_.connection(host_, port_).invoke(os.bytes()));
            int status = r.readSize();
            switch(status)
            {
                case 2:
                    throw new ObjectNotExistException(identity_, facet_, operation);
                case 3:
                    throw new FacetNotExistException(identity_, facet_, operation);
                case 4:
                    throw new OperationNotExistException(identity_, facet_, operation);
                case 5:
                    throw new UnknownException(r.readString());
            }
            ok = status == 0;
            return r.bytes()[4..];
        }
    }

    public class ObjectDelM_ : ObjectDel_
    {
        protected internal IceInternal.RequestHandler handler__;

        public bool ice_isA(string id, Dictionary<string, string> context__)
        {
            IceInternal.Outgoing og__ = handler__.getOutgoing("ice_isA", OperationMode.Nonmutating, context__);
            og__.ostr().writeString(id);
            if(!og__.invoke())
            {
                og__.throwUserException();
            }
            og__.istr().startReadEncaps();
            return og__.istr().readBool();
        }
    }

    public class ObjectDelD_ : ObjectDel_
    {
        protected internal ObjectPrxHelperBase proxy__;
        protected internal Object servant__;

        protected Current initCurrent__(string operation, OperationMode mode, Dictionary<string, string> context__) => new Current
        {
            id = proxy__.identity_,
            facet = proxy__.facet_,
            operation = operation,
            mode = mode,
            ctx = context__ ?? new Dictionary<string, string>()
        };

        public bool ice_isA(string id, Dictionary<string, string> context__) => servant__.ice_isA(id, initCurrent__("ice_isA", OperationMode.Nonmutating, context__));
    }
}

namespace IceInternal
{
    public sealed class RequestHandler
    {
        private readonly Ice.ObjectPrxHelperBase proxy_;

        internal RequestHandler(Ice.ObjectPrxHelperBase proxy) => proxy_ = proxy;

        public Outgoing getOutgoing(string operation, Ice.OperationMode mode, Dictionary<string, string> context) => new Outgoing(proxy_, operation, mode, context);

        // Outgoings are not pooled here.
        public void reclaimOutgoing(Outgoing og)
        {
        }
    }

    public sealed class Outgoing
    {
        private readonly Ice.ObjectPrxHelperBase proxy_;
        private readonly string operation_;
        private readonly BasicStream os_;
        private BasicStream is_;

        internal Outgoing(Ice.ObjectPrxHelperBase proxy, string operation, Ice.OperationMode mode, Dictionary<string, string> context)
        {
            proxy_ = proxy;
            operation_ = operation;
            os_ = proxy.request__(operation, mode, context);
        }

        public BasicStream ostr() => os_;

        public BasicStream istr() => is_;

        public bool invoke()
        {
            os_.endWriteEncaps();
            bool ok;
            byte[] reply = proxy_.invoke__(os_, operation_, out ok);
            is_ = new BasicStream(proxy_.communicator_, reply);
            return ok;
        }

        public void abort(Ice.LocalException ex) => throw ex;

        /// <summary>
        /// As in the asynchronous path, any user exception becomes UnknownUserException with the
        /// name from the reply, where Ice would throw the user exception itself.
        /// </summary>
        public void throwUserException() => throw new Ice.UnknownUserException(is_.readString());
    }

    public sealed class Incoming
    {
        private readonly BasicStream is_;
        private readonly BasicStream os_;

        internal Incoming(BasicStream request, Ice.Communicator communicator)
        {
            is_ = request;
            os_ = new BasicStream(communicator);
            os_.writeSize(0);
            os_.startWriteEncaps();
        }

        public BasicStream istr() => is_;

        public BasicStream ostr() => os_;
    }

    public class LocalExceptionWrapper : System.Exception
    {
        private readonly Ice.LocalException ex_;
        private readonly bool retry_;

        public LocalExceptionWrapper(Ice.LocalException ex, bool retry) : base(ex.Message, ex)
        {
            ex_ = ex;
            retry_ = retry;
        }

        public Ice.LocalException get() => ex_;

        public bool retry() => retry_;
    }
}
