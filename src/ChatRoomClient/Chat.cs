/*
 * Client and server plumbing for a chat service over Ice: the Room interface carries login, logout
 * and sendMessage calls made with a user name and text, and MessageReceiver carries onMessage
 * calls made with a sender and a message. Callers hold RoomPrx and MessageReceiverPrx proxies,
 * whose helper classes forward each call to a delegate: the DelM_ classes marshal the call into a
 * request, and the DelD_ classes call a servant in the same process directly. On the serving side,
 * the Disp_ base classes find the incoming operation name by binary search, unmarshal its
 * arguments and call the abstract method that a subclass implements. Arguments must be read back
 * in the order the proxy side writes them. The sorted name tables must stay in ordinal order, or
 * the searches fail.
 */
using _System = global::System;
using _Microsoft = global::Microsoft;
#pragma warning disable 1591

namespace Chat
{

    /// <summary>
    /// Servant-side contract for receiving a message. The Ice.Current argument carries the dispatch
    /// details, such as the identity, facet and operation name that dispatch__ puts into its
    /// OperationNotExistException.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.4.1")]
    public interface MessageReceiver : Ice.Object
    {
        void onMessage(string sender, string msg, Ice.Current current__);
    }

    /// <summary>
    /// Servant-side contract of the room. RoomDisp_ implements the framework part and leaves these
    /// three methods abstract for the server to supply; login is the only operation with a result.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.4.1")]
    public interface Room : Ice.Object
    {
        bool login(string user, Chat.MessageReceiverPrx receiver, Ice.Current current__);

        void logout(string user, Ice.Current current__);

        void sendMessage(string user, string message, Ice.Current current__);
    }

    /// <summary>
    /// Success callbacks for the typed begin_ overloads. Each one takes the operation's results, so
    /// only Callback_Room_login has a parameter: the bool that end_login reads from the reply.
    /// </summary>
    public delegate void Callback_MessageReceiver_onMessage();

    public delegate void Callback_Room_login(bool ret__);

    public delegate void Callback_Room_logout();

    public delegate void Callback_Room_sendMessage();

    /// <summary>
    /// Client view of a receiver. Each operation has a blocking form, optionally with a per-call
    /// context, and an asynchronous begin_/end_ pair; the begin_ forms that take an AsyncCallback
    /// and cookie return the untyped Ice.AsyncResult instead of the typed one.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.4.1")]
    public interface MessageReceiverPrx : Ice.ObjectPrx
    {
        void onMessage(string sender, string msg);
        void onMessage(string sender, string msg, global::System.Collections.Generic.Dictionary<string, string> context__);

        Ice.AsyncResult<Chat.Callback_MessageReceiver_onMessage> begin_onMessage(string sender, string msg);
        Ice.AsyncResult<Chat.Callback_MessageReceiver_onMessage> begin_onMessage(string sender, string msg, global::System.Collections.Generic.Dictionary<string, string> ctx__);
        Ice.AsyncResult begin_onMessage(string sender, string msg, Ice.AsyncCallback cb__, object cookie__);
        Ice.AsyncResult begin_onMessage(string sender, string msg, global::System.Collections.Generic.Dictionary<string, string> ctx__, Ice.AsyncCallback cb__, object cookie__);
        /// <summary>
        /// Takes the result of a begin_onMessage call on this proxy. end__ receives the operation
        /// name along with it, the same pairing that end_login checks explicitly through check__.
        /// </summary>
        void end_onMessage(Ice.AsyncResult r__);
    }

    /// <summary>
    /// Client view of the room. login returns a bool, so its end_login returns one too, while
    /// logout and sendMessage return nothing.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.4.1")]
    public interface RoomPrx : Ice.ObjectPrx
    {
        bool login(string user, Chat.MessageReceiverPrx receiver);
        bool login(string user, Chat.MessageReceiverPrx receiver, global::System.Collections.Generic.Dictionary<string, string> context__);

        Ice.AsyncResult<Chat.Callback_Room_login> begin_login(string user, Chat.MessageReceiverPrx receiver);
        Ice.AsyncResult<Chat.Callback_Room_login> begin_login(string user, Chat.MessageReceiverPrx receiver, global::System.Collections.Generic.Dictionary<string, string> ctx__);
        Ice.AsyncResult begin_login(string user, Chat.MessageReceiverPrx receiver, Ice.AsyncCallback cb__, object cookie__);
        Ice.AsyncResult begin_login(string user, Chat.MessageReceiverPrx receiver, global::System.Collections.Generic.Dictionary<string, string> ctx__, Ice.AsyncCallback cb__, object cookie__);
        bool end_login(Ice.AsyncResult r__);

        void logout(string user);
        void logout(string user, global::System.Collections.Generic.Dictionary<string, string> context__);

        Ice.AsyncResult<Chat.Callback_Room_logout> begin_logout(string user);
        Ice.AsyncResult<Chat.Callback_Room_logout> begin_logout(string user, global::System.Collections.Generic.Dictionary<string, string> ctx__);
        Ice.AsyncResult begin_logout(string user, Ice.AsyncCallback cb__, object cookie__);
        Ice.AsyncResult begin_logout(string user, global::System.Collections.Generic.Dictionary<string, string> ctx__, Ice.AsyncCallback cb__, object cookie__);
        void end_logout(Ice.AsyncResult r__);

        void sendMessage(string user, string message);
        void sendMessage(string user, string message, global::System.Collections.Generic.Dictionary<string, string> context__);

        Ice.AsyncResult<Chat.Callback_Room_sendMessage> begin_sendMessage(string user, string message);
        Ice.AsyncResult<Chat.Callback_Room_sendMessage> begin_sendMessage(string user, string message, global::System.Collections.Generic.Dictionary<string, string> ctx__);
        Ice.AsyncResult begin_sendMessage(string user, string message, Ice.AsyncCallback cb__, object cookie__);
        Ice.AsyncResult begin_sendMessage(string user, string message, global::System.Collections.Generic.Dictionary<string, string> ctx__, Ice.AsyncCallback cb__, object cookie__);
        void end_sendMessage(Ice.AsyncResult r__);
    }

    /// <summary>
    /// Contract the proxy helpers call once they have a delegate. Each method takes the context
    /// that the proxy has already resolved, which is null only when the caller gave none.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.4.1")]
    public interface MessageReceiverDel_ : Ice.ObjectDel_
    {
        void onMessage(string sender, string msg, global::System.Collections.Generic.Dictionary<string, string> context__);
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.4.1")]
    public interface RoomDel_ : Ice.ObjectDel_
    {
        bool login(string user, Chat.MessageReceiverPrx receiver, global::System.Collections.Generic.Dictionary<string, string> context__);

        void logout(string user, global::System.Collections.Generic.Dictionary<string, string> context__);

        void sendMessage(string user, string message, global::System.Collections.Generic.Dictionary<string, string> context__);
    }

