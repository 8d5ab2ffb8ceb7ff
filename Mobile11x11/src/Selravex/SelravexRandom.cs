// The maker's random source: whole random numbers, integers below an exclusive bound and fractions
// in [0, 1).
namespace Selravex
{
    public class SelravexRandom
    {
        private readonly System.Random _random = new System.Random();

        public uint getRandom()
        {
            return (uint)_random.NextInt64(0, (long)uint.MaxValue + 1);
        }

        /// <summary>
        /// 0 &lt;= result &lt; max.
        /// </summary>
        public uint randomInt(uint max)
        {
            return (uint)_random.NextInt64(0, max);
        }

        /// <summary>
        /// 0 &lt;= result &lt; 1.
        /// </summary>
        public float randomFloat()
        {
            return (float)_random.NextDouble();
        }

        /// <summary>
        /// min &lt;= result &lt; max.
        /// </summary>
        public uint randomInt(int min, int max)
        {
            return (uint)_random.Next(min, max);
        }
    }
}
