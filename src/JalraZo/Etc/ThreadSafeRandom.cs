/*
 * Gives each thread its own lazily created Random, seeded from four cryptographic bytes, so no
 * Random instance is shared between threads.
 */
using System;
using System.Security.Cryptography;

namespace JalraZo.Etc
{
    public class ThreadSafeRandom
    {
        private static readonly RNGCryptoServiceProvider _global = new RNGCryptoServiceProvider();

        [ThreadStatic]
        private static Random _local;

        public static Random Instance
        {
            get
            {
                Random inst = _local;
                
                // ThreadStatic fields start null on every thread, so creation happens here rather
                // than in an initializer.
                if (null == inst)
                {
                    byte[] buffer = new byte[4];
                    _global.GetBytes(buffer);
                    _local = inst = new Random(BitConverter.ToInt32(buffer, 0));
                }
                
                return inst;
            }
        }
    }
}
