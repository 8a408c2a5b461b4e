// Stand-in for the Ice for .NET 3.4 runtime (no registry serves it): servants, their
// dispatch and the exceptions, written from the calls that Chat.cs and Program.cs make.
using System.Collections.Generic;

namespace Ice
{
    public record struct Identity(string name, string category);

    /// <summary>
    /// Ice also has an Idempotent mode, which is absent here.
    /// </summary>
    public enum OperationMode
    {
        Normal,
        Nonmutating
    }

    /// <summary>
    /// Ice also has DispatchUserException and DispatchAsync; here a user exception leaves
    /// dispatch__ as a thrown exception, and the adapter turns it into reply status 1.
    /// </summary>
    public enum DispatchStatus
    {
        DispatchOK
    }

    public class Current
    {
        public Identity id;
        public string facet = "";
        public string operation;
        public OperationMode mode;
        public Dictionary<string, string> ctx = new Dictionary<string, string>();
    }

    public interface Object
    {
        bool ice_isA(string s, Current current__);
        string[] ice_ids(Current current__);
        string ice_id(Current current__);
        void ice_ping(Current current__);
        DispatchStatus dispatch__(IceInternal.Incoming inS__, Current current__);
    }

    public interface OutputStream
    {
    }

    public interface InputStream
    {
    }

    public abstract class ObjectImpl : Object, System.ICloneable
    {
        public static readonly Current defaultCurrent = new Current();

        public static readonly string[] ids__ = { "::Ice::Object" };

        public object Clone() => MemberwiseClone();

        public static string ice_staticId() => ids__[0];

        public virtual bool ice_isA(string s) => ice_isA(s, defaultCurrent);

        public virtual bool ice_isA(string s, Current current__) => s == ids__[0];

        public virtual string[] ice_ids() => ice_ids(defaultCurrent);

        public virtual string[] ice_ids(Current current__) => ids__;

        public virtual string ice_id() => ice_id(defaultCurrent);

        public virtual string ice_id(Current current__) => ids__[0];

        public virtual void ice_ping(Current current__)
        {
        }

        public static void checkMode__(OperationMode expected, OperationMode received)
        {
            if(expected != received)
            {
                throw new MarshalException { reason = "operation mode " + received + " where " + expected + " is expected" };
            }
        }

        public static DispatchStatus ice_isA___(Object obj__, IceInternal.Incoming inS__, Current current__)
        {
            IceInternal.BasicStream is__ = inS__.istr();
            is__.startReadEncaps();
            string id = is__.readString();
            is__.endReadEncaps();
            inS__.ostr().writeBool(obj__.ice_isA(id, current__));
            return DispatchStatus.DispatchOK;
        }

        public static DispatchStatus ice_ids___(Object obj__, IceInternal.Incoming inS__, Current current__)
        {
            string[] ids = obj__.ice_ids(current__);
            inS__.ostr().writeSize(ids.Length);
            foreach(string id in ids)
            {
                inS__.ostr().writeString(id);
            }
            return DispatchStatus.DispatchOK;
        }

        public static DispatchStatus ice_id___(Object obj__, IceInternal.Incoming inS__, Current current__)
        {
            inS__.ostr().writeString(obj__.ice_id(current__));
            return DispatchStatus.DispatchOK;
        }

        public static DispatchStatus ice_ping___(Object obj__, IceInternal.Incoming inS__, Current current__)
        {
            obj__.ice_ping(current__);
            return DispatchStatus.DispatchOK;
        }

        public virtual DispatchStatus dispatch__(IceInternal.Incoming inS__, Current current__)
        {
            switch(current__.operation)
            {
                case "ice_id":
                    return ice_id___(this, inS__, current__);
                case "ice_ids":
                    return ice_ids___(this, inS__, current__);
                case "ice_isA":
                    return ice_isA___(this, inS__, current__);
                case "ice_ping":
                    return ice_ping___(this, inS__, current__);
            }
            throw new OperationNotExistException(current__.id, current__.facet, current__.operation);
        }

        public virtual void write__(IceInternal.BasicStream os__)
        {
            os__.writeTypeId(ice_staticId());
            os__.startWriteSlice();
            os__.endWriteSlice();
        }

        public virtual void read__(IceInternal.BasicStream is__, bool rid__)
        {
            if(rid__)
            {
                is__.readTypeId();
            }
            is__.startReadSlice();
            is__.endReadSlice();
        }

        public virtual void write__(OutputStream outS__) => throw new MarshalException { reason = "no stream support" };

        public virtual void read__(InputStream inS__, bool rid__) => throw new MarshalException { reason = "no stream support" };
    }

    public abstract class Exception : System.Exception
    {
        protected Exception(string message, System.Exception inner) : base(message, inner)
        {
        }

        public string ice_name() => GetType().FullName.Replace(".", "::");
    }

    public abstract class UserException : Exception
    {
        protected UserException() : base(null, null)
        {
        }
    }

    public class LocalException : Exception
    {
        public LocalException(string message = null, System.Exception inner = null) : base(message, inner)
        {
        }
    }

    public class UnknownException : LocalException
    {
        /// <summary>
        /// The text is kept only as the exception's message, while Ice's UnknownException keeps it
        /// in its public unknown field.
        /// </summary>
        public UnknownException(string unknown) : base(unknown)
        {
        }
    }

    public class UnknownUserException : LocalException
    {
        public UnknownUserException(string unknown, System.Exception inner = null) : base(unknown, inner)
        {
        }
    }

    public class MarshalException : LocalException
    {
        public string reason;

        public override string Message => reason;
    }

    public class SocketException : LocalException
    {
        public SocketException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

    // Nothing listens at the endpoint, or it can't be reached.
    public class ConnectFailedException : SocketException
    {
        public ConnectFailedException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

    public class ConnectionLostException : SocketException
    {
        public ConnectionLostException(System.Exception inner) : base("connection lost", inner)
        {
        }
    }

    public class RequestFailedException : LocalException
    {
        public Identity id;
        public string facet;
        public string operation;

        public RequestFailedException(Identity id, string facet, string operation) : base(operation + " on " + id + " facet '" + facet + "'")
        {
            this.id = id;
            this.facet = facet;
            this.operation = operation;
        }
    }

    public class ObjectNotExistException : RequestFailedException
    {
        public ObjectNotExistException(Identity id, string facet, string operation) : base(id, facet, operation)
        {
        }
    }

    public class FacetNotExistException : RequestFailedException
    {
        public FacetNotExistException(Identity id, string facet, string operation) : base(id, facet, operation)
        {
        }
    }

    public class OperationNotExistException : RequestFailedException
    {
        public OperationNotExistException(Identity id, string facet, string operation) : base(id, facet, operation)
        {
        }
    }
}

namespace IceUtilInternal
{
    public static class StringUtil
    {
        public static readonly IComparer<string> OrdinalStringComparer = System.StringComparer.Ordinal;
    }
}
