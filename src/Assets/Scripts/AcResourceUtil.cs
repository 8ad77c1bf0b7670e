/*
 * Guesses the text encoding of raw bytes. A byte pattern that passes the UTF-8 scan, or a UTF-8
 * byte-order mark, gives UTF-8. FE FF 00 gives big-endian UTF-16, FF FE gives little-endian
 * UTF-16, and anything else falls back to Encoding.Default.
 */
using System;
using UnityEngine;
using System.Text;

/******************************************

	자원관련 함수 utility class

*******************************************/

public class AcResourceUtil {
    
    public static Encoding GetEncodingType(byte[] btData)
    {
        Encoding fileEncoding = Encoding.Default;

        // The UTF-8 scan runs first, so plain ASCII data and an empty array both report UTF-8. The
        // mark tests only read indexes 0 to 2 when the scan fails.
        if (_IsUTF8Bytes(btData) ||
            (btData[0] == 0xEF && btData[1] == 0xBB && btData[2] == 0xBF))
            fileEncoding = Encoding.UTF8;
        else if (btData[0] == 0xFE && btData[1] == 0xFF && btData[2] == 0x00)
            fileEncoding = Encoding.BigEndianUnicode;
        else if (btData[0] == 0xFF && btData[1] == 0xFE)
            fileEncoding = Encoding.Unicode;

        return fileEncoding;
    }

    private static Boolean _IsUTF8Bytes(byte[] btData)
    {
        // nCount is the number of bytes the current character still needs, and 1 means the next
        // byte starts a new character. For lead byte 0xE3, shifting gives 0xC6 (nCount 2), then
        // 0x8C (3), then 0x18, which stops the loop. Two continuation bytes of form 10xxxxxx must
        // then follow, and each one counts back down toward 1.
        int nCount = 1;
        foreach (byte item in btData)
        {
            byte b = item;
            if (nCount == 1)
            {
                if (b >= 0x80)
                {
                    // 다음 문자의 바이트 수 계산 
                    while (((b <<= 1) & 0x80) != 0)
                        nCount++;

                    // 1바이트 문자이면 UTF-8 아님 
                    if (nCount == 1 || nCount > 6)
                        return false;
                }
            }
            else
            {
                // 다중 바이트 문자의 뒷부분이 아니면 UTF-8아님 
                if ((b & 0xC0) != 0x80)
                    return false;
                nCount--;
            }
        }

        // A multibyte character cut off at the end of the data leaves nCount above 1.
        if (nCount > 1)
            return false;

        return true;
    }
}