    /// <summary>
    /// Base class for a receiver servant. The server subclasses it and implements onMessage, while
    /// this class answers the standard ice_ operations from ids__ and routes incoming requests
    /// through dispatch__.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.4.1")]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public abstract class MessageReceiverDisp_ : Ice.ObjectImpl, MessageReceiver, _System.ICloneable
    {
        public abstract void onMessage(string sender, string msg, Ice.Current current__);

        /// <summary>
        /// Convenience overload for calling the servant locally without a real request. It supplies
        /// the shared defaultCurrent instead of a Current built for an actual dispatch.
        /// </summary>
        public void
        onMessage(string sender, string msg)
        {
            onMessage(sender, msg, Ice.ObjectImpl.defaultCurrent);
        }

        /// <summary>
        /// Type ids this servant claims, most derived first so that ice_id can return element 0.
        /// The array must stay in ordinal order because ice_isA binary-searches it;
        /// "::Chat::MessageReceiver" sorts before "::Ice::Object" because 'C' precedes 'I'.
        /// </summary>
        public new static readonly string[] ids__ =
        {
            "::Chat::MessageReceiver",
            "::Ice::Object"
        };

        public override bool ice_isA(string s)
        {
            // Example: "::Ice::Object" is found at index 1, giving true; any id not in the array
            // yields a negative index and false.
            return _System.Array.BinarySearch(ids__, s, IceUtilInternal.StringUtil.OrdinalStringComparer) >= 0;
        }

        /// <summary>
        /// Same search as the overload above; the Current of the request does not affect the
        /// answer.
        /// </summary>
        public override bool ice_isA(string s, Ice.Current current__)
        {
            return _System.Array.BinarySearch(ids__, s, IceUtilInternal.StringUtil.OrdinalStringComparer) >= 0;
        }

        /// <summary>
        /// Returns the shared static array itself, so a caller that changed its contents would
        /// change what ice_isA and ice_id report for every instance.
        /// </summary>
        public override string[] ice_ids()
        {
            return ids__;
        }

        public override string[] ice_ids(Ice.Current current__)
        {
            return ids__;
        }

        public override string ice_id()
        {
            return ids__[0];
        }

        public override string ice_id(Ice.Current current__)
        {
            return ids__[0];
        }

        /// <summary>
        /// Static form for use where no instance is at hand, as when write__ writes the type id.
        /// </summary>
        public static new string ice_staticId()
        {
            return ids__[0];
        }
        
        /// <summary>
        /// Unmarshals one onMessage request and calls the servant. checkMode__ compares the Normal
        /// mode declared here with the mode the caller sent. Both strings are read inside one
        /// encapsulation in the order the proxy side writes them, sender then msg, so swapping
        /// either side would swap the values. No reply values are written because the operation
        /// returns nothing.
        /// </summary>
        public static Ice.DispatchStatus onMessage___(MessageReceiver obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            checkMode__(Ice.OperationMode.Normal, current__.mode);
            IceInternal.BasicStream istr__ = inS__.istr();
            istr__.startReadEncaps();
            string iceP_sender;
            string iceP_msg;
            iceP_sender = istr__.readString();
            iceP_msg = istr__.readString();
            istr__.endReadEncaps();
            // An exception thrown by the servant leaves this method before DispatchOK is returned
            // and passes to whoever called dispatch__.
            obj__.onMessage(iceP_sender, iceP_msg, current__);
            return Ice.DispatchStatus.DispatchOK;
        }

        /// <summary>
        /// Operation names this servant can dispatch, in ordinal order so that dispatch__ can
        /// binary-search them; each index must match its case number in dispatch__. Adding an
        /// operation means inserting its name at its sorted position and renumbering every case
        /// after it.
        /// </summary>
        private static string[] all__=
        {
            "ice_id",
            "ice_ids",
            "ice_isA",
            "ice_ping",
            "onMessage"
        };

        public override Ice.DispatchStatus
        dispatch__(IceInternal.Incoming inS__, Ice.Current current__)
        {
            // Example: operation "ice_ping" is found at index 3 and handled by case 3; a name such
            // as "login" is absent, so the position is negative.
            int pos = _System.Array.BinarySearch(all__, current__.operation, IceUtilInternal.StringUtil.OrdinalStringComparer);
            if(pos < 0)
            {
                // Unknown names are reported with the target identity, facet and operation taken
                // from current__.
                throw new Ice.OperationNotExistException(current__.id, current__.facet, current__.operation);
            }

            switch(pos)
            {
                case 0:
                {
                    // Cases 0 to 3 pass the standard operations to handlers in the base class,
                    // with this instance as the target.
                    return ice_id___(this, inS__, current__);
                }
                case 1:
                {
                    return ice_ids___(this, inS__, current__);
                }
                case 2:
                {
                    return ice_isA___(this, inS__, current__);
                }
                case 3:
                {
                    return ice_ping___(this, inS__, current__);
                }
                case 4:
                {
                    return onMessage___(this, inS__, current__);
                }
            }

            // Reached only if the search returns a position with no case, which cannot happen
            // while the cases cover indices 0 to 4. The assert flags it in debug builds, and the
            // throw still ends the call in release builds.
            _System.Diagnostics.Debug.Assert(false);
            throw new Ice.OperationNotExistException(current__.id, current__.facet, current__.operation);
        }

        #region Marshaling support

        /// <summary>
        /// Writes the type id, then an empty slice because the interface has no data members, then
        /// the base class's part. read__ consumes the same pieces in the same order.
        /// </summary>
        public override void write__(IceInternal.BasicStream os__)
        {
            os__.writeTypeId(ice_staticId());
            os__.startWriteSlice();
            os__.endWriteSlice();
            base.write__(os__);
        }

        public override void read__(IceInternal.BasicStream is__, bool rid__)
        {
            // rid__ says whether this method should consume the type id from the stream; the call
            // to the base part passes true unconditionally.
            if(rid__)
            {
                is__.readTypeId();
            }
            is__.startReadSlice();
            is__.endReadSlice();
            base.read__(is__, true);
        }

        /// <summary>
        /// The public Ice.OutputStream and Ice.InputStream API is not supported for this type, so
        /// both of these overloads always throw a MarshalException with a fixed reason.
        /// </summary>
        public override void write__(Ice.OutputStream outS__)
        {
            Ice.MarshalException ex = new Ice.MarshalException();
            ex.reason = "type Chat::MessageReceiver was not generated with stream support";
            throw ex;
        }

        public override void read__(Ice.InputStream inS__, bool rid__)
        {
            Ice.MarshalException ex = new Ice.MarshalException();
            ex.reason = "type Chat::MessageReceiver was not generated with stream support";
            throw ex;
        }

        #endregion
    }

