/// <summary>
/// The frame cipher. The bytes are xored with a keystream made by enciphering a block counter
/// (0, 1, 2... one per 8 bytes) with XXTEA under the frame's 128-bit key, so the same call both
/// encrypts and decrypts: the sender encrypts the head and body with Encrypt, the receiver gets them
/// back with the same Encrypt call and the key sent in the frame.
/// </summary>
public static class CXXTEAPacker
{
    private const uint Delta = 0x9E3779B9;

    [System.ThreadStatic]
    private static uint[] cachedBlock;

    /// <summary>
    /// Xors length bytes from offset with the keystream of keyArray. With isUseCacheObject_ the
    /// counter block is a scratch array kept per thread (the send path); otherwise a new one is
    /// made (the receive path).
    /// </summary>
    public static void Encrypt(ref byte[] data, int offset, int length, ref uint[] keyArray, bool isUseCacheObject_)
    {
        uint[] block;
        if (isUseCacheObject_)
        {
            block = cachedBlock ?? (cachedBlock = new uint[2]);
        }
        else
        {
            block = new uint[2];
        }
        uint counter = 0;
        for (int pos = 0; pos < length; pos += 8, ++counter)
        {
            block[0] = counter;
            block[1] = 0;
            EncryptBlock(block, keyArray);
            for (int i = 0; i < 8 && pos + i < length; ++i)
            {
                data[offset + pos + i] ^= (byte)(block[i >> 2] >> ((i & 3) * 8));
            }
        }
    }

    /// <summary>
    /// XXTEA (corrected block TEA) encryption of the words in v.
    /// </summary>
    private static void EncryptBlock(uint[] v, uint[] key)
    {
        int n = v.Length;
        int rounds = 6 + 52 / n;
        uint sum = 0;
        uint z = v[n - 1];
        uint y;
        while (rounds-- > 0)
        {
            sum += Delta;
            uint e = (sum >> 2) & 3;
            int p;
            for (p = 0; p < n - 1; ++p)
            {
                y = v[p + 1];
                z = v[p] += Mx(sum, y, z, p, e, key);
            }
            y = v[0];
            z = v[n - 1] += Mx(sum, y, z, p, e, key);
        }
    }

    private static uint Mx(uint sum, uint y, uint z, int p, uint e, uint[] key)
    {
        return (((z >> 5) ^ (y << 2)) + ((y >> 3) ^ (z << 4))) ^ ((sum ^ y) + (key[(p & 3) ^ e] ^ z));
    }
}
