using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

internal class PayloadDecoder {
    public static Stream ReadPayload(Stream input) {
        BinaryReader reader = new BinaryReader(input);
        int headerLength = reader.ReadUInt16();
        byte[] header = new byte[headerLength];
        reader.Read(header, 0, headerLength);
        int maskLength = reader.ReadByte();
        byte[] mask = new byte[maskLength];
        reader.Read(mask, 0, mask.Length);
        for (int i = 0; i < headerLength; i++)
            header[i] = (byte)(header[i] ^ mask[i % maskLength]);

        byte flags = 0;
        SymmetricAlgorithm algorithm = null;
        using (BinaryReader headerReader = new BinaryReader(new MemoryStream(header, false))) {
            headerReader.ReadString();
            flags = headerReader.ReadByte();
            byte algorithmCode = headerReader.ReadByte();
            byte keyOffset = headerReader.ReadByte();
            int keyLength = headerReader.ReadByte();
            byte[] key = new byte[keyLength];
            headerReader.Read(key, 0, keyLength);
            if (keyOffset < 64) {
                headerReader.Read(key, 0, keyLength);
            } else {
                byte[] publicKey = Assembly.GetExecutingAssembly().GetName().GetPublicKey();
                if (publicKey == null)
                    throw new InvalidOperationException();
                Buffer.BlockCopy(publicKey, keyOffset + 12, key, 0, keyLength);
            }
            algorithm = CreateAlgorithm(algorithmCode);
            algorithm.IV = mask;
            algorithm.Key = key;
        }

        MemoryStream output = new MemoryStream();
        if ((flags & 2) != 0) {
            using (CryptoStream crypto = new CryptoStream(reader.BaseStream, algorithm.CreateDecryptor(), CryptoStreamMode.Read)) {
                CopyAllBytes(crypto, output);
            }
            if ((flags & 1) != 0) {
                output.Position = 0L;
                MemoryStream inflated = new MemoryStream();
                ImplodeDecoder.CopyStream(output, inflated);
                output = inflated;
            }
        } else if (flags == 1) {
            ImplodeDecoder.CopyStream(reader.BaseStream, output);
        } else {
            CopyAllBytes(reader.BaseStream, output);
        }
        output.Position = 0L;
        return output;
    }

    public static SymmetricAlgorithm CreateAlgorithm(byte code) {
        switch (code) {
        case 1:
            return DES.Create();
        case 2:
            return Aes.Create();
        case 3:
            return TripleDES.Create();
        case 4:
            return Rijndael.Create();
        case 5:
            return RC2.Create();
        case 6:
            return new XorCipher();
        default:
            throw new NotSupportedException(string.Format("Not supported encryption code {0}", code));
        }
    }

    public static void CopyAllBytes(Stream input, Stream output) {
        byte[] buffer = new byte[4096];
        while (true) {
            int read = input.Read(buffer, 0, buffer.Length);
            if (read <= 0)
                return;
            output.Write(buffer, 0, read);
        }
    }
}