    /// <summary>
    /// Concrete proxy for MessageReceiver. Each public overload funnels into one private method per
    /// style, which takes an explicitContext__ flag to tell a missing context from a supplied one.
    /// The cast methods build instances of this class by copying another proxy's state.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.4.1")]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public sealed class MessageReceiverPrxHelper : Ice.ObjectPrxHelperBase, MessageReceiverPrx
    {
        #region Synchronous operations

        public void onMessage(string sender, string msg)
        {
            onMessage(sender, msg, null, false);
        }

        public void onMessage(string sender, string msg, global::System.Collections.Generic.Dictionary<string, string> context__)
        {
            onMessage(sender, msg, context__, true);
        }

        /// <summary>
        /// Blocking implementation. The loop repeats the call until it returns or a handler throws:
        /// a fresh delegate is fetched on each pass, and cnt__ is passed by reference so the retry
        /// count carries over from one pass to the next.
        /// </summary>
        private void onMessage(string sender, string msg, global::System.Collections.Generic.Dictionary<string, string> context__, bool explicitContext__)
        {
            if(explicitContext__ && context__ == null)
            {
                // An explicitly passed null context becomes the shared empty context, so only the
                // overloads without a context forward null.
                context__ = Ice.ObjectPrxHelperBase.emptyContext_;
            }
            int cnt__ = 0;
            while(true)
            {
                Ice.ObjectDel_ delBase__ = null;
                try
                {
                    // getDelegate__ yields one of the delegates made by createDelegateM__ or
                    // createDelegateD__, and both implement MessageReceiverDel_, so the cast
                    // holds.
                    delBase__ = getDelegate__(false);
                    MessageReceiverDel_ del__ = (MessageReceiverDel_)delBase__;
                    del__.onMessage(sender, msg, context__);
                    return;
                }
                catch(IceInternal.LocalExceptionWrapper ex__)
                {
                    // Wrapped exceptions come from the delegate after the request has been
                    // invoked, because MessageReceiverDelM_ raises them while reading the reply.
                    // They go to a separate handler that takes no retry counter.
                    handleExceptionWrapper__(delBase__, ex__);
                }
                catch(Ice.LocalException ex__)
                {
                    // If this returns instead of throwing, the while loop makes another attempt
                    // with the updated cnt__.
                    handleException__(delBase__, ex__, true, ref cnt__);
                }
            }
        }
        #endregion

        #region Asynchronous operations

        /// <summary>
        /// The four public begin_ overloads differ only in whether a context and an AsyncCallback
        /// with a cookie are given; whatever is missing is passed as null, with explicitContext__
        /// false when no context was given.
        /// </summary>
        public Ice.AsyncResult<Callback_MessageReceiver_onMessage> begin_onMessage(string sender, string msg)
        {
            return begin_onMessage(sender, msg, null, false, null, null);
        }

        public Ice.AsyncResult<Callback_MessageReceiver_onMessage> begin_onMessage(string sender, string msg, global::System.Collections.Generic.Dictionary<string, string> ctx__)
        {
            return begin_onMessage(sender, msg, ctx__, true, null, null);
        }

        public Ice.AsyncResult begin_onMessage(string sender, string msg, Ice.AsyncCallback cb__, object cookie__)
        {
            return begin_onMessage(sender, msg, null, false, cb__, cookie__);
        }

        public Ice.AsyncResult begin_onMessage(string sender, string msg, global::System.Collections.Generic.Dictionary<string, string> ctx__, Ice.AsyncCallback cb__, object cookie__)
        {
            return begin_onMessage(sender, msg, ctx__, true, cb__, cookie__);
        }

        public void end_onMessage(Ice.AsyncResult r__)
        {
            end__(r__, __onMessage_name);
        }

        /// <summary>
        /// Single source for the operation name used by both the async request and end_onMessage,
        /// so the two stay matched.
        /// </summary>
        private const string __onMessage_name = "onMessage";

        /// <summary>
        /// Builds and sends the request without blocking. The result object is created first with
        /// onMessage_completed__ as its completion handler, and cb__, if given, is attached before
        /// anything is sent.
        /// </summary>
        private Ice.AsyncResult<Callback_MessageReceiver_onMessage> begin_onMessage(string sender, string msg, global::System.Collections.Generic.Dictionary<string, string> ctx__, bool explicitContext__, Ice.AsyncCallback cb__, object cookie__)
        {
            IceInternal.OnewayOutgoingAsync<Callback_MessageReceiver_onMessage> result__ = new IceInternal.OnewayOutgoingAsync<Callback_MessageReceiver_onMessage>(this, __onMessage_name, onMessage_completed__, cookie__);
            if(cb__ != null)
            {
                result__.whenCompletedWithAsyncCallback(cb__);
            }
            try
            {
                // Parameters are written after prepare__ and before endWriteEncaps closes the
                // encapsulation, in the order sender then msg that onMessage___ reads.
                result__.prepare__(__onMessage_name, Ice.OperationMode.Normal, ctx__, explicitContext__);
                IceInternal.BasicStream os__ = result__.ostr__;
                os__.writeString(sender);
                os__.writeString(msg);
                os__.endWriteEncaps();
                result__.send__(true);
            }
            catch(Ice.LocalException ex__)
            {
                // Local exceptions raised while preparing or sending are handed to the result
                // rather than thrown, and the result is still returned, so the caller sees the
                // failure through it.
                result__.exceptionAsync__(ex__);
            }
            return result__;
        }

        /// <summary>
        /// Completion handler for the typed result. onMessage has no results to pass, so this only
        /// invokes the success callback when one was registered.
        /// </summary>
        private void onMessage_completed__(Callback_MessageReceiver_onMessage cb__)
        {
            if(cb__ != null)
            {
                cb__.Invoke();
            }
        }

        #endregion

        #region Checked and unchecked cast operations

        /// <summary>
        /// Returns null for a null proxy. If b already implements MessageReceiverPrx it is returned
        /// unchanged, with no remote call. Otherwise ice_isA asks the target object, and on success
        /// a new helper copies b's state. A target of another type yields null, while failures of
        /// the ice_isA call itself propagate to the caller.
        /// </summary>
        public static MessageReceiverPrx checkedCast(Ice.ObjectPrx b)
        {
            if(b == null)
            {
                return null;
            }
            MessageReceiverPrx d = b as MessageReceiverPrx;
            if(d == null && b.ice_isA("::Chat::MessageReceiver"))
            {
                MessageReceiverPrxHelper h = new MessageReceiverPrxHelper();
                h.copyFrom__(b);
                d = h;
            }
            return d;
        }

        /// <summary>
        /// Same as the one-argument form, except that ctx is sent with the ice_isA request.
        /// </summary>
        public static MessageReceiverPrx checkedCast(Ice.ObjectPrx b, global::System.Collections.Generic.Dictionary<string, string> ctx)
        {
            if(b == null)
            {
                return null;
            }
            MessageReceiverPrx d = b as MessageReceiverPrx;
            if(d == null && b.ice_isA("::Chat::MessageReceiver", ctx))
            {
                MessageReceiverPrxHelper h = new MessageReceiverPrxHelper();
                h.copyFrom__(b);
                d = h;
            }
            return d;
        }

        /// <summary>
        /// Facet form: the check always goes to the target through the proxy for facet f, even when
        /// b is already typed. A missing facet gives null instead of an exception.
        /// </summary>
        public static MessageReceiverPrx checkedCast(Ice.ObjectPrx b, string f)
        {
            if(b == null)
            {
                return null;
            }
            Ice.ObjectPrx bb = b.ice_facet(f);
            try
            {
                if(bb.ice_isA("::Chat::MessageReceiver"))
                {
                    MessageReceiverPrxHelper h = new MessageReceiverPrxHelper();
                    h.copyFrom__(bb);
                    return h;
                }
            }
            catch(Ice.FacetNotExistException)
            {
            }
            return null;
        }

        public static MessageReceiverPrx checkedCast(Ice.ObjectPrx b, string f, global::System.Collections.Generic.Dictionary<string, string> ctx)
        {
            if(b == null)
            {
                return null;
            }
            Ice.ObjectPrx bb = b.ice_facet(f);
            try
            {
                if(bb.ice_isA("::Chat::MessageReceiver", ctx))
                {
                    MessageReceiverPrxHelper h = new MessageReceiverPrxHelper();
                    h.copyFrom__(bb);
                    return h;
                }
            }
            catch(Ice.FacetNotExistException)
            {
            }
            return null;
        }

        /// <summary>
        /// Makes no remote check. An already typed proxy is returned unchanged, and anything else
        /// is wrapped in a new helper whatever the target's type, so the type is never verified
        /// here.
        /// </summary>
        public static MessageReceiverPrx uncheckedCast(Ice.ObjectPrx b)
        {
            if(b == null)
            {
                return null;
            }
            MessageReceiverPrx d = b as MessageReceiverPrx;
            if(d == null)
            {
                MessageReceiverPrxHelper h = new MessageReceiverPrxHelper();
                h.copyFrom__(b);
                d = h;
            }
            return d;
        }

        /// <summary>
        /// Unlike the one-argument form, this always builds a new helper, for the facet proxy of b.
        /// </summary>
        public static MessageReceiverPrx uncheckedCast(Ice.ObjectPrx b, string f)
        {
            if(b == null)
            {
                return null;
            }
            Ice.ObjectPrx bb = b.ice_facet(f);
            MessageReceiverPrxHelper h = new MessageReceiverPrxHelper();
            h.copyFrom__(bb);
            return h;
        }
        #endregion

        /// <summary>
        /// Factory for the delegate that marshals each call into an outgoing request.
        /// </summary>
        protected override Ice.ObjectDelM_ createDelegateM__()
        {
            return new MessageReceiverDelM_();
        }

        /// <summary>
        /// Factory for the delegate that calls a servant in the same process directly. Both
        /// factories are protected overrides that the base class calls.
        /// </summary>
        protected override Ice.ObjectDelD_ createDelegateD__()
        {
            return new MessageReceiverDelD_();
        }

        /// <summary>
        /// Static marshaling helpers used when a MessageReceiverPrx is an argument, as in login.
        /// read__ returns null when the stream holds no proxy, and otherwise returns a new helper
        /// copying the proxy that was read.
        /// </summary>
        public static void write__(IceInternal.BasicStream os__, MessageReceiverPrx v__)
        {
            os__.writeProxy(v__);
        }

        public static MessageReceiverPrx read__(IceInternal.BasicStream is__)
        {
            Ice.ObjectPrx proxy = is__.readProxy();
            if(proxy != null)
            {
                MessageReceiverPrxHelper result = new MessageReceiverPrxHelper();
                result.copyFrom__(proxy);
                return result;
            }
            return null;
        }
    }

