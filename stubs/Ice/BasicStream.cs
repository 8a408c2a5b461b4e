// Stand-in for the Ice for .NET 3.4 runtime (no registry serves it): the marshalling stream,
// in a wire format of its own (sizes are 32-bit integers, strings are length-prefixed UTF-8).
using System.Collections.Generic;
using System.IO;

namespace IceInternal
{
    public sealed class BasicStream
    {
        private readonly Ice.Communicator communicator_;
        private readonly MemoryStream buf_ = new MemoryStream();
        private readonly BinaryWriter w_;
        private readonly BinaryReader r_;
        private readonly Stack<long> ends_ = new Stack<long>();

        public BasicStream(Ice.Communicator communicator, byte[] data = null)
        {
            communicator_ = communicator;
            buf_.Write(data ?? new byte[0]);
            buf_.Position = 0;
            w_ = new BinaryWriter(buf_);
            r_ = new BinaryReader(buf_);
        }

        public byte[] bytes() => buf_.ToArray();

        public bool isEmpty() => buf_.Length == 0;

        public void writeSize(int v) => w_.Write(v);

        public int readSize() => r_.ReadInt32();

        public void writeBool(bool v) => w_.Write(v);

        public bool readBool() => r_.ReadBoolean();

        public void writeString(string v) => w_.Write(v ?? "");

        public string readString() => r_.ReadString();

        public void writeTypeId(string id) => writeString(id);

        public string readTypeId() => readString();

        /// <summary>
        /// An encapsulation here is a 32-bit size counting only the bytes after it, with no
        /// encoding version, while Ice's header also carries two version bytes and its size counts
        /// the whole header.
        /// </summary>
        public void startWriteEncaps()
        {
            ends_.Push(buf_.Position);
            w_.Write(0);
        }

        public void endWriteEncaps()
        {
            long start = ends_.Pop();
            long end = buf_.Position;
            buf_.Position = start;
            w_.Write((int)(end - start - 4));
            buf_.Position = end;
        }

        public void startReadEncaps()
        {
            int size = r_.ReadInt32();
            ends_.Push(buf_.Position + size);
        }

        public void endReadEncaps() => buf_.Position = ends_.Pop();

        public void skipEmptyEncaps() => buf_.Position += r_.ReadInt32();

        public void startWriteSlice() => startWriteEncaps();

        public void endWriteSlice() => endWriteEncaps();

        public void startReadSlice() => startReadEncaps();

        public void endReadSlice() => endReadEncaps();

        public void writeProxy(Ice.ObjectPrx v)
        {
            Ice.ObjectPrxHelperBase p = (Ice.ObjectPrxHelperBase)v;
            // A null proxy is a false flag here, while Ice writes it as an empty identity.
            writeBool(p != null);
            if(p != null)
            {
                writeString(p.identity_.name);
                writeString(p.identity_.category);
                writeString(p.facet_);
                writeString(p.host_);
                writeSize(p.port_);
            }
        }

        public Ice.ObjectPrx readProxy()
        {
            if(!readBool())
            {
                return null;
            }
            return new Ice.ObjectPrxHelperBase
            {
                communicator_ = communicator_,
                identity_ = new Ice.Identity(readString(), readString()),
                facet_ = readString(),
                host_ = readString(),
                port_ = readSize()
            };
        }
    }
}
