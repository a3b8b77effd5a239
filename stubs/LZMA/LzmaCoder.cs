// Stands in for the LZMA SDK's managed coder (SevenZip.Compression.LZMA.Encoder / Decoder and
// SevenZip.ICodeProgress) that 003_SELLATOR calls; the compression itself is done by the LZMA
// coder of the SharpCompress package (plain LZMA streams, no end marker, as the SDK writes them).
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip
{
    public interface ICodeProgress
    {
        void SetProgress(long inSize, long outSize);
    }
}

namespace SevenZip.Compression.LZMA
{
    public class Encoder
    {
        private readonly LzmaEncoderProperties m_oProperties = new LzmaEncoderProperties(false);

        /// <summary>Writes the 5 property bytes (lc/lp/pb and dictionary size).</summary>
        public void WriteCoderProperties(Stream outStream)
        {
            using (var probe = new LzmaStream(m_oProperties, false, Stream.Null))
            {
                byte[] properties = probe.Properties;
                outStream.Write(properties, 0, properties.Length);
            }
        }

        /// <summary>Compresses inSize bytes of inStream (all of it when inSize is -1) to outStream.</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            var lzma = new LzmaStream(m_oProperties, false, new KeepOpenStream(outStream));
            byte[] buffer = new byte[81920];
            long done = 0;
            while (inSize < 0 || done < inSize)
            {
                int n = inStream.Read(buffer, 0, inSize < 0 ? buffer.Length : (int)System.Math.Min(buffer.Length, inSize - done));
                if (n <= 0)
                    break;
                lzma.Write(buffer, 0, n);
                done += n;
                progress?.SetProgress(done, -1);
            }
            lzma.Dispose();   // flushes the range coder
        }

        /// <summary>Lets the LZMA stream be closed without closing the caller's output stream.</summary>
        private class KeepOpenStream : Stream
        {
            private readonly Stream m_oInner;
            public KeepOpenStream(Stream inner) { m_oInner = inner; }
            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => m_oInner.Length;
            public override long Position { get => m_oInner.Position; set => throw new System.NotSupportedException(); }
            public override void Flush() => m_oInner.Flush();
            public override int Read(byte[] buffer, int offset, int count) => throw new System.NotSupportedException();
            public override long Seek(long offset, SeekOrigin origin) => throw new System.NotSupportedException();
            public override void SetLength(long value) => throw new System.NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => m_oInner.Write(buffer, offset, count);
        }
    }

    public class Decoder
    {
        private readonly SharpCompress.Compressors.LZMA.Decoder m_oDecoder = new SharpCompress.Compressors.LZMA.Decoder();

        public void SetDecoderProperties(byte[] properties)
        {
            m_oDecoder.SetDecoderProperties(properties);
        }

        /// <summary>Decompresses from inStream until outSize bytes are written to outStream.</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            m_oDecoder.Code(inStream, outStream, inSize, outSize, progress == null ? null : new Progress(progress));
        }

        private class Progress : SharpCompress.Compressors.LZMA.ICodeProgress
        {
            private readonly ICodeProgress m_oProgress;
            public Progress(ICodeProgress progress) { m_oProgress = progress; }
            public void SetProgress(long inSize, long outSize) => m_oProgress.SetProgress(inSize, outSize);
        }
    }
}