    /// <summary>
    /// Marshals a dictionary from user name to receiver proxy as a size followed by key and value
    /// pairs. A null dictionary is written as size 0, so it reads back as an empty dictionary, not
    /// null.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.4.1")]
    public sealed class UserListHelper
    {
        public static void write(IceInternal.BasicStream os__, global::System.Collections.Generic.Dictionary<string, Chat.MessageReceiverPrx> v__)
        {
            if(v__ == null)
            {
                os__.writeSize(0);
            }
            else
            {
                // Example: a dictionary holding "a" mapped to p1 and "b" mapped to p2 writes size
                // 2, then "a", p1, "b", p2, in the dictionary's enumeration order.
                os__.writeSize(v__.Count);
                foreach(global::System.Collections.Generic.KeyValuePair<string, Chat.MessageReceiverPrx> e__ in v__)
                {
                    os__.writeString(e__.Key);
                    Chat.MessageReceiverPrxHelper.write__(os__, e__.Value);
                }
            }
        }

        public static global::System.Collections.Generic.Dictionary<string, Chat.MessageReceiverPrx> read(IceInternal.BasicStream is__)
        {
            int sz__ = is__.readSize();
            global::System.Collections.Generic.Dictionary<string, Chat.MessageReceiverPrx> r__ = new global::System.Collections.Generic.Dictionary<string, Chat.MessageReceiverPrx>();
            for(int i__ = 0; i__ < sz__; ++i__)
            {
                string k__;
                Chat.MessageReceiverPrx v__;
                k__ = is__.readString();
                v__ = Chat.MessageReceiverPrxHelper.read__(is__);
                // Assignment through the indexer means that a key repeated in the stream
                // overwrites its earlier entry instead of throwing.
                r__[k__] = v__;
            }
            return r__;
        }
    }

