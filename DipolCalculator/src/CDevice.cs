/*
 * Holds a type string, four integer settings J, K, L and M, and a list of CParameter objects. The
 * constructor copies its five arguments in that order and starts with an empty parameter list.
 */
using System.Collections.Generic;

namespace DipolCalculator
{
    public class CDevice
    {
        public CDevice(string tp, int j, int k, int l, int m)
        {   /// <summary>
            /// Antennenspeisung mit Device
            /// </summary>
            Typ = tp; J = j; K = k; L = l; M = m;
            _parameters = new List<CParameter>();
        }

        private IList<CParameter> _parameters;

        private string _typ;
        public string Typ { get => _typ; set => _typ = value; }
        private int _j;
        public int J { get => _j; set => _j = value; }
        private int _k;
        public int K { get => _k; set => _k = value; }
        private int _l;
        public int L { get => _l; set => _l = value; }
        private int _m;
        public int M { get => _m; set => _m = value; }

        /// <summary>
        /// The setter replaces the whole list, so a caller can install null or a list shared with
        /// other code.
        /// </summary>
        public IList<CParameter> Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

    }
}
