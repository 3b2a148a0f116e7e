using System;
using System.IO;

internal sealed class ImplodeDecoder {
    public static void CopyStream(Stream input, Stream output) {
        byte[] buffer = new byte[81920];
        DecodingStream decoder = new DecodingStream(input);
        while (true) {
            int read = decoder.ReadDecoded(buffer, 0, buffer.Length);
            if (read <= 0)
                break;
            output.Write(buffer, 0, read);
        }
    }

    public sealed class DecodingStream {
        private readonly BitReader reader;
        private CodeTable table;
        private bool lastBlock;
        private int storedRemaining;
        private long blockStart;
        private long blockEnd;
        private bool finished;
        private int matchRemaining;
        private bool blockEnded;
        private readonly SlidingWindow window = new SlidingWindow(32769);
        private int blockType = -1;
        private int matchDistance = -1;

        public DecodingStream(Stream input) {
            reader = new BitReader(input);
        }

        public int ReadDecoded(byte[] buffer, int offset, int count) {
            if (count == 0 || finished)
                return 0;
            int total = 0;
            while (total < count) {
                while (blockType < 0 && !finished)
                    finished = !ReadBlockHeader();
                if (finished)
                    break;
                int read = ReadBlock(buffer, offset + total, count - total);
                if (read > 0)
                    total += read;
                else
                    blockType = -1;
            }
            return total;
        }

        private bool ReadBlockHeader() {
            if (lastBlock)
                return false;
            blockStart = reader.position;
            lastBlock = reader.ReadBits(1) > 0;
            blockType = reader.ReadBits(3);
            if (blockType == 3) {
                reader.AlignToByte();
                storedRemaining = reader.ReadBits(16) ^ 56286;
                table = null;
                blockEnded = true;
            } else if (blockType == 2) {
                storedRemaining = 0;
                table = aw.k;
                blockEnded = false;
            } else if (blockType == 1) {
                ReadDynamicTables(reader, out HuffmanEntry[] literals, out HuffmanEntry[] distances);
                storedRemaining = 0;
                table = aw.q(literals, distances);
                blockEnded = false;
            }
            blockEnd = reader.position;
            return true;
        }

        private int ReadBlock(byte[] buffer, int offset, int count) {
            int start = offset;
            if (blockType == 3) {
                if (storedRemaining > 0) {
                    int length = Math.Min(count, storedRemaining);
                    reader.ReadRaw(buffer, offset, length);
                    window.WriteBlock(buffer, offset, length);
                    storedRemaining -= length;
                    count -= length;
                    offset += length;
                }
            } else if (!blockEnded) {
                if (matchRemaining > 0)
                    CopyMatch(buffer, ref offset, ref count);
                if (count > 0) {
                    do {
                        int symbol = DecodeSymbol(reader, table.a);
                        blockEnded = symbol == 256;
                        if (blockEnded)
                            break;
                        if (symbol < 256) {
                            buffer[offset++] = (byte)symbol;
                            window.WriteByte((byte)symbol);
                            count -= 1;
                            continue;
                        }
                        if (symbol <= 285) {
                            int length = DecodeLength(reader, symbol);
                            int distance = DecodeDistance(reader, table.d);
                            matchDistance = distance;
                            matchRemaining = length;
                            CopyMatch(buffer, ref offset, ref count);
                        }
                    } while (count > 0);
                }
            }
            blockEnd = reader.position;
            return offset - start;
        }

        private void CopyMatch(byte[] buffer, ref int offset, ref int count) {
            int length = Math.Min(matchRemaining, count);
            byte[] chunk = window.ImplodeTables(matchDistance, Math.Min(length, matchDistance));
            count = count - length;
            matchRemaining -= length;
            while (length > chunk.Length) {
                Array.Copy(chunk, 0, buffer, offset, chunk.Length);
                offset = offset + chunk.Length;
                length -= chunk.Length;
                window.WriteBlock(chunk, 0, chunk.Length);
            }
            Array.Copy(chunk, 0, buffer, offset, length);
            offset = offset + length;
            window.WriteBlock(chunk, 0, length);
        }

        public bool SkipBytes(int count) {
            byte[] buffer = new byte[1024];
            int read;
            while (count > 0 && (read = ReadDecoded(buffer, 0, Math.Min(1024, count))) > 0) {
                count -= read;
            }
            return count <= 0;
        }

        public void DrainStream() {
            byte[] buffer = new byte[1024];
            do {
            } while (ReadDecoded(buffer, 0, 1024) > 0);
        }

        private static int DecodeSymbol(BitReader reader, HuffmanNode node) {
            while (node != null && !node.a)
                node = reader.ReadBits(1) > 0 ? node.b : node.q;
            return node.d;
        }

        private static int DecodeLength(BitReader reader, int symbol) {
            aw.t(symbol, out int baseLength, out int extraBits);
            if (extraBits > 0)
                return baseLength + reader.ReadBits(extraBits);
            return baseLength;
        }