    /// <summary>
    /// Concrete proxy for Room, built the same way as MessageReceiverPrxHelper. login differs from
    /// the other two operations because it returns a bool, so it is checked for two-way use and
    /// reads a value from the reply.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.4.1")]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public sealed class RoomPrxHelper : Ice.ObjectPrxHelperBase, RoomPrx
    {
        #region Synchronous operations

        public bool login(string user, MessageReceiverPrx receiver)
        {
            return login(user, receiver, null, false);
        }

        public bool login(string user, MessageReceiverPrx receiver, global::System.Collections.Generic.Dictionary<string, string> context__)
        {
            return login(user, receiver, context__, true);
        }

        /// <summary>
        /// Same context handling and retry loop as the receiver's blocking path. The value the
        /// delegate returns is returned straight out of the loop.
        /// </summary>
        private bool login(string user, MessageReceiverPrx receiver, global::System.Collections.Generic.Dictionary<string, string> context__, bool explicitContext__)
        {
            if(explicitContext__ && context__ == null)
            {
                context__ = Ice.ObjectPrxHelperBase.emptyContext_;
            }
            int cnt__ = 0;
            while(true)
            {
                Ice.ObjectDel_ delBase__ = null;
                try
                {
                    // Runs on every pass, before a delegate is fetched, because a bool result has
                    // to come back and the proxy must be able to receive it.
                    checkTwowayOnly__(__login_name);
                    delBase__ = getDelegate__(false);
                    RoomDel_ del__ = (RoomDel_)delBase__;
                    return del__.login(user, receiver, context__);
                }
                catch(IceInternal.LocalExceptionWrapper ex__)
                {
                    handleExceptionWrapper__(delBase__, ex__);
                }
                catch(Ice.LocalException ex__)
                {
                    handleException__(delBase__, ex__, true, ref cnt__);
                }
            }
        }

        public void logout(string user)
        {
            logout(user, null, false);
        }

        public void logout(string user, global::System.Collections.Generic.Dictionary<string, string> context__)
        {
            logout(user, context__, true);
        }

        /// <summary>
        /// Blocking logout with the same context handling and retry loop. Nothing is returned, so
        /// the loop ends with a bare return once the delegate call completes.
        /// </summary>
        private void logout(string user, global::System.Collections.Generic.Dictionary<string, string> context__, bool explicitContext__)
        {
            if(explicitContext__ && context__ == null)
            {
                context__ = Ice.ObjectPrxHelperBase.emptyContext_;
            }
            int cnt__ = 0;
            while(true)
            {
                Ice.ObjectDel_ delBase__ = null;
                try
                {
                    delBase__ = getDelegate__(false);
                    RoomDel_ del__ = (RoomDel_)delBase__;
                    del__.logout(user, context__);
                    return;
                }
                catch(IceInternal.LocalExceptionWrapper ex__)
                {
                    handleExceptionWrapper__(delBase__, ex__);
                }
                catch(Ice.LocalException ex__)
                {
                    handleException__(delBase__, ex__, true, ref cnt__);
                }
            }
        }

        public void sendMessage(string user, string message)
        {
            sendMessage(user, message, null, false);
        }

        public void sendMessage(string user, string message, global::System.Collections.Generic.Dictionary<string, string> context__)
        {
            sendMessage(user, message, context__, true);
        }

        /// <summary>
        /// Blocking sendMessage. user and message go to the delegate, which writes them in that
        /// order.
        /// </summary>
        private void sendMessage(string user, string message, global::System.Collections.Generic.Dictionary<string, string> context__, bool explicitContext__)
        {
            if(explicitContext__ && context__ == null)
            {
                context__ = Ice.ObjectPrxHelperBase.emptyContext_;
            }
            int cnt__ = 0;
            while(true)
            {
                Ice.ObjectDel_ delBase__ = null;
                try
                {
                    delBase__ = getDelegate__(false);
                    RoomDel_ del__ = (RoomDel_)delBase__;
                    del__.sendMessage(user, message, context__);
                    return;
                }
                catch(IceInternal.LocalExceptionWrapper ex__)
                {
                    handleExceptionWrapper__(delBase__, ex__);
                }
                catch(Ice.LocalException ex__)
                {
                    handleException__(delBase__, ex__, true, ref cnt__);
                }
            }
        }
        #endregion

        #region Asynchronous operations

        public Ice.AsyncResult<Callback_Room_login> begin_login(string user, MessageReceiverPrx receiver)
        {
            return begin_login(user, receiver, null, false, null, null);
        }

        public Ice.AsyncResult<Callback_Room_login> begin_login(string user, MessageReceiverPrx receiver, global::System.Collections.Generic.Dictionary<string, string> ctx__)
        {
            return begin_login(user, receiver, ctx__, true, null, null);
        }

        public Ice.AsyncResult begin_login(string user, MessageReceiverPrx receiver, Ice.AsyncCallback cb__, object cookie__)
        {
            return begin_login(user, receiver, null, false, cb__, cookie__);
        }

        public Ice.AsyncResult begin_login(string user, MessageReceiverPrx receiver, global::System.Collections.Generic.Dictionary<string, string> ctx__, Ice.AsyncCallback cb__, object cookie__)
        {
            return begin_login(user, receiver, ctx__, true, cb__, cookie__);
        }

        /// <summary>
        /// Finishes an asynchronous login. r__ must be the result of begin_login on this proxy, and
        /// check__ verifies it against this proxy and the operation name before any waiting.
        /// </summary>
        public bool end_login(Ice.AsyncResult r__)
        {
            IceInternal.OutgoingAsync outAsync__ = (IceInternal.OutgoingAsync)r__;
            IceInternal.OutgoingAsync.check__(outAsync__, this, __login_name);
            // When wait__ returns false, the reply holds a user exception. login declares none, so
            // any such exception is rethrown as UnknownUserException, which carries its name and
            // the original as the inner exception.
            if(!outAsync__.wait__())
            {
                try
                {
                    outAsync__.throwUserException__();
                }
                catch(Ice.UserException ex__)
                {
                    throw new Ice.UnknownUserException(ex__.ice_name(), ex__);
                }
            }
            bool ret__;
            {
                IceInternal.BasicStream is__ = outAsync__.istr__;
                // The bool is the only thing in the reply encapsulation, mirroring what login___
                // writes on the server.
                is__.startReadEncaps();
                ret__ = is__.readBool();
                is__.endReadEncaps();
            }
            return ret__;
        }

        private const string __login_name = "login";

        /// <summary>
        /// Unlike the other begin_ methods, checkAsyncTwowayOnly__ runs before the try. A proxy
        /// that cannot carry a reply therefore makes this method throw to its caller instead of
        /// completing the result with an error. A TwowayOutgoingAsync is used because a reply
        /// carrying the result is expected.
        /// </summary>
        private Ice.AsyncResult<Callback_Room_login> begin_login(string user, MessageReceiverPrx receiver, global::System.Collections.Generic.Dictionary<string, string> ctx__, bool explicitContext__, Ice.AsyncCallback cb__, object cookie__)
        {
            checkAsyncTwowayOnly__(__login_name);
            IceInternal.TwowayOutgoingAsync<Callback_Room_login> result__ = new IceInternal.TwowayOutgoingAsync<Callback_Room_login>(this, __login_name, login_completed__, cookie__);
            if(cb__ != null)
            {
                result__.whenCompletedWithAsyncCallback(cb__);
            }
            try
            {
                result__.prepare__(__login_name, Ice.OperationMode.Normal, ctx__, explicitContext__);
                IceInternal.BasicStream os__ = result__.ostr__;
                os__.writeString(user);
                // The receiver proxy is written after the user name, the order in which login___
                // reads them.
                Chat.MessageReceiverPrxHelper.write__(os__, receiver);
                os__.endWriteEncaps();
                result__.send__(true);
            }
            catch(Ice.LocalException ex__)
            {
                result__.exceptionAsync__(ex__);
            }
            return result__;
        }

        /// <summary>
        /// Turns the outcome into callbacks. Any Ice.Exception from end_login goes to excb__ and is
        /// dropped if no exception callback was set; only on success is cb__ given the returned
        /// bool. Exceptions not derived from Ice.Exception are not caught here.
        /// </summary>
        private void login_completed__(Ice.AsyncResult r__, Callback_Room_login cb__, Ice.ExceptionCallback excb__)
        {
            bool ret__;
            try
            {
                ret__ = end_login(r__);
            }
            catch(Ice.Exception ex__)
            {
                if(excb__ != null)
                {
                    excb__(ex__);
                }
                return;
            }
            if(cb__ != null)
            {
                cb__(ret__);
            }
        }

        public Ice.AsyncResult<Callback_Room_logout> begin_logout(string user)
        {
            return begin_logout(user, null, false, null, null);
        }

        public Ice.AsyncResult<Callback_Room_logout> begin_logout(string user, global::System.Collections.Generic.Dictionary<string, string> ctx__)
        {
            return begin_logout(user, ctx__, true, null, null);
        }

        public Ice.AsyncResult begin_logout(string user, Ice.AsyncCallback cb__, object cookie__)
        {
            return begin_logout(user, null, false, cb__, cookie__);
        }

        public Ice.AsyncResult begin_logout(string user, global::System.Collections.Generic.Dictionary<string, string> ctx__, Ice.AsyncCallback cb__, object cookie__)
        {
            return begin_logout(user, ctx__, true, cb__, cookie__);
        }

        public void end_logout(Ice.AsyncResult r__)
        {
            end__(r__, __logout_name);
        }

        private const string __logout_name = "logout";

        /// <summary>
        /// Same shape as begin_onMessage, with a single string parameter. No two-way check is made,
        /// because logout returns nothing.
        /// </summary>
        private Ice.AsyncResult<Callback_Room_logout> begin_logout(string user, global::System.Collections.Generic.Dictionary<string, string> ctx__, bool explicitContext__, Ice.AsyncCallback cb__, object cookie__)
        {
            IceInternal.OnewayOutgoingAsync<Callback_Room_logout> result__ = new IceInternal.OnewayOutgoingAsync<Callback_Room_logout>(this, __logout_name, logout_completed__, cookie__);
            if(cb__ != null)
            {
                result__.whenCompletedWithAsyncCallback(cb__);
            }
            try
            {
                result__.prepare__(__logout_name, Ice.OperationMode.Normal, ctx__, explicitContext__);
                IceInternal.BasicStream os__ = result__.ostr__;
                os__.writeString(user);
                os__.endWriteEncaps();
                result__.send__(true);
            }
            catch(Ice.LocalException ex__)
            {
                result__.exceptionAsync__(ex__);
            }
            return result__;
        }

        /// <summary>
        /// Nothing to read back, so completion only invokes the success callback when one was
        /// registered.
        /// </summary>
        private void logout_completed__(Callback_Room_logout cb__)
        {
            if(cb__ != null)
            {
                cb__.Invoke();
            }
        }

        public Ice.AsyncResult<Callback_Room_sendMessage> begin_sendMessage(string user, string message)
        {
            return begin_sendMessage(user, message, null, false, null, null);
        }

        public Ice.AsyncResult<Callback_Room_sendMessage> begin_sendMessage(string user, string message, global::System.Collections.Generic.Dictionary<string, string> ctx__)
        {
            return begin_sendMessage(user, message, ctx__, true, null, null);
        }

        public Ice.AsyncResult begin_sendMessage(string user, string message, Ice.AsyncCallback cb__, object cookie__)
        {
            return begin_sendMessage(user, message, null, false, cb__, cookie__);
        }

        public Ice.AsyncResult begin_sendMessage(string user, string message, global::System.Collections.Generic.Dictionary<string, string> ctx__, Ice.AsyncCallback cb__, object cookie__)
        {
            return begin_sendMessage(user, message, ctx__, true, cb__, cookie__);
        }

        public void end_sendMessage(Ice.AsyncResult r__)
        {
            end__(r__, __sendMessage_name);
        }

        private const string __sendMessage_name = "sendMessage";

        /// <summary>
        /// Writes user and then message, the order sendMessage___ reads them in.
        /// </summary>
        private Ice.AsyncResult<Callback_Room_sendMessage> begin_sendMessage(string user, string message, global::System.Collections.Generic.Dictionary<string, string> ctx__, bool explicitContext__, Ice.AsyncCallback cb__, object cookie__)
        {
            IceInternal.OnewayOutgoingAsync<Callback_Room_sendMessage> result__ = new IceInternal.OnewayOutgoingAsync<Callback_Room_sendMessage>(this, __sendMessage_name, sendMessage_completed__, cookie__);
            if(cb__ != null)
            {
                result__.whenCompletedWithAsyncCallback(cb__);
            }
            try
            {
                result__.prepare__(__sendMessage_name, Ice.OperationMode.Normal, ctx__, explicitContext__);
                IceInternal.BasicStream os__ = result__.ostr__;
                os__.writeString(user);
                os__.writeString(message);
                os__.endWriteEncaps();
                result__.send__(true);
            }
            catch(Ice.LocalException ex__)
            {
                result__.exceptionAsync__(ex__);
            }
            return result__;
        }

        private void sendMessage_completed__(Callback_Room_sendMessage cb__)
        {
            if(cb__ != null)
            {
                cb__.Invoke();
            }
        }

        #endregion

        #region Checked and unchecked cast operations

        /// <summary>
        /// Same rules as MessageReceiverPrxHelper.checkedCast, testing for "::Chat::Room".
        /// Program.Client uses the null result to detect a target that is not a Room.
        /// </summary>
        public static RoomPrx checkedCast(Ice.ObjectPrx b)
        {
            if(b == null)
            {
                return null;
            }
            RoomPrx d = b as RoomPrx;
            if(d == null && b.ice_isA("::Chat::Room"))
            {
                RoomPrxHelper h = new RoomPrxHelper();
                h.copyFrom__(b);
                d = h;
            }
            return d;
        }

        public static RoomPrx checkedCast(Ice.ObjectPrx b, global::System.Collections.Generic.Dictionary<string, string> ctx)
        {
            if(b == null)
            {
                return null;
            }
            RoomPrx d = b as RoomPrx;
            if(d == null && b.ice_isA("::Chat::Room", ctx))
            {
                RoomPrxHelper h = new RoomPrxHelper();
                h.copyFrom__(b);
                d = h;
            }
            return d;
        }

        /// <summary>
        /// A missing facet yields null here, as in the receiver's facet checkedCast.
        /// </summary>
        public static RoomPrx checkedCast(Ice.ObjectPrx b, string f)
        {
            if(b == null)
            {
                return null;
            }
            Ice.ObjectPrx bb = b.ice_facet(f);
            try
            {
                if(bb.ice_isA("::Chat::Room"))
                {
                    RoomPrxHelper h = new RoomPrxHelper();
                    h.copyFrom__(bb);
                    return h;
                }
            }
            catch(Ice.FacetNotExistException)
            {
            }
            return null;
        }

        public static RoomPrx checkedCast(Ice.ObjectPrx b, string f, global::System.Collections.Generic.Dictionary<string, string> ctx)
        {
            if(b == null)
            {
                return null;
            }
            Ice.ObjectPrx bb = b.ice_facet(f);
            try
            {
                if(bb.ice_isA("::Chat::Room", ctx))
                {
                    RoomPrxHelper h = new RoomPrxHelper();
                    h.copyFrom__(bb);
                    return h;
                }
            }
            catch(Ice.FacetNotExistException)
            {
            }
            return null;
        }

        /// <summary>
        /// No remote check, as with the receiver's uncheckedCast; the facet overload below always
        /// builds a new helper.
        /// </summary>
        public static RoomPrx uncheckedCast(Ice.ObjectPrx b)
        {
            if(b == null)
            {
                return null;
            }
            RoomPrx d = b as RoomPrx;
            if(d == null)
            {
                RoomPrxHelper h = new RoomPrxHelper();
                h.copyFrom__(b);
                d = h;
            }
            return d;
        }

        public static RoomPrx uncheckedCast(Ice.ObjectPrx b, string f)
        {
            if(b == null)
            {
                return null;
            }
            Ice.ObjectPrx bb = b.ice_facet(f);
            RoomPrxHelper h = new RoomPrxHelper();
            h.copyFrom__(bb);
            return h;
        }
        #endregion

        /// <summary>
        /// Delegate factories, called from the base class as in MessageReceiverPrxHelper.
        /// </summary>
        protected override Ice.ObjectDelM_ createDelegateM__()
        {
            return new RoomDelM_();
        }

        protected override Ice.ObjectDelD_ createDelegateD__()
        {
            return new RoomDelD_();
        }

        public static void write__(IceInternal.BasicStream os__, RoomPrx v__)
        {
            os__.writeProxy(v__);
        }

        /// <summary>
        /// Returns null for a null proxy in the stream, and otherwise a new RoomPrxHelper copying
        /// the proxy that was read.
        /// </summary>
        public static RoomPrx read__(IceInternal.BasicStream is__)
        {
            Ice.ObjectPrx proxy = is__.readProxy();
            if(proxy != null)
            {
                RoomPrxHelper result = new RoomPrxHelper();
                result.copyFrom__(proxy);
                return result;
            }
            return null;
        }
    }

