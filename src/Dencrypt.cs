/*
 * XORs the first 32 bytes of a buffer in place with one fixed byte, so Encrypt and Decrypt do
 * identical work and each undoes the other. Buffers shorter than 32 bytes are logged as errors and
 * left unchanged.
 */
using UnityEngine;

public class Dencrypt : MonoBehaviour
{
   private const int encodeLen = 32;

    public Dencrypt()
    {
    }
    static readonly byte code = 0x0a;

    static public void Encrypt(byte[] bytes)
    {
        if (bytes.Length < encodeLen)
        {
            Debug.LogError("Encrypt error");
            return;
        }

        for (int i = 0; i < encodeLen; i++)
        {
            bytes[i] ^= code;
        }
    }

    static public void Decrypt(byte[] bytes)
    {
        if (bytes.Length < encodeLen)
        {
            Debug.LogError("Decrypt error");
            return;
        }

        for (int i = 0; i < encodeLen; i++)
        {
            bytes[i] ^= code;
        }
    }
}