        private static int DecodeDistance(BitReader reader, HuffmanNode tree) {
            int code = DecodeSymbol(reader, tree);
            int baseDistance = aw.akf[code];
            int extraBits = aw.akg[code];
            if (extraBits <= 0)
                return baseDistance;
            int extra = reader.ReadBits(extraBits);
            return baseDistance + extra;
        }

        private void ReadDynamicTables(BitReader reader, out HuffmanEntry[] literals, out HuffmanEntry[] distances) {
            int literalCount = reader.ReadBits(5) + 257;
            int distanceCount = reader.ReadBits(5) + 1;
            int codeLengthCount = reader.ReadBits(4) + 4;
            int[] order = aw.l;
            int[] codeLengths = new int[19];
            for (int i = 0; i < codeLengthCount; i++)
                codeLengths[order[i]] = reader.ReadBits(3);
            HuffmanNode tree = aw.r(aw.o(codeLengths));
            int[] lengths = ReadCodeLengths(reader, tree, literalCount + distanceCount);
            literals = new HuffmanEntry[literalCount];
            for (int i = 0; i < literalCount; i++)
                literals[i].Value = lengths[i];
            aw.p(literals);
            distances = new HuffmanEntry[distanceCount];
            for (int i = 0; i < distanceCount; i++)
                distances[i].Value = lengths[i + literalCount];
            aw.p(distances);
        }

        private static int[] ReadCodeLengths(BitReader reader, HuffmanNode tree, int count) {
            int[] lengths = new int[count];
            for (int i = 0; i < count; i++) {
                int symbol = DecodeSymbol(reader, tree);
                if (symbol < 16) {
                    lengths[i] = symbol;
                } else if (symbol == 16) {
                    int repeat = reader.ReadBits(2) + 3;
                    for (int j = 0; j < repeat; j++)
                        lengths[i + j] = lengths[i - 1];
                    i += repeat - 1;
                } else if (symbol == 17) {
                    int repeat = reader.ReadBits(3) + 3;
                    i += repeat - 1;
                } else if (symbol == 18) {
                    int repeat = reader.ReadBits(7) + 11;
                    i += repeat - 1;
                }
            }
            return lengths;
        }
    }

    private sealed class BitReader {
        private uint bitBuffer;
        private int bitIndex;
        private int bitCount;
        private readonly Stream stream;
        internal long position;

        internal BitReader(Stream input) {
            stream = input;
        }

        internal int ReadBits(int count) {
            position += count;
            for (int needed = count - (bitCount - bitIndex); needed > 0; needed -= 8) {
                bitBuffer |= checked((uint)stream.ReadByte()) << bitCount;
                bitCount += 8;
            }
            int value = (int)(bitBuffer >> bitIndex) & ((1 << count) - 1);
            bitIndex += count;
            if (bitCount == bitIndex) {
                bitCount = bitIndex = 0;
                bitBuffer = 0u;
                return value;
            }
            if (bitIndex >= 8) {
                bitBuffer >>= bitIndex;
                bitCount -= bitIndex;
                bitIndex = 0;
            }
            return value;
        }

        internal void AlignToByte() {
            if (bitCount != bitIndex)
                position += bitCount - bitIndex;
            bitCount = bitIndex = 0;
            bitBuffer = 0u;
        }

        internal void ReadRaw(byte[] buffer, int offset, int count) {
            int read = stream.Read(buffer, offset, count);
            position += read << 3;
        }
    }

    private sealed class SlidingWindow {
        private readonly byte[] window;
        private int writePosition;
        internal int bufferSize;
        internal long totalWritten;

        internal SlidingWindow(int size) {
            bufferSize = size;
            window = new byte[size];
        }

        internal void WriteByte(byte value) {
            window[writePosition++] = value;
            if (writePosition >= bufferSize)
                writePosition = 0;
            totalWritten++;
        }

        internal void WriteBlock(byte[] data, int offset, int count) {
            totalWritten += count;
            if (count >= bufferSize) {
                Array.Copy(data, offset + count - bufferSize, window, 0, bufferSize);
                writePosition = 0;
                return;
            }
            if (writePosition + count > bufferSize) {
                int first = bufferSize - writePosition;
                int rest = writePosition + count - bufferSize;
                Array.Copy(data, offset, window, writePosition, first);
                Array.Copy(data, offset + first, window, 0, rest);
                writePosition = rest;
                return;
            }
            Array.Copy(data, offset, window, writePosition, count);
            writePosition += count;
            if (writePosition == bufferSize)
                writePosition = 0;
        }

        internal byte[] ImplodeTables(int distance, int length) {
            byte[] result = new byte[length];
            if (writePosition >= distance) {
                Array.Copy(window, writePosition - distance, result, 0, length);
            } else {
                int tail = distance - writePosition;
                if (tail < length) {
                    Array.Copy(window, bufferSize - tail, result, 0, tail);
                    Array.Copy(window, 0, result, tail, length - tail);
                } else {
                    Array.Copy(window, bufferSize - tail, result, 0, length);
                }
            }
            return result;
        }
    }
}