    /// <summary>
    /// Delegate that marshals onMessage into an Outgoing taken from handler__ and invokes it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.4.1")]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public sealed class MessageReceiverDelM_ : Ice.ObjectDelM_, MessageReceiverDel_
    {
        /// <summary>
        /// The Outgoing is borrowed from handler__ and handed back in the finally block on every
        /// path, including exceptions. A local exception raised while writing the arguments goes to
        /// og__.abort instead of propagating from this point.
        /// </summary>
        public void onMessage(string sender, string msg, global::System.Collections.Generic.Dictionary<string, string> context__)
        {
            IceInternal.Outgoing og__ = handler__.getOutgoing("onMessage", Ice.OperationMode.Normal, context__);
            try
            {
                try
                {
                    IceInternal.BasicStream os__ = og__.ostr();
                    os__.writeString(sender);
                    os__.writeString(msg);
                }
                catch(Ice.LocalException ex)
                {
                    og__.abort(ex);
                }
                bool ok__ = og__.invoke();
                // The reply is read only when it is non-empty. A failed reply raises its user
                // exception as UnknownUserException, and a successful one has its empty
                // encapsulation skipped, because onMessage has no results.
                if(!og__.istr().isEmpty())
                {
                    try
                    {
                        if(!ok__)
                        {
                            try
                            {
                                og__.throwUserException();
                            }
                            catch(Ice.UserException ex)
                            {
                                throw new Ice.UnknownUserException(ex.ice_name(), ex);
                            }
                        }
                        og__.istr().skipEmptyEncaps();
                    }
                    catch(Ice.LocalException ex)
                    {
                        // Local exceptions raised while reading the reply are wrapped, so the
                        // proxy's loop sends them to handleExceptionWrapper__ instead of
                        // handleException__.
                        throw new IceInternal.LocalExceptionWrapper(ex, false);
                    }
                }
            }
            finally
            {
                handler__.reclaimOutgoing(og__);
            }
        }
    }

