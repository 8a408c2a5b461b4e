// Stand-in for the Ice for .NET 3.4 runtime (no registry serves it): asynchronous calls. begin_
// sends the request and awaits the reply on a pool thread; end_ waits for it.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Ice
{
    public delegate void AsyncCallback(AsyncResult r);

    public delegate void ExceptionCallback(Exception ex);

    public interface AsyncResult
    {
        /// <summary>
        /// Only the cookie is exposed here, while Ice's AsyncResult also offers such members as
        /// isCompleted, waitForCompleted, getProxy and getOperation.
        /// </summary>
        object getCookie();
    }

    public interface AsyncResult<T> : AsyncResult
    {
        AsyncResult<T> whenCompleted(T cb, ExceptionCallback excb);
    }
}

namespace IceInternal
{
    public class OutgoingAsync : Ice.AsyncResult
    {
        protected readonly Ice.ObjectPrxHelperBase proxy_;
        protected readonly string operation_;
        private readonly object cookie_;
        private System.Action callbacks_;
        private bool done_;
        private bool ok_;
        private byte[] reply_;
        private Ice.LocalException ex_;

        public BasicStream ostr__;

        protected OutgoingAsync(Ice.ObjectPrxHelperBase proxy, string operation, object cookie)
        {
            proxy_ = proxy;
            operation_ = operation;
            cookie_ = cookie;
        }

        // A new reader of the reply each time, so that every end_ call reads it whole.
        public BasicStream istr__ => new BasicStream(proxy_.communicator_, reply_);

        public object getCookie() => cookie_;

        public void whenCompletedWithAsyncCallback(Ice.AsyncCallback cb) => whenDone(() => cb(this));

        // Runs the action once the call has completed: now, if it has.
        protected void whenDone(System.Action action)
        {
            lock(this)
            {
                if(!done_)
                {
                    callbacks_ += action;
                    return;
                }
            }
            action();
        }

        public void prepare__(string operation, Ice.OperationMode mode, Dictionary<string, string> ctx, bool explicitCtx) => ostr__ = proxy_.request__(operation, mode, ctx);

        public void send__(bool synchronous)
        {
            Task.Run(() =>
            {
                try
                {
                    reply_ = proxy_.invoke__(ostr__, operation_, out ok_);
                }
                catch(Ice.LocalException ex)
                {
                    ex_ = ex;
                }
                complete();
            });
        }

        public void exceptionAsync__(Ice.LocalException ex)
        {
            ex_ = ex;
            Task.Run(complete);
        }

        private void complete()
        {
            System.Action callbacks;
            lock(this)
            {
                done_ = true;
                callbacks = callbacks_;
                Monitor.PulseAll(this);
            }
            callbacks?.Invoke();
        }

        public bool wait__()
        {
            lock(this)
            {
                while(!done_)
                {
                    Monitor.Wait(this);
                }
            }
            if(ex_ != null)
            {
                throw ex_;
            }
            return ok_;
        }

        /// <summary>
        /// Any user exception ends here as UnknownUserException carrying the exception's name read
        /// from the reply, whereas Ice would unmarshal and throw the declared user exception
        /// itself.
        /// </summary>
        public void throwUserException__() => throw new Ice.UnknownUserException(istr__.readString());

        public static void check__(OutgoingAsync r, Ice.ObjectPrx prx, string operation)
        {
            if(r.proxy_ != prx || r.operation_ != operation)
            {
                throw new System.ArgumentException("the result is not that of " + operation + " on this proxy");
            }
        }
    }

    public abstract class OutgoingAsync<T> : OutgoingAsync, Ice.AsyncResult<T>
    {
        protected OutgoingAsync(Ice.ObjectPrxHelperBase proxy, string operation, object cookie) : base(proxy, operation, cookie)
        {
        }

        public Ice.AsyncResult<T> whenCompleted(T cb, Ice.ExceptionCallback excb)
        {
            whenDone(() => completed__(cb, excb));
            return this;
        }

        protected abstract void completed__(T cb, Ice.ExceptionCallback excb);
    }

    public class TwowayOutgoingAsync<T> : OutgoingAsync<T>
    {
        private readonly System.Action<Ice.AsyncResult, T, Ice.ExceptionCallback> completed_;

        public TwowayOutgoingAsync(Ice.ObjectPrxHelperBase proxy, string operation, System.Action<Ice.AsyncResult, T, Ice.ExceptionCallback> completed, object cookie) : base(proxy, operation, cookie)
        {
            completed_ = completed;
        }

        protected override void completed__(T cb, Ice.ExceptionCallback excb) => completed_(this, cb, excb);
    }

    // A call with no result: on a twoway proxy it still waits for the reply.
    public class OnewayOutgoingAsync<T> : OutgoingAsync<T>
    {
        private readonly System.Action<T> completed_;

        public OnewayOutgoingAsync(Ice.ObjectPrxHelperBase proxy, string operation, System.Action<T> completed, object cookie) : base(proxy, operation, cookie)
        {
            completed_ = completed;
        }

        protected override void completed__(T cb, Ice.ExceptionCallback excb)
        {
            try
            {
                proxy_.end__(this, operation_);
            }
            catch(Ice.Exception ex)
            {
                if(excb != null)
                {
                    excb(ex);
                }
                return;
            }
            completed_(cb);
        }
    }
}
