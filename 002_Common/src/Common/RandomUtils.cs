/*
 * Draws random numbers from a per-thread System.Random that each method creates on first use,
 * seeded from the clock ticks. The integer Range is the core draw. The float Range scales one of
 * its draws, and RandomSort uses it to shuffle a list in place.
 */
using System;
using System.Collections.Generic;


namespace Common
{
    public class RandomUtils
    {
        /// <summary>
        /// ThreadStatic gives each thread its own instance, and the field is null on every new
        /// thread, which is why each method checks for null before use.
        /// </summary>
        [ThreadStatic] private static Random random;
        
        
        public static int Random()
        {
            if (random == null)
            {
                random = new Random((int) DateTime.Now.Ticks);
            }

            return random.Next();
        }
        
        /// <summary>
        /// 输入范围，输出该范围内的一个随机整数，保证大于等于 start 小于 end
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static int Range(int start,int end)
        {
            if (random == null)
            {
                random = new Random((int) DateTime.Now.Ticks);
            }

            int val = random.Next(start, end);
            // Next(start, end) returns start when the two bounds are equal, and this check treats
            // that as out of range, so Range(5, 5) logs an error and returns 5.
            if (val < start || val >= end)
            {
                LogUtils.Error($"RandomUtils Range error, start:{start} end:{end} val:{val}");
                val = start;
            }
            return val ;
        }
        
        /// <summary>
        /// 输入范围，输出该范围内的一个随机小数，保证大于等于 start 小于等于 end
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static float Range(float start,float end)
        {
            float range = end - start;
            if (range < 0.00001f)
            {
                return start;
            }
            // The integer draw k is in 0..999999, so Range(2f, 4f) with k = 500000 gives 2 + 2 *
            // 0.5 = 3.0.
            return start + range * (Range(0, 1000000) / 1000000.0f);
        }

        /// <summary>
        /// 将列表随机排序
        /// </summary>
        /// <param name="list"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static List<T> RandomSort<T>(List<T> list)
        {
            for (int i = list.Count - 1; i >= 0; --i)
            {
                int rndN = Range(0, i + 1);
                T temp = list[rndN];
                list[rndN] = list[i];
                list[i] = temp;
            }

            return list;
        }
    }
}
