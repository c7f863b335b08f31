using System;
using System.Text;
using Client.Common;

namespace CryptDemo
{
    /// <summary>
    /// Runs the text given on the command line through both pairs of CryptClass and prints each
    /// cipher with the text that comes back.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            string text = args.Length > 0 ? args[0] : "ab";
            const string key = "classroom";

            string des = CryptClass.EncryptDES(text, key);
            Console.WriteLine("EncryptDES: " + des);
            Console.WriteLine("DecryptDES: " + CryptClass.DecryptDES(des, key));

            string encoded = CryptClass.Encode(text, key);
            Console.WriteLine("Encode:     " + encoded);
            Console.WriteLine("Decode:     " + CryptClass.Decode(encoded, key));
        }
    }
}
