using UnityEngine;

namespace Tortetia.TG.Code.Utility {
    public static class RandomUtil {
        /// <summary>
        /// A uniform int from min up to, not including, max.
        /// </summary>
        public static int UniformInt(int min, int max) => Random.Range(min, max);
    }
}