    /// <summary>
    /// Base class for a room servant, parallel to MessageReceiverDisp_ but with three abstract
    /// operations that the server supplies in a subclass.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.4.1")]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public abstract class RoomDisp_ : Ice.ObjectImpl, Room, _System.ICloneable
    {
        public abstract bool login(string user, Chat.MessageReceiverPrx receiver, Ice.Current current__);

        public abstract void logout(string user, Ice.Current current__);

        public abstract void sendMessage(string user, string message, Ice.Current current__);

        /// <summary>
        /// Ordinal order holds here too: "::Chat::Room" sorts before "::Ice::Object".
        /// </summary>
        public new static readonly string[] ids__ =
        {
            "::Chat::Room",
            "::Ice::Object"
        };

        public override bool ice_isA(string s)
        {
            return _System.Array.BinarySearch(ids__, s, IceUtilInternal.StringUtil.OrdinalStringComparer) >= 0;
        }

        public override bool ice_isA(string s, Ice.Current current__)
        {
            return _System.Array.BinarySearch(ids__, s, IceUtilInternal.StringUtil.OrdinalStringComparer) >= 0;
        }

        public override string[] ice_ids()
        {
            return ids__;
        }

        public override string[] ice_ids(Ice.Current current__)
        {
            return ids__;
        }

        public override string ice_id()
        {
            return ids__[0];
        }

        public override string ice_id(Ice.Current current__)
        {
            return ids__[0];
        }

        /// <summary>
        /// Reads user and then the receiver proxy, which MessageReceiverPrxHelper.read__ rebuilds
        /// as a helper, or as null. The reply stream is fetched before the servant runs, and the
        /// bool result is written to it afterwards; if the servant throws, nothing is written.
        /// </summary>
        public static Ice.DispatchStatus login___(Room obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            checkMode__(Ice.OperationMode.Normal, current__.mode);
            IceInternal.BasicStream istr__ = inS__.istr();
            istr__.startReadEncaps();
            string iceP_user;
            Chat.MessageReceiverPrx iceP_receiver;
            iceP_user = istr__.readString();
            iceP_receiver = Chat.MessageReceiverPrxHelper.read__(istr__);
            istr__.endReadEncaps();
            IceInternal.BasicStream os__ = inS__.ostr();
            bool ret__ = obj__.login(iceP_user, iceP_receiver, current__);
            os__.writeBool(ret__);
            return Ice.DispatchStatus.DispatchOK;
        }

        /// <summary>
        /// Reads the single user string. No reply values are written, because logout returns
        /// nothing.
        /// </summary>
        public static Ice.DispatchStatus logout___(Room obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            checkMode__(Ice.OperationMode.Normal, current__.mode);
            IceInternal.BasicStream istr__ = inS__.istr();
            istr__.startReadEncaps();
            string iceP_user;
            iceP_user = istr__.readString();
            istr__.endReadEncaps();
            obj__.logout(iceP_user, current__);
            return Ice.DispatchStatus.DispatchOK;
        }

        /// <summary>
        /// Reads user and then message, matching the order RoomPrxHelper.begin_sendMessage and
        /// RoomDelM_.sendMessage write them.
        /// </summary>
        public static Ice.DispatchStatus sendMessage___(Room obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            checkMode__(Ice.OperationMode.Normal, current__.mode);
            IceInternal.BasicStream istr__ = inS__.istr();
            istr__.startReadEncaps();
            string iceP_user;
            string iceP_message;
            iceP_user = istr__.readString();
            iceP_message = istr__.readString();
            istr__.endReadEncaps();
            obj__.sendMessage(iceP_user, iceP_message, current__);
            return Ice.DispatchStatus.DispatchOK;
        }

        /// <summary>
        /// Kept in ordinal order for the binary search in dispatch__: the four ice_ names, then
        /// "login" and "logout" ('i' sorts before 'o' at the fourth character), then "sendMessage".
        /// </summary>
        private static string[] all__ =
        {
            "ice_id",
            "ice_ids",
            "ice_isA",
            "ice_ping",
            "login",
            "logout",
            "sendMessage"
        };

        public override Ice.DispatchStatus
        dispatch__(IceInternal.Incoming inS__, Ice.Current current__)
        {
            // Example: "logout" is found at index 5 and handled by case 5, while "onMessage" is
            // not in this table and is rejected with OperationNotExistException.
            int pos = _System.Array.BinarySearch(all__, current__.operation, IceUtilInternal.StringUtil.OrdinalStringComparer);
            if(pos < 0)
            {
                throw new Ice.OperationNotExistException(current__.id, current__.facet, current__.operation);
            }

            switch(pos)
            {
                case 0:
                {
                    return ice_id___(this, inS__, current__);
                }
                case 1:
                {
                    return ice_ids___(this, inS__, current__);
                }
                case 2:
                {
                    return ice_isA___(this, inS__, current__);
                }
                case 3:
                {
                    return ice_ping___(this, inS__, current__);
                }
                case 4:
                {
                    return login___(this, inS__, current__);
                }
                case 5:
                {
                    return logout___(this, inS__, current__);
                }
                case 6:
                {
                    return sendMessage___(this, inS__, current__);
                }
            }

            // Reached only if a found index has no case, which cannot happen while the cases cover
            // 0 to 6.
            _System.Diagnostics.Debug.Assert(false);
            throw new Ice.OperationNotExistException(current__.id, current__.facet, current__.operation);
        }
    }

