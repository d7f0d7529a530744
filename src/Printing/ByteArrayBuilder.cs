/*
 * Builds a byte array by appending single bytes or sequences to an in-memory stream. `Append`
 * returns the builder so calls can be chained. `ToArray` copies out exactly `Length` bytes, and
 * `ToString` gives the same bytes as Base64. `Clear` throws the stream away and starts a new empty
 * one; `Dispose` closes it for good.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EVTELIN.Src.Printing
{
    public class ByteArrayBuilder : IDisposable
    {
        private const byte StreamTrue = 1;
        private const byte StreamFalse = 0;
        public int Length
        {
            // Reports the stream length, which is the highest byte ever written, not the current
            // position.
            get { return (int)store.Length; }
        }

        private MemoryStream store = new MemoryStream();

        public ByteArrayBuilder()
        {
        }

        public ByteArrayBuilder Append(byte b)
        {
            AddBytes(new byte[] { b });
            return this;
        }

        public ByteArrayBuilder Append(IEnumerable<byte> b)
        {
            // A `byte[]` is written as it is. Any other sequence is copied into an array first,
            // and a null argument makes `ToArray` throw `ArgumentNullException`.
            if (b is byte[])
            {
                AddBytes((byte[])b);
                return this;
            }
            else
            {
                AddBytes(b.ToArray());
                return this;
            }
        }

        public void Clear()
        {
            // The old stream is disposed and replaced, so `Length` and the position both return to
            // zero.
            store.Close();
            store.Dispose();
            store = new MemoryStream();
        }

        public void Rewind()
        {
            // Moves the write position. Appends after Rewind or Seek overwrite existing bytes from
            // that point, and `Length` grows only when writing goes past the old end.
            store.Seek(0, SeekOrigin.Begin);
        }

        public void Seek(int position)
        {
            store.Seek(position, SeekOrigin.Begin);
        }

        public byte[] ToArray()
        {
            byte[] toReturn = new byte[Length];
            // `GetBuffer` returns the stream's whole internal buffer, which can be larger than the
            // data. Copying only `Length` bytes keeps the unused capacity out of the result.
            Array.Copy(store.GetBuffer(), toReturn, Length);
            return toReturn;
        }

        public override string ToString()
        {
            return Convert.ToBase64String(ToArray());
        }

        private void AddBytes(byte[] byteArray)
        {
            store.Write(byteArray, 0, byteArray.Length);
        }

        /// <summary>
        /// Reads from the current position, which sits at the end after any Append, so it finds
        /// data only after Rewind or Seek. A length of zero returns an empty array without reading.
        /// A short read throws instead of returning a partial array.
        /// </summary>
        private byte[] GetBytes(int length)
        {
            byte[] toReturn = new byte[length];
            if (length > 0)
            {
                int bytesRead = store.Read(toReturn, 0, length);
                if (bytesRead != length)
                {
                    throw new ApplicationException("Buffer did not contain " + length + " bytes");
                }
            }
            return toReturn;
        }

        public void Dispose()
        {
            store.Close();
            store.Dispose();
        }
    }
}
