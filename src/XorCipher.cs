using System;
using System.Security.Cryptography;

internal sealed class XorCipher : SymmetricAlgorithm, ICryptoTransform, IDisposable {
    public XorCipher() {
        LegalKeySizesValue = new[] { new KeySizes(128, 128, 0) };
        KeySize = 128;
        LegalBlockSizesValue = new[] { new KeySizes(128, 128, 0) };
        BlockSize = 128;
    }

    public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV) {
        rgbKey.CopyTo(Key, 0);
        rgbIV.CopyTo(IV, 0);
        return this;
    }

    public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV) {
        rgbKey.CopyTo(Key, 0);
        rgbIV.CopyTo(IV, 0);
        return this;
    }

    public override void GenerateIV() {
        byte[] iv = new byte[16];
        RandomNumberGenerator.Fill(iv);
        IV = iv;
    }

    public override void GenerateKey() {
        byte[] key = new byte[16];
        RandomNumberGenerator.Fill(key);
        Key = key;
    }

    public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset) {
        int keyLength = Key.Length;
        int ivLength = IV.Length;
        for (int i = 0; i < inputCount; i++) {
            int ivByte = IV[i % ivLength];
            outputBuffer[i + outputOffset] = (byte)(inputBuffer[i + inputOffset] ^ Key[ivByte % keyLength]);
        }
        return inputCount;
    }

    public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount) {
        byte[] output = new byte[inputCount];
        TransformBlock(inputBuffer, inputOffset, inputCount, output, 0);
        return output;
    }

    public bool CanReuseTransform => true;

    public bool CanTransformMultipleBlocks => true;

    public int InputBlockSize => 16;

    public int OutputBlockSize => 16;
}