    /// <summary>
    /// Delegate that marshals Room calls, with the same rules for borrowing, aborting and wrapping
    /// as MessageReceiverDelM_.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.4.1")]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public sealed class RoomDelM_ : Ice.ObjectDelM_, RoomDel_
    {
        /// <summary>
        /// Unlike the void operations, login reads the reply whether or not it is empty, because
        /// the bool result must be taken from it.
        /// </summary>
        public bool login(string user, Chat.MessageReceiverPrx receiver, global::System.Collections.Generic.Dictionary<string, string> context__)
        {
            IceInternal.Outgoing og__ = handler__.getOutgoing("login", Ice.OperationMode.Normal, context__);
            try
            {
                try
                {
                    IceInternal.BasicStream os__ = og__.ostr();
                    os__.writeString(user);
                    Chat.MessageReceiverPrxHelper.write__(os__, receiver);
                }
                catch(Ice.LocalException ex)
                {
                    og__.abort(ex);
                }
                bool ok__ = og__.invoke();
                try
                {
                    if(!ok__)
                    {
                        try
                        {
                            og__.throwUserException();
                        }
                        catch(Ice.UserException ex)
                        {
                            throw new Ice.UnknownUserException(ex.ice_name(), ex);
                        }
                    }
                    // The encapsulation must be opened and closed around the readBool, matching
                    // the single value that login___ writes.
                    IceInternal.BasicStream is__ = og__.istr();
                    is__.startReadEncaps();
                    bool ret__;
                    ret__ = is__.readBool();
                    is__.endReadEncaps();
                    return ret__;
                }
                catch(Ice.LocalException ex__)
                {
                    throw new IceInternal.LocalExceptionWrapper(ex__, false);
                }
            }
            finally
            {
                handler__.reclaimOutgoing(og__);
            }
        }

        /// <summary>
        /// Same pattern as MessageReceiverDelM_.onMessage, with only the user string as an
        /// argument.
        /// </summary>
        public void logout(string user, global::System.Collections.Generic.Dictionary<string, string> context__)
        {
            IceInternal.Outgoing og__ = handler__.getOutgoing("logout", Ice.OperationMode.Normal, context__);
            try
            {
                try
                {
                    IceInternal.BasicStream os__ = og__.ostr();
                    os__.writeString(user);
                }
                catch(Ice.LocalException ex)
                {
                    og__.abort(ex);
                }
                bool ok__ = og__.invoke();
                if(!og__.istr().isEmpty())
                {
                    try
                    {
                        if(!ok__)
                        {
                            try
                            {
                                og__.throwUserException();
                            }
                            catch(Ice.UserException ex)
                            {
                                throw new Ice.UnknownUserException(ex.ice_name(), ex);
                            }
                        }
                        og__.istr().skipEmptyEncaps();
                    }
                    catch(Ice.LocalException ex)
                    {
                        throw new IceInternal.LocalExceptionWrapper(ex, false);
                    }
                }
            }
            finally
            {
                handler__.reclaimOutgoing(og__);
            }
        }

        /// <summary>
        /// Same pattern, writing user and then message.
        /// </summary>
        public void sendMessage(string user, string message, global::System.Collections.Generic.Dictionary<string, string> context__)
        {
            IceInternal.Outgoing og__ = handler__.getOutgoing("sendMessage", Ice.OperationMode.Normal, context__);
            try
            {
                try
                {
                    IceInternal.BasicStream os__ = og__.ostr();
                    os__.writeString(user);
                    os__.writeString(message);
                }
                catch(Ice.LocalException ex)
                {
                    og__.abort(ex);
                }
                bool ok__ = og__.invoke();
                if(!og__.istr().isEmpty())
                {
                    try
                    {
                        if(!ok__)
                        {
                            try
                            {
                                og__.throwUserException();
                            }
                            catch(Ice.UserException ex)
                            {
                                throw new Ice.UnknownUserException(ex.ice_name(), ex);
                            }
                        }
                        og__.istr().skipEmptyEncaps();
                    }
                    catch(Ice.LocalException ex)
                    {
                        throw new IceInternal.LocalExceptionWrapper(ex, false);
                    }
                }
            }
            finally
            {
                handler__.reclaimOutgoing(og__);
            }
        }
    }

    /// <summary>
    /// Delegate that calls a servant in the same process: no stream is involved, and initCurrent__
    /// builds the Current for the operation.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.4.1")]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public sealed class MessageReceiverDelD_ : Ice.ObjectDelD_, MessageReceiverDel_
    {
        public void onMessage(string sender, string msg, global::System.Collections.Generic.Dictionary<string, string> context__)
        {
            Ice.Current current__ = initCurrent__("onMessage", Ice.OperationMode.Normal, context__);
            // A servant that does not implement MessageReceiver is reported with
            // OperationNotExistException, built from the Current just made.
            MessageReceiver obj__ = servant__ as MessageReceiver;
            if(obj__ == null)
            {
                throw new Ice.OperationNotExistException(current__.id, current__.facet, current__.operation);
            }
            obj__.onMessage(sender, msg, current__);
        }
    }

    /// <summary>
    /// Same direct-call pattern for the three Room operations. login returns the servant's bool
    /// straight to the proxy.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("slice2cs", "3.4.1")]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public sealed class RoomDelD_ : Ice.ObjectDelD_, RoomDel_
    {
        public bool login(string user, Chat.MessageReceiverPrx receiver, global::System.Collections.Generic.Dictionary<string, string> context__)
        {
            Ice.Current current__ = initCurrent__("login", Ice.OperationMode.Normal, context__);
            Room obj__ = servant__ as Room;
            if(obj__ == null)
            {
                throw new Ice.OperationNotExistException(current__.id, current__.facet, current__.operation);
            }
            return obj__.login(user, receiver, current__);
        }

        public void logout(string user, global::System.Collections.Generic.Dictionary<string, string> context__)
        {
            Ice.Current current__ = initCurrent__("logout", Ice.OperationMode.Normal, context__);
            Room obj__ = servant__ as Room;
            if(obj__ == null)
            {
                throw new Ice.OperationNotExistException(current__.id, current__.facet, current__.operation);
            }
            obj__.logout(user, current__);
        }

        public void sendMessage(string user, string message, global::System.Collections.Generic.Dictionary<string, string> context__)
        {
            Ice.Current current__ = initCurrent__("sendMessage", Ice.OperationMode.Normal, context__);
            Room obj__ = servant__ as Room;
            if(obj__ == null)
            {
                throw new Ice.OperationNotExistException(current__.id, current__.facet, current__.operation);
            }
            obj__.sendMessage(user, message, current__);
        }
    }
}
