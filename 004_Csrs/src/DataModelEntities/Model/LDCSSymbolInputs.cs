using System.Collections.Generic;

namespace Csrs.DataModelEntities.Model
{
    public class LDCSSymbolInputs
    {
        /// <summary>
        /// Float properties default to 0, while the list properties start null because nothing
        /// creates them here.
        /// </summary>
        public float shipLength { get; set; }
        /// <summary>
        /// The name is used as written.
        /// </summary>
        public float shipBreath { get; set; }
        public float tsc { get; set; }
        public float tbalh { get; set; }
        public float tbale { get; set; }
        public float tbal { get; set; }
        public float tbalhm { get; set; }
        public float mcd { get; set; }
        public float noMP { get; set; }
        /// <summary>
        /// Each list holds one value per hold, so related lists are expected to line up by index.
        /// </summary>
        public List<float> vMH { get; set; }
        public List<float> vMHD { get; set; }
        public List<float> vMBLKA { get; set; }
        public List<float> vMBLKF { get; set; }
        public List<float> vVH { get; set; }
        public List<float> vH { get; set; }
        public List<float> vVFull { get; set; }
        public List<float> vMFull { get; set; }
    }
}
