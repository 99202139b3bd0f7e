/*
 * Two character transforms: CryptReg maps each character code c to 158 − c, and Kaysar moves
 * characters found in a fixed table by shift places, wrapping at its end.
 */
using System;

namespace TorvaNex.AuxPlgs
{
    class EncryptUtil
    {
        public static string CryptReg(string str)
        {
            if (string.IsNullOrEmpty(str))
                return str;
            char[] data = str.ToCharArray();

            for (int i = 0; i < data.Length; i++)
            {

                // Null or empty input comes back as is; applying CryptReg twice restores the
                // input, since 158 − (158 − c) = c, and 'A' (65) becomes 93.
                data[i] = (char)(158 - data[i]);

            }
            return new string(data);
        }

        public static string Kaysar(string input, int shift)
        {
            string letterBank = @"Yd{3FL'9a1`eZi+ltz04KED5sH6OS7M8NV!P#b$Cg%Q2u&WvXB*UfR-jnG/wh=qo?y^k_xrJc|pT}IA~m";
            int i = letterBank.Length;

            string stf = "";
            string tempstring = input;
            foreach (char x in tempstring)
            {
                char z = x;
                int pot = letterBank.IndexOf(z);
                char w;
                if (pot != -1)
                {
                    if (shift < 0)
                    {
                        // A negative shift % i lies between −(i − 1) and 0, so adding i keeps the
                        // index non-negative: pot 2 and shift −5 give i − 3.
                        w = letterBank[(pot + i + shift % i) % i];
                    }
                    else
                    {
                        w = letterBank[(pot + shift) % i];
                    }

                }
                else w = z;
                stf += w.ToString();
            }
            return stf;
        }


    }
}
