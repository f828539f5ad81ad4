/*
 * Linear congruential generator whose only state is Seed, so the same seed always replays the same
 * sequence; every method draws through Next.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class SimpleRandom
    {
        private const long A = 1103515245L;
        private const long C = 12345L;
        private const long SEED = (long)((1U << 30) - 1);
        private const int SHIFT = 0;
        private const int FLOAT_MAX = 1000000;
        private long Seed;

        public SimpleRandom()
        {
            Seed = DateTime.Now.Ticks;
        }

        public SimpleRandom(long seed)
        {
            Seed = seed % FLOAT_MAX;
        }

        public int Next()
        {
            long curSeed = Seed;
            // The & applies after the add and keeps the low 30 bits, so the value stays
            // non-negative even if the product wraps; the % then keeps it in 0..999999. From seed
            // 1, 1103527590 & mask = 29785766, so Next returns 785766.
            Seed = (A * curSeed + C & SEED) % FLOAT_MAX;
            return (int) (Seed);
        }

        public int Next(int max)
        {
            return Next() % max;
        }

        public int Next(int min, int max)
        {
            int range = max - min;
            return min + Next() % range;
        }

        public float NextFloat()
        {
            return Next(FLOAT_MAX) / (float) FLOAT_MAX;
        }

        public List<T> RandomSort<T>(List<T> list)
        {
            for (int i = list.Count - 1; i >= 0; --i)
            {
                int rndN = Next(0, i + 1);
                T temp = list[rndN];
                list[rndN] = list[i];
                list[i] = temp;
            }

            return list;
        }
    }
}
