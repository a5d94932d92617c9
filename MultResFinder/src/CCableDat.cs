using System;

namespace MultResFinder
{
    /// <summary>
    /// A line of the search with its length in m. dB1 is its loss in dB per metre at F1 MHz.
    /// </summary>
    [Serializable]
    public class CCableDat : CFeeder
    {
        private double _Length;

        public double Length
        {
            get { return _Length; }
            set { _Length = value; }
        }
    }
}
